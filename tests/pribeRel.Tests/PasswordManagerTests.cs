/*
 * Tests PasswordManager over in-memory storage: passwords are hashed, a plain password left in
 * storage is checked and then stored hashed, and failures lead to lockouts. Lockouts are timed
 * against ServerDateTime, so the constructor fixes server time to 2030-01-01 UTC, and the tests
 * move the clock forward by synchronising again. FailTimes makes a number of wrong attempts and
 * returns only the last result, or null for zero.
 */
using System;
using pribeRel.Business.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Date;
using pribeRel.Services.Storage.Contract;
using Xunit;

namespace pribeRel.Tests
{
    [Collection("server time")]
    public class PasswordManagerTests
    {
        private readonly MemoryStorage _storage = new MemoryStorage();
        private readonly PasswordManager _manager;

        public PasswordManagerTests()
        {
            ServerDateTime.Synchronise(new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            _manager = new PasswordManager(_storage);
        }

        private VerifyPasswordResultModel FailTimes(int times)
        {
            VerifyPasswordResultModel result = null;
            for (var i = 0; i < times; i++)
                result = _manager.CheckPassword("wrong");
            return result;
        }

        [Fact]
        public void Password_IsKeptHashedAndChecked()
        {
            _manager.SetUserPassword("Secret#123");

            // The stored value must not contain the plain password.
            Assert.DoesNotContain("Secret#123", _storage.GetValue(StorageKey.UserPassword.ToString()));
            Assert.True(_manager.CheckPassword("Secret#123").Matched);
            var bad = _manager.CheckPassword("Secret#124");
            Assert.False(bad.Matched);
            // One failure leaves 4 attempts, so five attempts are allowed.
            Assert.Equal(4, bad.RemainingAttempts);
        }

        [Fact]
        public void LegacyPlainPassword_IsCheckedThenHashed()
        {
            _storage.SetValue(StorageKey.UserPassword.ToString(), "Legacy#1");

            Assert.True(_manager.CheckPassword("Legacy#1").Matched);
            // The check marks the stored value as hashed with "1" and replaces the plain text.
            Assert.Equal("1", _storage.GetValue(StorageKey.UserPasswordHashed.ToString()));
            Assert.NotEqual("Legacy#1", _storage.GetValue(StorageKey.UserPassword.ToString()));
            Assert.True(_manager.CheckPassword("Legacy#1").Matched);
        }

        [Fact]
        public void FiveFailures_LockOutForLongerAtEachStage()
        {
            _manager.SetUserPassword("Secret#123");

            var first = FailTimes(5);
            Assert.IsType<VerifyPasswordResultLockedOutModel>(first);
            // The first lockout is 300,000 ms, five minutes; the range allows up to a second to
            // pass before the delay is read.
            Assert.InRange(first.LockedDelay, 299_000, 300_000);
            // The correct password is also rejected during the lockout.
            Assert.False(_manager.CheckPassword("Secret#123").Matched);

            // Moving the clock 301 s past the lockout restores all five attempts.
            ServerDateTime.Synchronise(ServerDateTime.UtcNow.AddSeconds(301));
            Assert.Equal(5, _manager.GetPasswordStatus().RemainingAttempts);
            var second = FailTimes(5);
            // The second lockout is 1,200,000 ms, twenty minutes.
            Assert.InRange(second.LockedDelay, 1_199_000, 1_200_000);

            ServerDateTime.Synchronise(ServerDateTime.UtcNow.AddSeconds(1201));
            Assert.True(_manager.CheckPassword("Secret#123").Matched);
            // One failure after the success leaves 4 attempts, so the success reset the failure
            // count.
            Assert.Equal(4, FailTimes(1).RemainingAttempts);
        }
    }
}
