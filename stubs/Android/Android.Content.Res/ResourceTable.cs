// Stand-in for the compiled resource table of an Android app (resources.arsc; not public in Mono.Android). The one lookup
// behind Android.Content.Res.Resources:
//   * ids: by reflection over the app's designer class — every top-level class named "Resource" in the app's assembly (the
//     one in the Application subclass's namespace first, e.g. pribeRel.Droid.Resource), nested classes Animation, Attribute,
//     Color, Dimension, Drawable, Font, Id, Layout, Raw, String, Style, Styleable, ... holding int (and, for Styleable,
//     int[]) fields. The framework's ids come the same way from Android.Resource (package "android").
//   * values: the app's embedded resources "Resources/values/*.xml" (<string>, <color>, <dimen>, <integer>, <bool>,
//     <item type=...>, <style>, <attr>/<declare-styleable> enum and flag names, <string-array>).
//   * files: the app's embedded resources "Resources/<type>/<name>.<ext>" (layout, anim, drawable, color, xml, raw, font, ...),
//     an unqualified folder ("drawable") before qualified ones ("drawable-hdpi").
// Style names are compared with '.' as '_' (the designer's Style.Theme_App_NoActionBar is <style name="Theme.App.NoActionBar">).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Android.Content.Res
{
    internal sealed class ResourceTable
    {
        public const string FrameworkPackage = "android";
        public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        private static readonly object CacheLock = new object();
        private static ResourceTable _cached;

        private static readonly Dictionary<string, string> KindsByClass = new Dictionary<string, string>
        {
            ["Animation"] = "anim", ["Animator"] = "animator", ["Array"] = "array", ["Attribute"] = "attr", ["Boolean"] = "bool",
            ["Color"] = "color", ["Dimension"] = "dimen", ["Drawable"] = "drawable", ["Font"] = "font", ["Id"] = "id",
            ["Integer"] = "integer", ["Interpolator"] = "interpolator", ["Layout"] = "layout", ["Menu"] = "menu",
            ["Mipmap"] = "mipmap", ["Plurals"] = "plurals", ["Raw"] = "raw", ["String"] = "string", ["Style"] = "style",
            ["Styleable"] = "styleable", ["Transition"] = "transition", ["Xml"] = "xml",
        };

        // Framework values the app reaches (android:color/white, the navigation bar height, the fade animations).
        private static readonly Dictionary<string, string> FrameworkValues = new Dictionary<string, string>
        {
            ["color/white"] = "#ffffffff", ["color/black"] = "#ff000000", ["color/transparent"] = "#00000000",
            ["color/darker_gray"] = "#ffaaaaaa", ["color/holo_red_dark"] = "#ffcc0000",
            ["dimen/navigation_bar_height"] = "48dp", ["dimen/status_bar_height"] = "24dp",
            ["integer/config_shortAnimTime"] = "200", ["integer/config_mediumAnimTime"] = "400", ["integer/config_longAnimTime"] = "500",
            ["string/ok"] = "OK", ["string/cancel"] = "Cancel", ["string/yes"] = "Yes", ["string/no"] = "No",
        };

        private static readonly Dictionary<string, string> FrameworkFiles = new Dictionary<string, string>
        {
            ["anim/fade_in"] = "<alpha xmlns:android=\"" + AndroidNamespace + "\" android:interpolator=\"@android:anim/decelerate_interpolator\" android:fromAlpha=\"0.0\" android:toAlpha=\"1.0\" android:duration=\"400\" />",
            ["anim/fade_out"] = "<alpha xmlns:android=\"" + AndroidNamespace + "\" android:interpolator=\"@android:anim/accelerate_interpolator\" android:fromAlpha=\"1.0\" android:toAlpha=\"0.0\" android:duration=\"400\" />",
        };

        private readonly Dictionary<int, (string Package, string Kind, string Name)> _byId = new Dictionary<int, (string, string, string)>();
        private readonly Dictionary<string, int> _appIds = new Dictionary<string, int>();
        private readonly Dictionary<string, int> _frameworkIds = new Dictionary<string, int>();
        private readonly Dictionary<string, int[]> _styleables = new Dictionary<string, int[]>();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> _arrays = new Dictionary<string, string[]>();
        private readonly Dictionary<string, Style> _styles = new Dictionary<string, Style>();
        private readonly Dictionary<string, Dictionary<string, int>> _attrValues = new Dictionary<string, Dictionary<string, int>>();
        private readonly Dictionary<string, string> _files = new Dictionary<string, string>();
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, XElement> _xml = new System.Collections.Concurrent.ConcurrentDictionary<string, XElement>();

        private ResourceTable(Assembly assembly)
        {
            Assembly = assembly;
            ReadIds(typeof(Android.Resource), FrameworkPackage, _frameworkIds);
            // Framework resources the app reaches only by name (GetIdentifier(..., "android")) get ids of their own.
            var next = 0x01ff0000;
            foreach (var known in FrameworkValues.Keys.Concat(FrameworkFiles.Keys))
            {
                var slash = known.IndexOf('/');
                var key = known.Substring(0, slash) + "/" + Normalize(FrameworkPackage, known.Substring(slash + 1));
                if (_frameworkIds.ContainsKey(key))
                    continue;
                _frameworkIds[key] = ++next;
                _byId[next] = (FrameworkPackage, known.Substring(0, slash), known.Substring(slash + 1));
            }
            if (assembly == null)
                return;
            foreach (var designer in DesignerClasses(assembly))
                ReadIds(designer, null, _appIds);
            ReadFiles(assembly);
        }

        public Assembly Assembly { get; }

        /// <summary>The table of the running app (rebuilt when the app's assembly becomes known or changes).</summary>
        public static ResourceTable Current
        {
            get
            {
                var assembly = AppPackage.Assembly;
                lock (CacheLock)
                {
                    if (_cached == null || _cached.Assembly != assembly)
                        _cached = new ResourceTable(assembly);
                    return _cached;
                }
            }
        }

        public sealed class Style
        {
            public string Name;
            public string Parent;
            public readonly Dictionary<string, string> Items = new Dictionary<string, string>();
        }

        // ---- ids ---------------------------------------------------------------------------------------------------------

        private static IEnumerable<Type> DesignerClasses(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            var designers = types.Where(t => t.Name == "Resource" && !t.IsNested && t.IsClass).ToList();
            var appNamespace = types.FirstOrDefault(t => typeof(App.Application).IsAssignableFrom(t) && !t.IsAbstract)?.Namespace ?? string.Empty;
            return designers.OrderByDescending(t => CommonPrefix(t.Namespace ?? string.Empty, appNamespace)).ThenBy(t => t.FullName);
        }

        private static int CommonPrefix(string a, string b)
        {
            var n = 0;
            while (n < a.Length && n < b.Length && a[n] == b[n])
                n++;
            return n;
        }

        private void ReadIds(Type designer, string package, Dictionary<string, int> byKey)
        {
            foreach (var nested in designer.GetNestedTypes(BindingFlags.Public))
            {
                if (!KindsByClass.TryGetValue(nested.Name, out var kind))
                    continue;
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    var value = field.GetValue(null);
                    var key = kind + "/" + Normalize(package, field.Name);
                    if (value is int[] array && kind == "styleable")
                    {
                        if (!_styleables.ContainsKey(field.Name))
                            _styleables[field.Name] = array;
                        continue;
                    }
                    if (!(value is int id) || kind == "styleable")
                        continue;
                    if (byKey.ContainsKey(key))
                        continue;
                    byKey[key] = id;
                    if (!_byId.ContainsKey(id))
                        _byId[id] = (package, kind, package == null ? field.Name : ToResourceName(field.Name));
                }
            }
        }

        // App names compare with '.' as '_'; framework names compare without '_' and case (text1 = Text1, fade_out = FadeOut).
        private static string Normalize(string package, string name)
            => package == FrameworkPackage ? name.Replace("_", string.Empty).ToLowerInvariant() : name.Replace('.', '_');

        private static string ToResourceName(string pascal)
        {
            var builder = new StringBuilder();
            for (var i = 0; i < pascal.Length; i++)
            {
                var c = pascal[i];
                if (char.IsUpper(c) && i > 0)
                    builder.Append('_');
                builder.Append(char.ToLowerInvariant(c));
            }
            return builder.ToString();
        }

        public int GetId(string package, string kind, string name)
        {
            if (string.IsNullOrEmpty(kind) || string.IsNullOrEmpty(name))
                return 0;
            if (kind == "+id")
                kind = "id";
            var framework = package == FrameworkPackage;
            var ids = framework ? _frameworkIds : _appIds;
            return ids.TryGetValue(kind + "/" + Normalize(framework ? FrameworkPackage : null, name), out var id) ? id : 0;
        }

        public bool TryGetEntry(int id, out string package, out string kind, out string name)
        {
            if (_byId.TryGetValue(id, out var entry))
            {
                (package, kind, name) = entry;
                return true;
            }
            package = kind = name = null;
            return false;
        }

        public int[] GetStyleable(string name) => _styleables.TryGetValue(name, out var array) ? array : null;

        // ---- values ------------------------------------------------------------------------------------------------------

        private static string Key(string package, string kind, string name)
            => (package == FrameworkPackage ? "android:" : string.Empty) + kind + "/" + (kind == "style" ? name.Replace('.', '_') : name);

        public string GetValue(string package, string kind, string name)
        {
            // Only the fixed FrameworkValues are known, so any other framework value is null here,
            // while Android resolves every public framework resource.
            if (package == FrameworkPackage)
                return FrameworkValues.TryGetValue(kind + "/" + name, out var framework) ? framework : null;
            return _values.TryGetValue(Key(null, kind, name), out var value) ? value : null;
        }

        public string[] GetArray(string name) => _arrays.TryGetValue(name, out var items) ? items : null;

        public Style GetStyle(string name) => name != null && _styles.TryGetValue(name.Replace('.', '_'), out var style) ? style : null;

        /// <summary>The value a name of an enum or flag attribute stands for (e.g. textAlignment="center"), if the app declares it.</summary>
        public bool TryGetAttributeValue(string attrName, string valueName, out int value)
        {
            value = 0;
            if (!_attrValues.TryGetValue(attrName, out var names))
                return false;
            var parts = valueName.Split('|');
            foreach (var part in parts)
            {
                if (!names.TryGetValue(part.Trim(), out var one))
                    return false;
                value |= one;
            }
            return true;
        }

        private void ReadFiles(Assembly assembly)
        {
            var names = assembly.GetManifestResourceNames().Where(n => n.StartsWith("Resources/", StringComparison.Ordinal)).OrderBy(n => n, StringComparer.Ordinal);
            foreach (var name in names)
            {
                var parts = name.Split('/');
                if (parts.Length != 3)
                    continue;
                var folder = parts[1];
                var file = parts[2];
                // Only the plain values folder is read as values; a qualified one such as
                // values-night falls to the file branch below, whereas Android picks qualified
                // values by the device configuration.
                if (folder == "values")
                {
                    using (var stream = assembly.GetManifestResourceStream(name))
                        ReadValues(XDocument.Load(stream).Root);
                    continue;
                }
                // Qualifiers are dropped, so with no unqualified file the first qualified folder
                // in ordinal order supplies the file whatever the device's density or locale,
                // where Android picks the best match.
                var kind = folder.Split('-')[0];
                var dot = file.IndexOf('.');
                var entry = dot < 0 ? file : file.Substring(0, dot);
                var key = kind + "/" + entry;
                // An unqualified folder wins over qualified ones.
                if (!_files.ContainsKey(key) || folder == kind)
                    _files[key] = name;
            }
        }

        private void ReadValues(XElement resources)
        {
            if (resources == null)
                return;
            foreach (var element in resources.Elements())
            {
                var name = (string)element.Attribute("name");
                if (name == null)
                    continue;
                // There is no case for plurals, so their entries get ids but no values, unlike
                // Android, which serves them through getQuantityString.
                switch (element.Name.LocalName)
                {
                    case "string":
                        _values[Key(null, "string", name)] = StringValue(element);
                        break;
                    case "color":
                    case "dimen":
                    case "integer":
                    case "bool":
                    case "fraction":
                        _values[Key(null, element.Name.LocalName, name)] = element.Value.Trim();
                        break;
                    case "item":
                        var type = (string)element.Attribute("type");
                        if (type != null)
                            _values[Key(null, type, name)] = element.Value.Trim();
                        break;
                    case "style":
                        var style = new Style { Name = name, Parent = (string)element.Attribute("parent") };
                        if (style.Parent == null && name.Contains('.'))
                            style.Parent = name.Substring(0, name.LastIndexOf('.'));
                        foreach (var item in element.Elements("item"))
                            if (item.Attribute("name") != null)
                                style.Items[(string)item.Attribute("name")] = item.Value.Trim();
                        _styles[name.Replace('.', '_')] = style;
                        break;
                    case "string-array":
                    case "integer-array":
                    case "array":
                        _arrays[name] = element.Elements("item").Select(i => element.Name.LocalName == "string-array" ? StringValue(i) : i.Value.Trim()).ToArray();
                        break;
                    case "attr":
                        ReadAttr(element);
                        break;
                    case "declare-styleable":
                        foreach (var attr in element.Elements("attr"))
                            ReadAttr(attr);
                        break;
                }
            }
        }

        private void ReadAttr(XElement attr)
        {
            var name = (string)attr.Attribute("name");
            if (name == null)
                return;
            name = name.StartsWith("android:", StringComparison.Ordinal) ? name.Substring(8) : name;
            foreach (var option in attr.Elements().Where(e => e.Name.LocalName == "enum" || e.Name.LocalName == "flag"))
            {
                var optionName = (string)option.Attribute("name");
                if (optionName == null || !TryParseInt((string)option.Attribute("value"), out var value))
                    continue;
                if (!_attrValues.TryGetValue(name, out var names))
                    _attrValues[name] = names = new Dictionary<string, int>();
                names[optionName] = value;
            }
        }

        // Android string values: quoted text keeps its spaces, otherwise runs of white space become one; \n \t \' \" \\ \@ \? are escapes.
        private static string StringValue(XElement element)
        {
            // Child elements such as b stay in the text as markup, whereas Android's getString
            // gives the text without the tags.
            var raw = string.Concat(element.Nodes().Select(n => n is XText t ? t.Value : n.ToString()));
            var builder = new StringBuilder();
            var quoted = false;
            var lastWasSpace = false;
            for (var i = 0; i < raw.Length; i++)
            {
                var c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    var next = raw[++i];
                    // A backslash-u escape is not decoded here, so it yields a plain u; Android
                    // turns a backslash-u with four hex digits into that character.
                    builder.Append(next switch { 'n' => '\n', 't' => '\t', _ => next });
                    lastWasSpace = false;
                    continue;
                }
                if (c == '"')
                {
                    quoted = !quoted;
                    continue;
                }
                if (!quoted && char.IsWhiteSpace(c))
                {
                    if (!lastWasSpace)
                        builder.Append(' ');
                    lastWasSpace = true;
                    continue;
                }
                builder.Append(c);
                lastWasSpace = false;
            }
            return builder.ToString().Trim(' ');
        }

        public static bool TryParseInt(string text, out int value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
                return false;
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var hex))
                {
                    value = unchecked((int)hex);
                    return true;
                }
                return false;
            }
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        // ---- files -------------------------------------------------------------------------------------------------------

        /// <summary>The embedded file of a resource ("Resources/layout/main.xml"), or null.</summary>
        public string GetFileName(string package, string kind, string name)
        {
            // Framework files are never found by name here, whereas Android resolves files of the
            // android package such as its layouts and drawables.
            if (package == FrameworkPackage)
                return null;
            return _files.TryGetValue(kind + "/" + name, out var file) ? file : null;
        }

        public Stream OpenFile(string package, string kind, string name)
        {
            // Only the two fade animations exist as framework files; any other android file gives
            // null here, where Android has the framework's full set.
            if (package == FrameworkPackage)
            {
                return FrameworkFiles.TryGetValue(kind + "/" + name, out var text)
                    ? new MemoryStream(Encoding.UTF8.GetBytes(text))
                    : null;
            }
            var file = GetFileName(package, kind, name);
            return file == null ? null : Assembly.GetManifestResourceStream(file);
        }

        /// <summary>An XML resource file, parsed once (callers only read it).</summary>
        public XElement LoadXml(string package, string kind, string name)
        {
            var key = (package ?? string.Empty) + ":" + kind + "/" + name;
            if (_xml.TryGetValue(key, out var cached))
                return cached;
            XElement root;
            using (var stream = OpenFile(package, kind, name))
                root = stream == null ? null : XDocument.Load(stream, LoadOptions.SetLineInfo).Root;
            return root == null ? null : _xml.GetOrAdd(key, root);
        }
    }
}
