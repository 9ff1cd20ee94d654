/*
 * Keeps one stored password as a salted PBKDF2 hash and limits wrong guesses with staged lockouts,
 * all through the injected key-value storage. CheckPassword does the main work. It refuses a guess
 * while a lockout is running, then verifies the guess. On a match it clears the failure count; on
 * a miss it increments the count, and every AllowedPasswordFailures-th failure stamps a lockout
 * start time. The derived properties turn that single stored counter into a stage and a position
 * within the stage, so the lockout length grows over the first three lockouts. A password stored
 * as plain text is rehashed the first time it is checked.
 */
using System;
using System.Linq;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Date;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Component
{
    public class ConfirgurablePasswordManager : IPasswordManager
    {
        //The total number of failed attempts
        private int UserPasswordFailures
        {
            get
            {
                // A missing key reads as zero. The stored value must parse as an int, or int.Parse
                // throws.
                return _secureStorage.HasKey(StorageKey.UserPasswordFailures.ToString()) ? int.Parse(_secureStorage.GetValue(StorageKey.UserPasswordFailures.ToString())) : 0;
            }
        }

        //The current number of failed attempts within the current stage
        private int UserPasswordStageFailures
        {
            get
            {
                // Maps the running total onto 1..AllowedPasswordFailures instead of 0..Allowed-1,
                // so a completed stage reads as full. With 5 allowed: 0 gives 0, 3 gives 3, 5
                // gives 5, 7 gives 2 and 10 gives 5.
                return UserPasswordFailures == 0 ? UserPasswordFailures : UserPasswordFailures % AllowedPasswordFailures == 0 ? AllowedPasswordFailures : UserPasswordFailures % AllowedPasswordFailures;
            }
        }

        //Return the current lockout stage
        private int PasswordFailureStage
        {
            get
            {
                // Picks which lockout length applies. With 5 allowed and 3 stages, 4 failures give
                // 0, 5 give 1 and 10 give 2. Exactly 15 gives 3 through the special case. 16 gives
                // 0, and 20 gives 1 again, since (20/5)%3 is 1.
                return UserPasswordFailures == AllowedPasswordFailures * FinalStageLockout ? FinalStageLockout : (UserPasswordFailures / AllowedPasswordFailures) % FinalStageLockout;
            }
        }
        
        /// <summary>
        /// Chains to the storage constructor and then overwrites the field defaults.
        /// FinalStageLockout keeps its default of 3. The lockout arguments are in ticks, like the
        /// defaults.
        /// </summary>
        public ConfirgurablePasswordManager(IStorage storage, int allowedPasswordFailures, long stageOneLockout, long stageTwoLockout, long stageThreeLockout):this(storage)
        {
            AllowedPasswordFailures = allowedPasswordFailures;
            StageOneLockout = stageOneLockout;
            StageTwoLockout = stageTwoLockout;
            StageThreeLockout = stageThreeLockout;
        }

        /// <summary>
        /// These defaults serve the single-argument constructor. Field initialisers run before
        /// either constructor body, so the other constructor can still overwrite them.
        /// </summary>
        private readonly int AllowedPasswordFailures = 5;
        private readonly int FinalStageLockout = 3;
        private readonly long StageOneLockout = 300 * TimeSpan.TicksPerSecond;
        private readonly long StageTwoLockout = 1200 * TimeSpan.TicksPerSecond;
        private readonly long StageThreeLockout = 24 * 60 * 60 * TimeSpan.TicksPerSecond;
        
        private const int HashSize = 20;

        //Size of salt.
        private const int SaltSize = 16;

        //Number of iterations.
        private const int HashIterations = 10000;

        private readonly IStorage _secureStorage;

        /// <summary>
        /// Static, so one lock is shared by every instance. It guards only the read-increment-write
        /// of the failure counter.
        /// </summary>
        private static readonly object _failureCountLock = new object();

        public ConfirgurablePasswordManager(IStorage secureStorage)
        {
            _secureStorage = secureStorage;
        }
        
        /// <summary>
        /// Allows an empty password to be set
        /// </summary>
        /// <param name="password"></param>
        public void SetUserPassword(string password)
        {
            // Only a first password can be set here. Replacing a password goes through
            // ChangePassword, which verifies the current one first.
            if (HasPasswordSet()) throw new BusinessException(BusinessExceptionCode.PasswordAlreadySet);
            StorePassword(password);
        }

        /// <summary>
        /// Allows an empty password to be set
        /// </summary>
        /// <param name="password"></param>
        public VerifyPasswordResultModel ChangePassword(string currentPassword, string newPassword)
        {
            // The old password goes through the full CheckPassword path, so a wrong current
            // password counts as a failed attempt and can start a lockout.
            VerifyPasswordResultModel checkResult = CheckPassword(currentPassword);

            if (checkResult.Matched)
            {
                //store new password
                StorePassword(newPassword);
            }

            return checkResult;
        }

        public VerifyPasswordResultModel GetPasswordStatus()
        {
            // Reports state without counting an attempt. A running lockout takes precedence;
            // otherwise partial failures report the remaining attempts, e.g. 7 failures with 5
            // allowed gives 5 - 2 = 3.
            if (!HasPasswordSet()) throw new BusinessException(BusinessExceptionCode.VerifyPasswordNoResult);

            if (IsLockedOut())
            {
                var lockoutRemaining = LockoutRemaining();
                if (lockoutRemaining > 0)
                {
                    return new VerifyPasswordResultLockedOutModel(lockoutRemaining);
                }
            }

            if (UserPasswordStageFailures > 0)
            {
                return new VerifyPasswordResultBadAttemptModel(AllowedPasswordFailures - UserPasswordFailures % AllowedPasswordFailures);
            }
            else
            {
                return new VerifyPasswordResultSuccessModel();
            }
        }

        private bool IsLockedOut()
        {
            return LockoutRemaining() > 0;
        }
        
        private void StorePassword(string password)
        {
            // Create the salt value with a chosen size (16)
            byte[] salt;
            // A fresh random salt is drawn on every store, so the same password yields a different
            // stored value each time.
            new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(salt=new byte[SaltSize]);

            // Create the Rfc2898DeriveBytes and get the hash value:
            var pbkdf2 = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt, HashIterations);
            // The three-argument Rfc2898DeriveBytes constructor uses HMAC-SHA1, here run for
            // 10,000 iterations to give a 20-byte hash.
            byte[] hash = pbkdf2.GetBytes(HashSize);

            // Combine the salt and password bytes for later use:
            byte[] hashBytes = new byte[SaltSize + HashSize];
            // The stored layout is 16 salt bytes followed by 20 hash bytes, 36 bytes in all.
            // CheckPassword splits it at SaltSize.
            Array.Copy(salt, 0, hashBytes, 0, SaltSize);
            Array.Copy(hash, 0, hashBytes, SaltSize, HashSize);

            // Turn the combined salt+hash into a string for storage
            string savedPasswordHash = Convert.ToBase64String(hashBytes);

            // CheckPassword decodes the stored value as Base64 only when this flag reads "1".
            _secureStorage.SetValue(StorageKey.UserPasswordHashed.ToString(), "1");
            _secureStorage.SetValue(StorageKey.UserPassword.ToString(), savedPasswordHash);
        }

        private int LockoutRemaining()
        {
            if (_secureStorage.HasKey(StorageKey.UserPasswordLockout.ToString()))
            {
                // Stage 0 maps to no lockout time, so the remaining time is 0 even while an old
                // lockout stamp is still stored.
                var lockoutTime = PasswordFailureStage == 1 ? StageOneLockout : PasswordFailureStage == 2 ? StageTwoLockout : PasswordFailureStage == 3 ? StageThreeLockout : 0;
                var lockoutBaseTime = long.Parse(_secureStorage.GetValue(StorageKey.UserPasswordLockout.ToString()));
                // Remaining time is the duration minus the elapsed ticks, floored at 0 and
                // converted to milliseconds. For stage 1 stamped 100 s ago: 300 s - 100 s = 200 s,
                // returned as 200000. The 24-hour stage is 86,400,000 ms, which fits in an int.
                return (int)(Math.Max(lockoutTime - (ServerDateTime.UtcNow.Ticks - lockoutBaseTime), 0) / TimeSpan.TicksPerMillisecond);//return milliseconds left
            }
            else
            {
                return 0;
            }
        }

        private void SetLockout()
        {
            _secureStorage.SetValue(StorageKey.UserPasswordLockout.ToString(), ServerDateTime.UtcNow.Ticks.ToString());
        }

        public bool HasPasswordSet()
        {
            return _secureStorage.HasKey(StorageKey.UserPassword.ToString());
        }

        public VerifyPasswordResultModel CheckPassword(string password)
        {
            if (!HasPasswordSet()) throw new BusinessException(BusinessExceptionCode.VerifyPasswordNoResult);

            // The second read of LockoutRemaining can differ from the one inside IsLockedOut. If
            // it has reached zero, failures are cleared before the guess is checked.
            if (IsLockedOut())
            {
                var lockoutRemaining = LockoutRemaining();
                if (lockoutRemaining == 0)
                {
                    // lockout expired, so reset failure count
                    ResetFailures();
                }
                else
                {
                    return new VerifyPasswordResultLockedOutModel(LockoutRemaining());
                }
            }

            var password1 = _secureStorage.GetValue(StorageKey.UserPassword.ToString());
            // A password stored without the hashed flag set to "1" is compared as plain text.
            var isHashed = _secureStorage.HasKey(StorageKey.UserPasswordHashed.ToString()) && _secureStorage.GetValue(StorageKey.UserPasswordHashed.ToString()) == "1";
            bool matched;

            if (isHashed)
            {
                var hashBytes = Convert.FromBase64String(password1);

                // Get the salt
                var salt = new byte[SaltSize];
                Array.Copy(hashBytes, 0, salt, 0, SaltSize);

                // Get the hash value
                var pbkdf2 = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt, HashIterations);
                // Rederives the hash with the stored salt and iteration count. The match is a byte
                // comparison against the 20 bytes that follow the salt.
                byte[] hash = pbkdf2.GetBytes(HashSize);

                // Compare the results
                matched = hash.SequenceEqual(hashBytes.Skip(SaltSize));
            }
            else
            {
                // Plain text is compared first. Then the stored value itself, not the guess, is
                // rehashed, so later checks take the hashed path whether or not this guess
                // matched.
                matched = password1.Equals(password);
                //store the password as a hash. Leaving it in plain text, allows memory
                //dumps to easily read the password.
                StorePassword(password1); 
            }

            // A correct password clears the whole failure history, stage included, so the next
            // lockout starts again at stage 1.
            if (matched)
            {
                ResetFailures();
                return new VerifyPasswordResultSuccessModel();
            }

            // After a lockout expires normally the counter is kept, so failures keep accumulating.
            // With 5 allowed, the 5th failure locks at stage 1, the 10th at stage 2 and the 15th
            // at stage 3.
            RecordFailedAttempt();
            if (HasExceededFailedAttempts())
            {
                SetLockout();
                return new VerifyPasswordResultLockedOutModel(LockoutRemaining());
            }

            // Reports the attempts left within the stage: after the 7th failure in total, 5 - 2 =
            // 3.
            return new VerifyPasswordResultBadAttemptModel(AllowedPasswordFailures - UserPasswordStageFailures);
        }

        private bool HasExceededFailedAttempts()
        {
            // True at every multiple of AllowedPasswordFailures, because the stage count reads as
            // full then.
            return UserPasswordStageFailures == AllowedPasswordFailures;
        }

        private void RecordFailedAttempt()
        {
            lock (_failureCountLock)
            {
                int currentFailures = 0;
                if (_secureStorage.HasKey(StorageKey.UserPasswordFailures.ToString()))
                {
                    currentFailures = int.Parse(_secureStorage.GetValue(StorageKey.UserPasswordFailures.ToString()));
                }

                currentFailures++;
                _secureStorage.SetValue(StorageKey.UserPasswordFailures.ToString(), currentFailures.ToString());
            }
        }

        private void ResetFailures()
        {
            // Deleting the key returns the counter, stage and lockout duration to zero. The
            // lockout timestamp remains but then yields no remaining time.
            _secureStorage.DeleteKey(StorageKey.UserPasswordFailures.ToString());
        }
    }
}
