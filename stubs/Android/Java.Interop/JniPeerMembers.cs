// Stand-in for Java.Interop.JniPeerMembers (Java.Interop): the field and method access of a bound Java class. Without a Java VM,
// static fields live in a dictionary per Java class name and instance fields in a dictionary per object, so the Orbit
// binding classes (009/010) keep what is set on them; Java methods have no body here and answer with default values.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        IntPtr Handle { get; }
    }

    public class JniPeerMembers
    {
        private static readonly Dictionary<Type, JniPeerMembers> Defaults = new Dictionary<Type, JniPeerMembers>();

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName ?? throw new ArgumentNullException(nameof(jniPeerTypeName));
            ManagedPeerType = managedPeerType ?? throw new ArgumentNullException(nameof(managedPeerType));
            JniPeerType = new JniType(jniPeerTypeName);
            StaticFields = new JniStaticFields(jniPeerTypeName);
            InstanceFields = new JniInstanceFields();
            InstanceMethods = new JniInstanceMethods();
            StaticMethods = new JniStaticMethods();
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniStaticFields StaticFields { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }

        internal static JniPeerMembers ForType(Type type)
        {
            lock (Defaults)
            {
                if (!Defaults.TryGetValue(type, out var members))
                    Defaults[type] = members = new JniPeerMembers(type.FullName?.Replace('.', '/') ?? type.Name, type);
                return members;
            }
        }

        private static object Read(Dictionary<string, object> values, string id)
        {
            lock (values)
                return values.TryGetValue(id, out var value) ? value : null;
        }

        private static void Write(Dictionary<string, object> values, string id, object value)
        {
            lock (values)
                values[id] = value;
        }

        public sealed class JniStaticFields
        {
            /// <summary>
            /// Static field values live in one dictionary per Java class name, shared by every
            /// peer-members object made for that name, where the real class goes through JNI.
            /// </summary>
            private static readonly Dictionary<string, Dictionary<string, object>> ByClass = new Dictionary<string, Dictionary<string, object>>();
            private readonly Dictionary<string, object> _values;

            internal JniStaticFields(string className)
            {
                lock (ByClass)
                {
                    if (!ByClass.TryGetValue(className, out _values))
                        ByClass[className] = _values = new Dictionary<string, object>();
                }
            }

            public JniObjectReference GetObjectValue(string encodedMember) => new JniObjectReference(HandleTable.NewLocal(Read(_values, encodedMember)));
            /// <summary>
            /// An unset field reads as 0 here, and as false in the boolean getter.
            /// </summary>
            public int GetInt32Value(string encodedMember) => Read(_values, encodedMember) is int value ? value : 0;
            public bool GetBooleanValue(string encodedMember) => Read(_values, encodedMember) is bool value && value;
            public void SetValue(string encodedMember, JniObjectReference value) => Write(_values, encodedMember, HandleTable.Get(value.Handle));
            public void SetValue(string encodedMember, int value) => Write(_values, encodedMember, value);
            public void SetValue(string encodedMember, bool value) => Write(_values, encodedMember, value);
        }

        public sealed class JniInstanceFields
        {
            /// <summary>
            /// Instance field values hang off the managed peer in a weak table and go with it, not
            /// with a Java object.
            /// </summary>
            private static readonly ConditionalWeakTable<object, Dictionary<string, object>> ByInstance = new ConditionalWeakTable<object, Dictionary<string, object>>();

            private static Dictionary<string, object> Of(IJavaPeerable self) => ByInstance.GetValue(self ?? throw new ArgumentNullException(nameof(self)), _ => new Dictionary<string, object>());

            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => new JniObjectReference(HandleTable.NewLocal(Read(Of(self), encodedMember)));
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => Read(Of(self), encodedMember) is int value ? value : 0;
            public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => Read(Of(self), encodedMember) is bool value && value;
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => Write(Of(self), encodedMember, HandleTable.Get(value.Handle));
            public void SetValue(string encodedMember, IJavaPeerable self, int value) => Write(Of(self), encodedMember, value);
            public void SetValue(string encodedMember, IJavaPeerable self, bool value) => Write(Of(self), encodedMember, value);
        }

        public sealed unsafe class JniInstanceMethods
        {
            /// <summary>Stand-in: there is no Java instance to create; the new peer gets its handle from SetHandle.</summary>
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
                => new JniObjectReference(HandleTable.NewLocal(new object()));

            /// <summary>
            /// Empty here; the real call runs the Java constructor.
            /// </summary>
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

            /// <summary>
            /// No Java code runs: these return 0, false or a default reference whatever the
            /// arguments, and void calls do nothing.
            /// </summary>
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        }

        public sealed unsafe class JniStaticMethods
        {
            /// <summary>
            /// Static calls also run no Java code and only return defaults.
            /// </summary>
            public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) { }
            public int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => 0;
            public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
        }
    }

    /// <summary>Stand-in for Java.Interop.JniType: the Java class, reachable through a handle of its own.</summary>
    public sealed class JniType
    {
        public JniType(string classname)
        {
            Name = classname;
            PeerReference = new JniObjectReference(HandleTable.NewPeer(this));
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }
    }
}
