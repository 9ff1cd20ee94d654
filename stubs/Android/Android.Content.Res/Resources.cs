// Stand-in for Android.Content.Res.Resources and Resources.Theme (Mono.Android): the app's resources, looked up by id or by
// name. The lookup itself is ResourceTable (ResourceTable.cs): ids from the app's designer class pribeRel.Droid.Resource (by
// reflection, in the assembly of the running Application subclass), values from the embedded "Resources/values/*.xml",
// files (layouts, animations, drawables, raw) from the embedded "Resources/<type>/<name>.<ext>".
// An unknown id, or a string/colour/dimension without a value, throws Resources.NotFoundException, as on a phone; a drawable
// or font without a file (images are not part of the build) is still handed out, as a plain Drawable / Typeface.
// Stand-in extras for the other parts: LoadXml(id) (a layout/anim/xml/drawable/color file as XML), GetResourceKind(id),
// ResolveReference(text) (turns "@string/x" into the text it stands for).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        private static Resources _device;
        private readonly DisplayMetrics _metrics = new DisplayMetrics();

        internal Resources(Configuration configuration)
        {
            Configuration = configuration ?? new Configuration(Configuration.Device);
        }

        protected Resources(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Configuration = new Configuration(Configuration.Device);
        }

        /// <summary>The resources of the device's own configuration (what application, activity and service contexts start with).</summary>
        internal static Resources ForDevice => _device ??= new Resources(Configuration.Device);

        internal static ResourceTable Table => ResourceTable.Current;

        public Configuration Configuration { get; }

        public DisplayMetrics DisplayMetrics
        {
            get
            {
                _metrics.ScaledDensity = _metrics.Density * (Configuration.FontScale > 0 ? Configuration.FontScale : 1f);
                return _metrics;
            }
        }

        public Theme NewTheme() => new Theme(this);

        // ---- ids and names -----------------------------------------------------------------------------------------------

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (string.IsNullOrEmpty(name))
                return 0;
            var package = defPackage;
            var kind = defType;
            var entry = name.TrimStart('@');
            var colon = entry.IndexOf(':');
            if (colon >= 0)
            {
                package = entry.Substring(0, colon);
                entry = entry.Substring(colon + 1);
            }
            var slash = entry.IndexOf('/');
            if (slash >= 0)
            {
                kind = entry.Substring(0, slash);
                entry = entry.Substring(slash + 1);
            }
            // Any package other than the framework one is dropped here, so an app resource is
            // found whatever package name is passed, or none at all. Android looks the name up
            // only in the package given and returns 0 when it is the wrong one.
            return Table.GetId(package == ResourceTable.FrameworkPackage ? package : null, kind, entry);
        }

        public string GetResourceName(int resid)
        {
            var (package, kind, name) = Entry(resid);
            return (package ?? AppPackage.PackageName) + ":" + kind + "/" + name;
        }

        public string GetResourceEntryName(int resid) => Entry(resid).Name;

        public string GetResourceTypeName(int resid) => Entry(resid).Kind;

        public string GetResourcePackageName(int resid) => Entry(resid).Package ?? AppPackage.PackageName;

        /// <summary>Stand-in: the kind of a resource id ("layout", "string", "id", ...), or null when the id is unknown.</summary>
        public string GetResourceKind(int resid) => Table.TryGetEntry(resid, out _, out var kind, out _) ? kind : null;

        private (string Package, string Kind, string Name) Entry(int resid)
        {
            if (!Table.TryGetEntry(resid, out var package, out var kind, out var name))
                throw new NotFoundException($"Resource ID #0x{resid:x}");
            return (package, kind, name);
        }

        private (string Package, string Kind, string Name) Entry(int resid, params string[] kinds)
        {
            var entry = Entry(resid);
            if (kinds.Length > 0 && !kinds.Contains(entry.Kind))
                throw new NotFoundException($"Resource ID #0x{resid:x} is a {entry.Kind}, not a {string.Join(" or ", kinds)}");
            return entry;
        }

        // ---- values ------------------------------------------------------------------------------------------------------

        public string GetString(int id)
        {
            var (package, kind, name) = Entry(id, "string");
            var raw = Table.GetValue(package, kind, name)
                      ?? throw new NotFoundException($"String resource ID #0x{id:x} ({name}) has no value in Resources/values");
            return ResolveString(raw, null);
        }

        public string GetString(int id, params Java.Lang.Object[] formatArgs) => FormatJava(GetString(id), formatArgs);

        public Java.Lang.ICharSequence GetText(int id) => new Java.Lang.String(GetString(id));

        public string[] GetStringArray(int id)
        {
            var (_, _, name) = Entry(id, "array");
            return Table.GetArray(name)?.Select(item => ResolveString(item, null)).ToArray()
                   ?? throw new NotFoundException($"Array resource ID #0x{id:x} ({name})");
        }

        public Color GetColor(int id) => GetColor(id, null);

        public Color GetColor(int id, Theme theme) => new Color(GetColorValue(id, theme));

        internal int GetColorValue(int id, Theme theme)
        {
            var (package, kind, name) = Entry(id, "color");
            var raw = Table.GetValue(package, kind, name);
            int? color = raw != null ? ResolveColor(raw, theme) : ColorFromFile(package, name, theme);
            return color ?? throw new NotFoundException($"Color resource ID #0x{id:x} ({name}) has no value");
        }

        public ColorStateList GetColorStateList(int id, Theme theme)
        {
            var (package, _, name) = Entry(id, "color");
            var file = Table.LoadXml(package, "color", name);
            if (file == null || file.Name.LocalName != "selector")
                return ColorStateList.ValueOf(new Color(GetColorValue(id, theme)));
            var states = new List<int[]>();
            var colors = new List<int>();
            foreach (var item in file.Elements("item"))
            {
                var color = ResolveColor((string)item.Attribute(XName.Get("color", ResourceTable.AndroidNamespace)), theme);
                if (color == null)
                    continue;
                states.Add(item.Attributes()
                    .Where(a => a.Name.LocalName.StartsWith("state_", StringComparison.Ordinal))
                    .Select(a => Table.GetId(ResourceTable.FrameworkPackage, "attr", a.Name.LocalName) * (a.Value == "false" ? -1 : 1))
                    .Where(state => state != 0)
                    .ToArray());
                colors.Add(color.Value);
            }
            return new ColorStateList(states.ToArray(), colors.ToArray());
        }

        public float GetDimension(int id)
        {
            var (package, kind, name) = Entry(id, "dimen");
            var raw = Table.GetValue(package, kind, name);
            return ResolveDimension(raw, null) ?? throw new NotFoundException($"Dimension resource ID #0x{id:x} ({name}) has no value");
        }

        public int GetDimensionPixelSize(int id) => PixelSize(GetDimension(id));

        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);

        public int GetInteger(int id)
        {
            var (package, kind, name) = Entry(id, "integer");
            return ResolveInt(Table.GetValue(package, kind, name), null, null)
                   ?? throw new NotFoundException($"Integer resource ID #0x{id:x} ({name}) has no value");
        }

        public bool GetBoolean(int id)
        {
            var (package, kind, name) = Entry(id, "bool");
            return ResolveBool(Table.GetValue(package, kind, name), null)
                   ?? throw new NotFoundException($"Boolean resource ID #0x{id:x} ({name}) has no value");
        }

        // ---- files -------------------------------------------------------------------------------------------------------

        public Drawable GetDrawable(int id) => GetDrawable(id, null);

        public Drawable GetDrawable(int id, Theme theme)
        {
            var (package, kind, name) = Entry(id, "drawable", "mipmap", "color");
            if (kind == "color")
                return new ColorDrawable(new Color(GetColorValue(id, theme)));
            // Images are not needed to show nothing: a drawable without a file (e.g. a PNG left out of the build) is a plain Drawable.
            return ResourceDrawables.Create(this, id, kind, name, theme);
        }

        public Typeface GetFont(int id)
        {
            var (_, _, name) = Entry(id, "font");
            return ResourceDrawables.CreateFont(name);
        }

        public Stream OpenRawResource(int id)
        {
            var (package, kind, name) = Entry(id);
            return Table.OpenFile(package, kind, name) ?? throw new NotFoundException($"Resource ID #0x{id:x} ({kind}/{name}) has no file");
        }

        /// <summary>Stand-in: a resource file of XML (layout, anim, animator, xml, menu, drawable, color) as an element tree.</summary>
        public XElement LoadXml(int id)
        {
            var (package, kind, name) = Entry(id);
            return Table.LoadXml(package, kind, name) ?? throw new NotFoundException($"Resource ID #0x{id:x} ({kind}/{name}) has no XML file");
        }

        // ---- resolving values written in XML -----------------------------------------------------------------------------

        /// <summary>Stand-in: a value as written in XML with "@string/x" (and "?attr/x") replaced by the text it stands for.</summary>
        public string ResolveReference(string value) => ResolveString(value, null);

        internal static bool TryParseReference(string raw, out string package, out string kind, out string name)
        {
            package = kind = name = null;
            if (string.IsNullOrEmpty(raw) || (raw[0] != '@' && raw[0] != '?') || raw == "@null")
                return false;
            var theme = raw[0] == '?';
            var body = raw.Substring(1).TrimStart('+', '*');
            var colon = body.IndexOf(':');
            if (colon >= 0)
            {
                package = body.Substring(0, colon);
                body = body.Substring(colon + 1);
                if (package != ResourceTable.FrameworkPackage)
                    package = null;
            }
            var slash = body.IndexOf('/');
            kind = slash >= 0 ? body.Substring(0, slash) : (theme ? "attr" : null);
            name = slash >= 0 ? body.Substring(slash + 1) : body;
            return kind != null && name.Length > 0;
        }

        private static readonly HashSet<string> ValueKinds = new HashSet<string> { "string", "color", "dimen", "integer", "bool", "fraction" };

        // Follows "@string/x"-like references to values and "?attr/x" references through the theme, to the literal value;
        // a reference to anything else ("@drawable/x", "@+id/x", a colour defined by a file) is handed back as it is.
        private string Follow(string raw, Theme theme)
        {
            for (var depth = 0; raw != null && depth < 20; depth++)
            {
                if (raw == "@null")
                    return null;
                if (!TryParseReference(raw, out var package, out var kind, out var name))
                    return raw;
                if (raw[0] == '?')
                {
                    raw = (theme ?? DefaultTheme).ResolveAttributeValue(package, name);
                    continue;
                }
                if (!ValueKinds.Contains(kind))
                    return raw;
                var value = Table.GetValue(package, kind, name);
                if (value == null)
                    return raw;
                raw = value;
            }
            return raw;
        }

        private Theme _defaultTheme;

        private Theme DefaultTheme
        {
            get
            {
                if (_defaultTheme == null)
                {
                    _defaultTheme = NewTheme();
                    var appTheme = AppPackage.ThemeName;
                    if (appTheme != null)
                        _defaultTheme.ApplyStyle(appTheme);
                }
                return _defaultTheme;
            }
        }

        internal string ResolveString(string raw, Theme theme)
        {
            if (raw == null || raw == "@null")
                return null;
            return Follow(raw, theme);
        }

        internal int? ResolveColor(string raw, Theme theme)
        {
            var followed = Follow(raw, theme);
            if (followed != null && TryParseReference(followed, out var package, out var kind, out var name))
                return kind == "color" ? ColorFromFile(package, name, theme) : null;
            return ParseColor(followed);
        }

        private int? ColorFromFile(string package, string name, Theme theme)
        {
            var file = Table.LoadXml(package, "color", name);
            if (file == null)
                return null;
            // A colour state list: its default colour is the item without states (else the last one).
            var items = file.Elements("item").ToList();
            var plain = items.FirstOrDefault(i => !i.Attributes().Any(a => a.Name.LocalName.StartsWith("state_", StringComparison.Ordinal))) ?? items.LastOrDefault();
            return ResolveColor((string)plain?.Attribute(XName.Get("color", ResourceTable.AndroidNamespace)), theme);
        }

        internal static int? ParseColor(string text)
        {
            if (string.IsNullOrEmpty(text) || text[0] != '#')
                return null;
            var hex = text.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6)
                hex = "ff" + hex;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
                return null;
            return unchecked((int)argb);
        }

        internal float? ResolveDimension(string raw, Theme theme)
        {
            var text = Follow(raw, theme);
            if (string.IsNullOrEmpty(text))
                return null;
            var match = Regex.Match(text.Trim(), @"^(-?[0-9]*\.?[0-9]+)\s*(px|dp|dip|sp|pt|in|mm)?$");
            if (!match.Success)
                return null;
            var number = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            var unit = match.Groups[2].Value switch
            {
                "dp" or "dip" => ComplexUnitType.Dip,
                "sp" => ComplexUnitType.Sp,
                "pt" => ComplexUnitType.Pt,
                "in" => ComplexUnitType.In,
                "mm" => ComplexUnitType.Mm,
                _ => ComplexUnitType.Px,
            };
            return TypedValue.ApplyDimension(unit, number, DisplayMetrics);
        }

        internal static int PixelSize(float value)
        {
            var size = (int)(value >= 0 ? value + 0.5f : value - 0.5f);
            if (size != 0)
                return size;
            return value == 0 ? 0 : value > 0 ? 1 : -1;
        }

        internal int? ResolveInt(string raw, string attrName, Theme theme)
        {
            var text = Follow(raw, theme);
            if (string.IsNullOrEmpty(text))
                return null;
            if (ResourceTable.TryParseInt(text, out var value))
                return value;
            if (text[0] == '#')
                return ParseColor(text);
            if (attrName != null && Table.TryGetAttributeValue(attrName, text, out value))
                return value;
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                return (int)number;
            return null;
        }

        internal bool? ResolveBool(string raw, Theme theme)
        {
            var text = Follow(raw, theme);
            return bool.TryParse(text, out var value) ? value : (bool?)null;
        }

        internal int ResolveResourceId(string raw, Theme theme)
        {
            if (raw == null)
                return 0;
            if (raw[0] == '?')
                raw = Follow(raw, theme);
            return raw != null && TryParseReference(raw, out var package, out var kind, out var name) ? Table.GetId(package, kind, name) : 0;
        }

        // Java's format ("%1$s", "%d", "%.2f", "%%", "%n") turned into .NET's.
        internal static string FormatJava(string format, object[] args)
        {
            if (format == null)
                return null;
            var next = 0;
            var escaped = format.Replace("{", "{{").Replace("}", "}}");
            // In this stub, flags and widths are matched but dropped, and each conversion becomes
            // a plain {n}, keeping only a precision on %f. So "%05d" with 7 gives "7" here, where
            // Java's format gives "00007", and "%x" with 255 gives "255" here, where Java gives
            // "ff".
            var converted = Regex.Replace(escaped, @"%(?:(\d+)\$)?[-#+ 0,(]*\d*(?:\.(\d+))?([a-zA-Z%])", match =>
            {
                var conversion = match.Groups[3].Value;
                if (conversion == "%")
                    return "%";
                if (conversion == "n")
                    return "\n";
                var index = match.Groups[1].Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) - 1 : next++;
                var spec = conversion == "f" && match.Groups[2].Success ? ":F" + match.Groups[2].Value : string.Empty;
                return "{" + index + spec + "}";
            });
            var values = (args ?? new object[0]).Select(a => a is Java.Lang.Object o ? o.ToString() : a).ToArray();
            return string.Format(CultureInfo.CurrentCulture, converted, values);
        }

        // ---- nested types ------------------------------------------------------------------------------------------------

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException() { }

            public NotFoundException(string name) : base(name) { }
        }

        /// <summary>A set of styles applied one over another (an activity's theme); styled attributes are looked up in it.</summary>
        public class Theme : Java.Lang.Object
        {
            private readonly List<string> _styles = new List<string>();

            internal Theme(Resources resources)
            {
                Resources = resources;
            }

            public Resources Resources { get; }

            /// <summary>Stand-in: the names of the styles applied, first to last.</summary>
            public IReadOnlyList<string> StyleNames => _styles;

            /// <summary>
            /// The force argument is ignored in this stub: each style applied is added on top and
            /// wins over earlier ones in ResolveAttributeValue. In Android, a force of false keeps
            /// the values the theme already defines.
            /// </summary>
            public void ApplyStyle(int resId, bool force)
            {
                if (resId == 0)
                    return;
                if (Table.TryGetEntry(resId, out _, out var kind, out var name) && kind == "style")
                    ApplyStyle(name);
            }

            internal void ApplyStyle(string styleName)
            {
                if (styleName == null)
                    return;
                if (styleName.StartsWith("@style/", StringComparison.Ordinal))
                    styleName = styleName.Substring(7);
                _styles.Add(styleName.Replace('.', '_'));
            }

            public void SetTo(Theme other)
            {
                _styles.Clear();
                if (other != null)
                    _styles.AddRange(other._styles);
            }

            internal string ResolveAttributeValue(string package, string attrName)
            {
                for (var i = _styles.Count - 1; i >= 0; i--)
                {
                    var value = StyleValue(_styles[i], package, attrName);
                    if (value != null)
                        return value;
                }
                return null;
            }

            /// <summary>An item of a style or of its parents ("android:x" for a framework attribute).</summary>
            internal static string StyleValue(string styleName, string package, string attrName)
            {
                var style = Table.GetStyle(styleName);
                for (var depth = 0; style != null && depth < 30; depth++)
                {
                    if (package == ResourceTable.FrameworkPackage)
                    {
                        if (style.Items.TryGetValue("android:" + attrName, out var framework))
                            return framework;
                    }
                    else if (style.Items.TryGetValue(attrName, out var value) || style.Items.TryGetValue("app:" + attrName, out value))
                    {
                        return value;
                    }
                    var parent = style.Parent;
                    if (parent == null)
                        break;
                    if (parent.StartsWith("@style/", StringComparison.Ordinal))
                        parent = parent.Substring(7);
                    style = Table.GetStyle(parent);
                }
                return null;
            }

            public TypedArray ObtainStyledAttributes(int[] attrs) => ObtainStyledAttributes(null, attrs, 0, 0);

            public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => ObtainStyledAttributes(null, attrs, 0, resid);

            /// <summary>Each attribute from the XML element, else its style="...", else the default style, else this theme.</summary>
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
            {
                attrs ??= new int[0];
                var values = new string[attrs.Length];
                var names = new string[attrs.Length];
                var elementStyle = set is XmlAttributeSet xml ? xml.StyleName : null;
                string defStyle = null;
                // In this stub, defStyleRes is tried before defStyleAttr, and defStyleAttr is used
                // only when defStyleRes gives no style. Android does the reverse: it uses
                // defStyleRes only when defStyleAttr is 0 or is not found in the theme.
                if (defStyleRes != 0 && Table.TryGetEntry(defStyleRes, out _, out var kind, out var styleName) && kind == "style")
                    defStyle = styleName;
                if (defStyle == null && defStyleAttr != 0 && Table.TryGetEntry(defStyleAttr, out var attrPackage, out _, out var defAttrName))
                {
                    var reference = ResolveAttributeValue(attrPackage, defAttrName);
                    if (reference != null && TryParseReference(reference, out _, out var refKind, out var refName) && refKind == "style")
                        defStyle = refName;
                }
                for (var i = 0; i < attrs.Length; i++)
                {
                    if (!Table.TryGetEntry(attrs[i], out var package, out _, out var attrName))
                        continue;
                    names[i] = attrName;
                    var value = set is XmlAttributeSet element ? element.FindStyledValue(package, attrName) : null;
                    if (value == null && elementStyle != null)
                        value = StyleValue(elementStyle, package, attrName);
                    if (value == null && defStyle != null)
                        value = StyleValue(defStyle, package, attrName);
                    values[i] = value ?? ResolveAttributeValue(package, attrName);
                }
                return new TypedArray(Resources, this, values, names);
            }
        }
    }
}
