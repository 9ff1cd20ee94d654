/*
 * Tests the timing of the two ITimer kinds through one set of theories: a single expiry after the
 * duration, a later expiry after Reset, no expiry after Stop. It also checks that
 * DeviceActivityTimer expires at once on a device lock. Expiries counts the callbacks and measures
 * the first one's time against a stopwatch started before the timer.
 */
using System.Diagnostics;
using System.Threading;
using pribeRel.Services.Timer.Common;
using ITimer = pribeRel.Services.Timer.Contract.ITimer;
using Xunit;
using CommonTimer = pribeRel.Services.Timer.Common.Timer;

namespace pribeRel.Tests
{
    public class TimerTests
    {
        private const int Patience = 5000; // ms; the timers tick on the thread pool, which a loaded machine may delay

        /// <summary>
        /// Names are passed instead of timer objects, so xUnit can list each case by name; Create
        /// turns the name into a timer.
        /// </summary>
        public static TheoryData<string> Timers => new TheoryData<string> { nameof(CommonTimer), nameof(SafeTimer) };

        /// <summary>
        /// Both kinds get the same second argument, 20.
        /// </summary>
        private static ITimer Create(string kind, long milliseconds) =>
            kind == nameof(SafeTimer) ? new SafeTimer(milliseconds, 20) : new CommonTimer(milliseconds, 20);

        /// <summary>Counts the expiries and notes when the first one came.</summary>
        private sealed class Expiries
        {
            private readonly Stopwatch _clock = Stopwatch.StartNew();
            private readonly ManualResetEventSlim _expired = new ManualResetEventSlim();
            private int _count;

            public int Count => Volatile.Read(ref _count);
            public long FirstAt { get; private set; }
            public long Now => _clock.ElapsedMilliseconds;

            public void OnExpire()
            {
                // Only the first expiry sets FirstAt, so later ones cannot move it.
                if (Interlocked.Increment(ref _count) == 1)
                    FirstAt = Now;
                _expired.Set();
            }

            public bool Wait(int milliseconds) => _expired.Wait(milliseconds);
        }

        [Theory, MemberData(nameof(Timers))]
        public void Start_ExpiresOnceAfterTheDuration(string kind)
        {
            var expiries = new Expiries();

            Create(kind, 200).Start(expiries.OnExpire);

            Assert.True(expiries.Wait(Patience));
            // A 200 ms timer must fire between 190 ms and Patience after the stopwatch starts.
            Assert.InRange(expiries.FirstAt, 190, Patience);
            // The test waits 400 ms more to check that the timer does not fire again.
            Thread.Sleep(400);
            Assert.Equal(1, expiries.Count);
        }

        [Theory, MemberData(nameof(Timers))]
        public void Reset_PostponesTheExpiry(string kind)
        {
            var expiries = new Expiries();
            var timer = Create(kind, 400);
            timer.Start(expiries.OnExpire);

            Thread.Sleep(200);
            var resetAt = expiries.Now;
            timer.Reset();

            Assert.True(expiries.Wait(Patience));
            // The 400 ms timer is reset at about 200 ms, so it must fire at least 380 ms after the
            // reset, near 600 ms, not at 400 ms.
            Assert.InRange(expiries.FirstAt - resetAt, 380, Patience);
        }

        [Theory, MemberData(nameof(Timers))]
        public void Stop_PreventsTheExpiry(string kind)
        {
            var expiries = new Expiries();
            var timer = Create(kind, 100);
            timer.Start(expiries.OnExpire);

            timer.Stop();

            // The 100 ms timer is stopped right away, so no expiry may come within 600 ms.
            Assert.False(expiries.Wait(600));
        }

        [Fact]
        public void DeviceActivityTimer_ExpiresAtOnceWhenTheDeviceIsLocked()
        {
            var expiries = new Expiries();
            var timer = new DeviceActivityTimer();
            timer.Start(expiries.OnExpire);

            timer.OnDeviceLocked();

            // The count is read with no Wait, so the expiry must run before OnDeviceLocked
            // returns.
            Assert.Equal(1, expiries.Count);
        }
    }
}
