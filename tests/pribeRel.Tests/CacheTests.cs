/*
 * Runs the same cache checks against TransientCacheProvider and against DefaultCacheProvider
 * backed by a MemoryStorage, after the constructor sets the server clock one hour ahead of the
 * device. A policy is built either from a length of time or from an absolute expiry. The tests
 * check the state Get reports for live, expired and unknown keys, and what each of the three
 * emptying calls removes. A last test reads an entry back through a second provider that shares
 * the same storage.
 */
using System;
using pribeRel.Services.Cache.Contract;
using pribeRel.Services.Cache.Implementation;
using pribeRel.Services.Date;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>CachePolicy reads ServerDateTime, hence the collection.</summary>
    [Collection("server time")]
    public class CacheTests
    {
        public class Profile
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        // The server's clock is an hour ahead of the device's: expiry must be judged by the server's.
        public CacheTests() => ServerDateTime.Synchronise(DateTime.UtcNow.AddHours(1));

        /// <summary>
        /// The key "transient" selects TransientCacheProvider; any other key selects
        /// DefaultCacheProvider.
        /// </summary>
        public static TheoryData<string> Providers => new TheoryData<string> { "transient", "default" };

        private static ICacheProvider<Profile> Create(string kind) =>
            kind == "transient" ? new TransientCacheProvider<Profile>() : new DefaultCacheProvider<Profile>(new MemoryStorage());

        /// <summary>
        /// A policy built from a length of time; entries added with it are expected to read back as
        /// Current.
        /// </summary>
        private static CachePolicy Live => new CachePolicy(60_000);

        /// <summary>
        /// Thirty minutes past device time is half an hour before server time, which the
        /// constructor put one hour ahead, so Get is expected to report Invalid.
        /// </summary>
        private static CachePolicy ExpiredOnTheServer => new CachePolicy(DateTime.UtcNow.AddMinutes(30));

        [Theory, MemberData(nameof(Providers))]
        public void Get_IsMissingCurrentOrInvalid(string kind)
        {
            var cache = Create(kind);
            cache.Add("live", new Profile { Name = "Ada", Age = 36 }, Live);
            cache.Add("stale", new Profile { Name = "Bob" }, ExpiredOnTheServer);

            var live = cache.Get("live");
            Assert.Equal(CacheState.Missing, cache.Get("unknown").State);
            Assert.Equal(CacheState.Current, live.State);
            Assert.Equal(("Ada", 36), (live.Data.Name, live.Data.Age));
            Assert.Equal(CacheState.Invalid, cache.Get("stale").State);
        }

        [Theory, MemberData(nameof(Providers))]
        public void EmptyExpiredEmptyAndEmptyAll_RemoveTheirEntries(string kind)
        {
            var cache = Create(kind);
            cache.Add("a", new Profile(), Live);
            cache.Add("b", new Profile(), Live);
            cache.Add("old", new Profile(), ExpiredOnTheServer);

            cache.EmptyExpired();
            // After EmptyExpired the expired entry reads as Missing rather than Invalid, and the
            // live entries stay Current.
            Assert.Equal(new[] { CacheState.Current, CacheState.Current, CacheState.Missing }, new[] { cache.Get("a").State, cache.Get("b").State, cache.Get("old").State });

            cache.Empty("a");
            Assert.Equal(new[] { CacheState.Missing, CacheState.Current }, new[] { cache.Get("a").State, cache.Get("b").State });

            cache.EmptyAll();
            Assert.Equal(CacheState.Missing, cache.Get("b").State);
        }

        [Fact]
        public void DefaultCacheProvider_ReadsEntriesBackFromItsStorage()
        {
            var storage = new MemoryStorage();
            new DefaultCacheProvider<Profile>(storage).Add("p", new Profile { Name = "Ada", Age = 36 }, Live);

            // A second provider over the same storage finds the entry, which shows it was written
            // to the storage and not only held by the first provider.
            var read = new DefaultCacheProvider<Profile>(storage).Get("p");

            Assert.Equal((CacheState.Current, "Ada", 36), (read.State, read.Data.Name, read.Data.Age));
        }
    }
}
