using System;
using System.Reflection;
using System.Threading;
using pribeRel.Services.Date;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>ServerDateTime is static: every test that reads or sets it is in this collection, so they run one after another.</summary>
    [Collection("server time")]
    public class ServerTimeTests
    {
        [Fact]
        public void BeforeSynchronise_ServerTimeThrowsAndNowOrLocalIsTheDeviceTime()
        {
            ServerDateTime.Synchronise(new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc)); // a stale server time the reset must hide
            // Clearing the private flag by reflection returns to the unsynchronised state. The
            // field name must match the one in ServerDateTime.
            typeof(ServerDateTime).GetField("_synchronised", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

            Assert.Throws<InvalidOperationException>(() => ServerDateTime.UtcNow);
            Assert.Throws<InvalidOperationException>(() => ServerDateTime.Now);
            Assert.Throws<InvalidOperationException>(() => ServerDateTime.Today);
            // Before synchronisation, NowOrLocal falls back to the device clock, within 5 s either
            // way.
            Assert.InRange(ServerDateTime.NowOrLocal, DateTime.Now.AddSeconds(-5), DateTime.Now.AddSeconds(5));
        }

        [Fact]
        public void AfterSynchronise_UtcNowIsTheServerTimePlusTheTimeElapsed()
        {
            var server = new DateTime(2030, 6, 1, 12, 0, 0, DateTimeKind.Utc);

            ServerDateTime.Synchronise(server);
            // The 250 ms lower bound allows for timer granularity below the 300 ms sleep, and 5 s
            // allows for slow machines.
            Thread.Sleep(300);

            Assert.InRange(ServerDateTime.UtcNow - server, TimeSpan.FromMilliseconds(250), TimeSpan.FromSeconds(5));
        }
    }
}
