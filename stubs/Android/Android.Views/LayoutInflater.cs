// Stand-in for Android.Views.LayoutInflater and InflateException (Mono.Android): builds a view tree from a layout resource
// (Resources.LoadXml of "Resources/layout/<name>.xml"; the runtime part of the stand-in).
//   * Element names: Android widget simple names (TextView, LinearLayout, ... -> Android.Widget / Android.Views / Android.Webkit),
//     full C# names (pribeRel.Droid.Views.DirectionalTextView) or Java-style names (androidx.recyclerview.widget.RecyclerView,
//     com.google.android.material.tabs.TabLayout, a Java package in lower case): matched without regard to case against the
//     View classes of the loaded assemblies (also by their [Register] Java name, and "com." may be left out); <view class="...">.
//   * Each view is made with its (Context, IAttributeSet) constructor (else (Context, IAttributeSet, int), else (Context)); the
//     IAttributeSet (Android.Util.XmlAttributeSet) carries the element's XML attributes; the view reads its state from it.
//   * The parent's GenerateLayoutParams(attrs) gives each child its layout params; every view gets OnFinishInflate (through
//     View.DispatchFinishInflate) once its children are in, before it is added to its parent, as on Android.
//   * <include layout="@layout/x"> (its android:id / android:visibility / layout_* override the included root's), <merge>
//     (only with a root and attachToRoot), <requestFocus/> (focuses the enclosing view) and <tag/> (ignored) are understood.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly object TypesLock = new object();
        private static Dictionary<string, Type> _typesByName;
        private static Dictionary<string, List<Type>> _typesBySimpleName;
        private static int _assemblyCount;

        internal LayoutInflater(Context context)
        {
            Context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            return context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater
                   ?? throw new InvalidOperationException("LayoutInflater not found.");
        }

        public static LayoutInflater FromContext(Context context) => From(context);

        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = Context.Resources.LoadXml(resource);
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                // InflateChildren ends by calling the root's OnFinishInflate. Android's merge path
                // does not finish-inflate the root it adds into.
                InflateChildren(xml, root);
                return root;
            }

            var attrs = new XmlAttributeSet(xml, Context.Resources);
            var view = CreateView(xml, attrs);
            ViewGroup.LayoutParams layoutParams = null;
            if (root != null)
            {
                layoutParams = root.GenerateLayoutParams(attrs);
                if (!attachToRoot)
                    view.LayoutParameters = layoutParams;
            }
            InflateChildren(xml, view);
            if (root != null && attachToRoot)
            {
                root.AddView(view, layoutParams);
                return root;
            }
            return view;
        }

        private void InflateChildren(XElement element, View parent)
        {
            foreach (var child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "requestFocus":
                        parent.RequestFocus();
                        continue;
                    // The tag's key and value are dropped. Android sets them on the enclosing view
                    // with setTag(key, value).
                    case "tag":
                        continue;
                    case "merge":
                        throw new InflateException(Position(child) + ": <merge /> must be the root element");
                    case "include":
                        Include(child, Group(parent, child));
                        continue;
                }
                var group = Group(parent, child);
                var attrs = new XmlAttributeSet(child, Context.Resources);
                var view = CreateView(child, attrs);
                var layoutParams = group.GenerateLayoutParams(attrs);
                InflateChildren(child, view);
                group.AddView(view, layoutParams);
            }
            parent.DispatchFinishInflate();
        }

        private static ViewGroup Group(View parent, XElement child)
            => parent as ViewGroup ?? throw new InflateException($"{Position(child)}: <{child.Name.LocalName}> inside {parent.GetType().Name}, which is not a ViewGroup");

        private void Include(XElement include, ViewGroup parent)
        {
            var layout = (string)include.Attribute("layout");
            var id = layout == null ? 0 : Context.Resources.GetIdentifier(layout, "layout", Context.PackageName);
            if (id == 0)
                throw new InflateException($"{Position(include)}: You must specify a valid layout reference. The layout ID {layout} is not valid.");
            var xml = Context.Resources.LoadXml(id);
            if (xml.Name.LocalName == "merge")
            {
                // As at a merge root, this runs OnFinishInflate on the including parent, which
                // Android does not do for an included merge.
                InflateChildren(xml, parent);
                return;
            }

            var attrs = new XmlAttributeSet(xml, Context.Resources);
            var view = CreateView(xml, attrs);
            var includeAttrs = new XmlAttributeSet(include, Context.Resources);
            ViewGroup.LayoutParams layoutParams;
            try
            {
                // Android always tries the include's attributes first and falls back to the
                // included root's only when that throws. Here a missing layout_width on the
                // include is enough to pick the included root's.
                layoutParams = includeAttrs.GetRaw(XmlAttributeSet.AndroidNamespace, "layout_width") != null
                    ? parent.GenerateLayoutParams(includeAttrs)
                    : parent.GenerateLayoutParams(attrs);
            }
            catch (Exception)
            {
                layoutParams = parent.GenerateLayoutParams(attrs);
            }
            InflateChildren(xml, view);
            var overrideId = includeAttrs.GetIdAttributeResourceValue(View.NoId);
            if (overrideId != View.NoId)
                view.Id = overrideId;
            switch (includeAttrs.GetRaw(XmlAttributeSet.AndroidNamespace, "visibility"))
            {
                case "visible": view.Visibility = ViewStates.Visible; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "gone": view.Visibility = ViewStates.Gone; break;
            }
            parent.AddView(view, layoutParams);
        }

        private View CreateView(XElement element, XmlAttributeSet attrs)
        {
            var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var type = FindViewType(name)
                       ?? throw new InflateException($"{Position(element)}: Error inflating class {name}: no such view class");
            try
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var withAttrs = type.GetConstructor(flags, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
                if (withAttrs != null)
                    return (View)withAttrs.Invoke(new object[] { Context, attrs });
                var withStyle = type.GetConstructor(flags, null, new[] { typeof(Context), typeof(IAttributeSet), typeof(int) }, null);
                if (withStyle != null)
                    return (View)withStyle.Invoke(new object[] { Context, attrs, 0 });
                // Android requires the (Context, AttributeSet) constructor and fails without it. A
                // view built through this fallback gets only its android:id and no other XML
                // attribute.
                var plain = type.GetConstructor(flags, null, new[] { typeof(Context) }, null)
                            ?? throw new InflateException($"{Position(element)}: Error inflating class {name}: {type.FullName} has no (Context, IAttributeSet) or (Context) constructor");
                var view = (View)plain.Invoke(new object[] { Context });
                var id = attrs.GetIdAttributeResourceValue(View.NoId);
                if (id != View.NoId)
                    view.Id = id;
                return view;
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException($"{Position(element)}: Error inflating class {name}: {e.InnerException?.Message}", e.InnerException ?? e);
            }
        }

        private static string Position(XElement element)
            => ((IXmlLineInfo)element).HasLineInfo() ? $"Binary XML file line #{((IXmlLineInfo)element).LineNumber}" : "<" + element.Name.LocalName + ">";

        /// <summary>Stand-in: the View class a layout element name stands for, or null.</summary>
        public static Type FindViewType(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            lock (TypesLock)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (_typesByName == null || assemblies.Length != _assemblyCount)
                    Index(assemblies);
                var key = name.ToLowerInvariant();
                if (!name.Contains('.'))
                {
                    foreach (var prefix in new[] { "android.widget.", "android.views.", "android.webkit." })
                        if (_typesByName.TryGetValue(prefix + key, out var framework))
                            return framework;
                }
                if (_typesByName.TryGetValue(key, out var type))
                    return type;
                if (key.StartsWith("com.", StringComparison.Ordinal) && _typesByName.TryGetValue(key.Substring(4), out type))
                    return type;
                var simple = key.Substring(key.LastIndexOf('.') + 1);
                // A name whose last part matches exactly one indexed View class is taken even with
                // a wrong or missing package, which Android would refuse. Two or more matches give
                // null.
                return _typesBySimpleName.TryGetValue(simple, out var bySimple) && bySimple.Count == 1 ? bySimple[0] : null;
            }
        }

        private static void Index(Assembly[] assemblies)
        {
            var stubs = typeof(View).Assembly;
            _typesByName = new Dictionary<string, Type>();
            _typesBySimpleName = new Dictionary<string, List<Type>>();
            _assemblyCount = assemblies.Length;
            foreach (var assembly in assemblies)
            {
                if (assembly != stubs && !assembly.GetReferencedAssemblies().Any(r => r.Name == stubs.GetName().Name))
                    continue;
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types.Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition))
                {
                    var fullName = type.FullName.Replace('+', '.').ToLowerInvariant();
                    if (!_typesByName.ContainsKey(fullName))
                        _typesByName[fullName] = type;
                    var register = type.GetCustomAttribute<Runtime.RegisterAttribute>(false)?.Name;
                    if (register != null && register.Contains('/'))
                    {
                        var javaName = register.Replace('/', '.').Replace('$', '.').ToLowerInvariant();
                        if (!_typesByName.ContainsKey(javaName))
                            _typesByName[javaName] = type;
                    }
                    var simple = type.Name.ToLowerInvariant();
                    if (!_typesBySimpleName.TryGetValue(simple, out var list))
                        _typesBySimpleName[simple] = list = new List<Type>();
                    list.Add(type);
                }
            }
        }
    }

    public class InflateException : Java.Lang.Exception
    {
        public InflateException() { }

        public InflateException(string message) : base(message) { }

        public InflateException(string message, Exception inner) : base(message, inner) { }
    }
}
