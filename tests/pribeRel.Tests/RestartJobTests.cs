using System;
using System.IO;
using pribeRel.Services.Migration.Contract;
using pribeRel.Services.Storage.Contract;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// The device started again: it keeps the app's data in its device folder, so a registered user's second start
    /// shows the log-in screen; and a device holding an earlier version's data migrates it at launch.
    /// </summary>
    public class RestartJobTests
    {
        /// <summary>
        /// The password the tests type for the "registered" and "earlier_version" Mock test cases.
        /// </summary>
        private const string Password = "MockPassw0rd!";

        // the app's log folder in the device folder of the HostRun's home
        private static string Logs(string home) => Path.Combine(home, ".local/share/pribeRel-device/data/files/Logs");

        [Fact]
        public void RegisteredUser_SecondStart_ShowsLogInAndThePasswordReachesTheDashboard_AgainstTheServer()
        {
            using var server = new HostRun.ServerRun();
            string home;
            // The first run is disposed before the second starts. The second then reuses its home,
            // so it finds the same device data.
            using (var first = new HostRun(server: server))
            {
                first.Register(server, "restart@example.com", given: "Robin");
                first.Finish();
                home = first.Home;
            }

            using var second = new HostRun(server: server, home: home);
            second.WaitFor("== AuthenticateActivity");
            second.Send("type passwordTextField Secret#12345", "tap loginButton");

            Assert.Contains("GreetingText \"Hi Robin!\"", HostRun.Last(second.Finish()));
        }

        [Fact]
        public void RegisteredUser_SecondStart_ShowsLogInAndThePasswordReachesTheDashboard_InTheMock()
        {
            string home;
            // This run only has to reach the log-in screen; its home keeps the test case's data
            // for the next start.
            using (var first = new HostRun("registered"))
            {
                first.WaitFor("== AuthenticateActivity");
                first.Finish();
                home = first.Home;
            }

            using var second = new HostRun("registered", home: home);
            second.WaitFor("== AuthenticateActivity");
            second.Send("type passwordTextField " + Password, "tap loginButton");

            Assert.Contains("== DashboardActivity", HostRun.Last(second.Finish()));
        }

        [Fact]
        public void EarlierVersionsData_IsMigratedAtLaunch_ThenTheUserLogsIn()
        {
            // the earlier version's log, left in the device's log folder; its other data comes from the test case's set-up
            var home = Directory.CreateTempSubdirectory("pribeRel-device-").FullName;
            // The folder must exist before the app starts, so that the earlier log can be placed
            // in it.
            Directory.CreateDirectory(Logs(home));
            // The GUID makes the name unique, and the name still matches "log-*.txt". If this file
            // survived, the later single-file count would fail.
            var earlierLog = Path.Combine(Logs(home), "log-20210630-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(earlierLog, "kept by 1.7.9");

            using var device = new HostRun("earlier_version", home: home);
            device.WaitFor("== AuthenticateActivity");

            Assert.False(File.Exists(earlierLog)); // RemoveLogFilesStep
            // Exactly one log: the earlier one is gone, and this start has written its own.
            Assert.Single(Directory.GetFiles(Logs(home), "log-*.txt")); // this start's own log
            device.Send("type passwordTextField " + Password, "tap loginButton");
            Assert.Contains("== DashboardActivity", HostRun.Last(device.Finish()));
        }

        [Fact]
        public void Migration_ChangesOnlyDataKeptByAVersionBeforeItsSteps()
        {
            // the earlier_version test case: data kept by 1.7.9, the running app 1.9.0 (steps of 1.8.0 apply)
            var earlier = AppContainer.CreateMock("earlier_version");
            var storage = earlier.Resolve<ISecureStorage>();
            // The migration runs directly on the container, without launching the app.
            earlier.Resolve<IMigrationHandler>().PerformMigration();
            var qualifier = storage.GetValue(StorageKey.CredentialQualifier.ToString());
            Assert.Equal("166702df4a9d4ad4bceca8df43199400", storage.GetValue(StorageKey.PreviousIdentityId.ToString()));
            // Migrated credentials are stored under their key with the qualifier appended.
            Assert.Equal("a2014-credential-3c1d9e0f6b2a4d87a5e4f1c2b3d4e5f6", storage.GetValue(StorageKey.Access2014Credential + qualifier));
            Assert.Equal("2021-06-30T00:00:00Z", storage.GetValue(StorageKey.Access2014CredentialExpiry + qualifier));
            // None of the unqualified keys remain after the 1.8.0 steps.
            Assert.DoesNotContain(new[] { StorageKey.Access2014Credential, StorageKey.Access2014CredentialExpiry, StorageKey.Access2014RefreshCredential },
                key => storage.HasKey(key.ToString()));

            // the same data once the running version has recorded itself with it: nothing to migrate
            var current = AppContainer.CreateMock("earlier_version");
            // Once the running version is recorded, the data counts as current. The unqualified
            // credential therefore stays, and PreviousIdentityId is never written.
            current.Resolve<IApplicationContextFactory>().SaveCurrentContext();
            current.Resolve<IMigrationHandler>().PerformMigration();
            Assert.True(current.Resolve<ISecureStorage>().HasKey(StorageKey.Access2014Credential.ToString()));
            Assert.False(current.Resolve<ISecureStorage>().HasKey(StorageKey.PreviousIdentityId.ToString()));
        }
    }
}
