// Stand-in for Xamarin.Essentials, which no registry here serves: only the members pribeRel calls.
// SecureStorage keeps its values in a file of the user's device folder (pribeRel-device in the user's local application
// data, which also holds the app's data directory, see the Android stand-in's StandInStorage), as the device keeps them
// across starts; FileSystem.AppDataDirectory is the app's files folder in it (Context.FilesDir on a phone);
// MainThread posts to the main loop that the device sets, and runs the work at once while there is none (InvokeOnMainThreadAsync's task ends with the work);
// Connectivity reports the device's network: on (Internet) until the host takes it away with SetNetworkAccess;
// DeviceInfo.DeviceType is Physical, or what the setting PRIBEREL_DEVICE_TYPE names (Virtual: the host plays an emulator).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>The user's device folder, one per user (HOME).</summary>
        internal static string DeviceFolder => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "pribeRel-device");

        public static string AppDataDirectory => Path.Combine(DeviceFolder, "data", "files");
    }

    public static class SecureStorage
    {
        private static readonly object Lock = new object();

        private static string FilePath => Path.Combine(FileSystem.DeviceFolder, "secure-storage.json");

        public static Task SetAsync(string key, string value)
        {
            // A null value is stored here and read back as null, unlike Xamarin.Essentials, which
            // throws ArgumentNullException for it.
            Update(values => values[key] = value);
            return Task.CompletedTask;
        }

        public static Task<string> GetAsync(string key)
        {
            lock (Lock)
                return Task.FromResult(Read().TryGetValue(key, out var value) ? value : null);
        }

        public static bool Remove(string key)
        {
            var removed = false;
            Update(values => removed = values.Remove(key));
            return removed;
        }

        public static void RemoveAll() => Update(values => values.Clear());

        private static void Update(Action<Dictionary<string, string>> change)
        {
            lock (Lock)
            {
                var values = Read();
                change(values);
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                // The values are written as plain JSON text, whereas Xamarin.Essentials encrypts
                // them with the platform keystore.
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
            }
        }

        private static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
            : new Dictionary<string, string>();
    }

    public static class MainThread
    {
        /// <summary>The device's main loop; set by whoever plays the device.</summary>
        public static SynchronizationContext MainLoop { get; set; }

        public static void BeginInvokeOnMainThread(Action action)
        {
            var loop = MainLoop;
            if (loop == null || loop == SynchronizationContext.Current) action();
            else loop.Post(_ => action(), null);
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            var work = new TaskCompletionSource<Task>();
            BeginInvokeOnMainThread(() =>
            {
                try { work.SetResult(funcTask()); }
                catch (Exception e) { work.SetException(e); }
            });
            return work.Task.Unwrap();
        }
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Internet
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;

        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        private static volatile NetworkAccess _networkAccess = NetworkAccess.Internet;

        public static NetworkAccess NetworkAccess => _networkAccess;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        /// <summary>
        /// Stand-in, the device side: the network goes (None) or comes back (Internet). As on a phone, NetworkAccess reports it at
        /// once and ConnectivityChanged is raised on the main thread when the access changes.
        /// </summary>
        public static void SetNetworkAccess(NetworkAccess access)
        {
            if (_networkAccess == access)
                return;
            _networkAccess = access;
            MainThread.BeginInvokeOnMainThread(() => ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access)));
        }
    }

    public enum DeviceType
    {
        Unknown,
        Physical,
        Virtual
    }

    public static class DeviceInfo
    {
        public static string Manufacturer => "Host";

        public static string Model => Environment.MachineName;

        public static DeviceType DeviceType =>
            Enum.TryParse<DeviceType>(Environment.GetEnvironmentVariable("PRIBEREL_DEVICE_TYPE")?.Trim(), true, out var type) ? type : DeviceType.Physical;
    }
}
