// Stand-in for Android's service manager (not public in Mono.Android): the app's running services, one instance per class,
// created and started on the main loop.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Android.App
{
    internal static class ServiceThread
    {
        private static readonly Dictionary<Type, Service> Running = new Dictionary<Type, Service>();

        public static ComponentName StartService(Intent intent)
        {
            var type = intent?.ComponentType ?? throw new ArgumentException("Service Intent must be explicit: " + intent);
            if (!typeof(Service).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("Not a service class: " + type.FullName);
            var copy = new Intent(intent);
            Looper.MainLooper.Post(() =>
            {
                Service service;
                lock (Running)
                    Running.TryGetValue(type, out service);
                if (service == null)
                {
                    service = (Service)Activator.CreateInstance(type, true);
                    service.AttachToDevice(new DeviceContext(), Application.Current);
                    lock (Running)
                        Running[type] = service;
                    Log.Info("ActivityManager", "Start service " + type.FullName);
                    service.OnCreate();
                }
                service.LastStartId++;
                // The returned StartCommandResult is ignored; Android uses it to decide whether to
                // restart the service after its process is killed.
                service.OnStartCommand(copy, 0, service.LastStartId);
            });
            return new ComponentName(Application.Context, type);
        }

        public static bool StopService(Intent intent)
        {
            Service service;
            lock (Running)
                Running.TryGetValue(intent?.ComponentType ?? typeof(void), out service);
            return service != null && Stop(service, -1);
        }

        public static bool Stop(Service service, int startId)
        {
            if (startId >= 0 && startId != service.LastStartId)
                return false;
            lock (Running)
            {
                if (!Running.TryGetValue(service.GetType(), out var running) || running != service)
                    return false;
                Running.Remove(service.GetType());
            }
            service.OnDestroy();
            return true;
        }
    }
}
