// Stand-in for Android.Util.IAttributeSet (Mono.Android): the XML attributes of one layout element, as the inflater hands
// them to a view's (Context, IAttributeSet) constructor. XmlAttributeSet is the implementation the inflater makes.
//   * GetAttributeValue(namespace, name) gives the value as written, except that "@string/x" (and "?attr/x") comes back as
//     the text it stands for, the way a view shows it; "@+id/x", "@drawable/x", ... stay as written.
//   * GetAttributeResourceValue(namespace, name, default) turns "@[+][android:]type/name" into the resource id.
//   * Namespaces: "http://schemas.android.com/apk/res/android" (android:), "http://schemas.android.com/apk/res-auto" (app:);
//     a null namespace means an attribute without prefix (style, class, layout).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string ClassAttribute { get; }
        string IdAttribute { get; }
        string PositionDescription { get; }
        int StyleAttribute { get; }

        string GetAttributeName(int index);
        string GetAttributeNamespace(int index);
        int GetAttributeNameResource(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceURI, string name);
        bool GetAttributeBooleanValue(int index, bool defaultValue);
        bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue);
        int GetAttributeIntValue(int index, int defaultValue);
        int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue);
        int GetAttributeUnsignedIntValue(int index, int defaultValue);
        int GetAttributeUnsignedIntValue(string namespaceURI, string attribute, int defaultValue);
        float GetAttributeFloatValue(int index, float defaultValue);
        float GetAttributeFloatValue(string namespaceURI, string attribute, float defaultValue);
        int GetAttributeResourceValue(int index, int defaultValue);
        int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue);
        int GetIdAttributeResourceValue(int defaultValue);
    }

    public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
        public const string AppNamespace = "http://schemas.android.com/apk/res-auto";

        private readonly XAttribute[] _attributes;
        private readonly Resources _resources;

        public XmlAttributeSet(XElement element, Resources resources)
        {
            Element = element ?? throw new ArgumentNullException(nameof(element));
            _resources = resources;
            _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
        }

        /// <summary>Stand-in: the layout element these attributes belong to.</summary>
        public XElement Element { get; }

        public int AttributeCount => _attributes.Length;

        public string ClassAttribute => Plain("class");

        public string IdAttribute => GetRaw(AndroidNamespace, "id");

        /// <summary>
        /// Without line info this stub gives the element name in angle brackets instead, while
        /// Android's compiled-XML parser always reports a line number.
        /// </summary>
        public string PositionDescription => ((IXmlLineInfo)Element).HasLineInfo()
            ? $"Binary XML file line #{((IXmlLineInfo)Element).LineNumber}"
            : "<" + Element.Name.LocalName + ">";

        public int StyleAttribute => Reference(Plain("style"));

        /// <summary>Stand-in: the style named by the element's style="@style/..." attribute, or null.</summary>
        internal string StyleName
        {
            get
            {
                var style = Plain("style");
                return style != null && Resources.TryParseReference(style, out _, out var kind, out var name) && kind == "style" ? name : null;
            }
        }

        private string Plain(string name) => (string)Element.Attribute(name);

        private XAttribute Find(string namespaceURI, string name)
            => _attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == (namespaceURI ?? string.Empty));

        /// <summary>
        /// An index outside the attribute list gives null here, so the index-based getters return
        /// null, 0 or their default, whereas Android's compiled-XML parser throws
        /// IndexOutOfBoundsException.
        /// </summary>
        private XAttribute At(int index) => index >= 0 && index < _attributes.Length ? _attributes[index] : null;

        /// <summary>Stand-in: the value exactly as written in the XML.</summary>
        public string GetRaw(string namespaceURI, string name) => Find(namespaceURI, name)?.Value;

        public string GetAttributeName(int index) => At(index)?.Name.LocalName;

        public string GetAttributeNamespace(int index) => At(index)?.Name.NamespaceName;

        public int GetAttributeNameResource(int index)
        {
            var attribute = At(index);
            if (attribute == null)
                return 0;
            var package = attribute.Name.NamespaceName == AndroidNamespace ? ResourceTable.FrameworkPackage : null;
            return ResourceTable.Current.GetId(package, "attr", attribute.Name.LocalName);
        }

        public string GetAttributeValue(int index) => Shown(At(index)?.Value);

        public string GetAttributeValue(string namespaceURI, string name) => Shown(Find(namespaceURI, name)?.Value);

        private string Shown(string raw)
        {
            if (raw == null || _resources == null || !Resources.TryParseReference(raw, out _, out var kind, out _))
                return raw;
            return kind == "string" || raw[0] == '?' ? _resources.ResolveString(raw, null) ?? raw : raw;
        }

        public bool GetAttributeBooleanValue(int index, bool defaultValue) => Bool(At(index)?.Value, defaultValue);

        public bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue) => Bool(GetRaw(namespaceURI, attribute), defaultValue);

        private bool Bool(string raw, bool defaultValue) => (raw == null ? null : _resources?.ResolveBool(raw, null) ?? (bool.TryParse(raw, out var b) ? b : (bool?)null)) ?? defaultValue;

        public int GetAttributeIntValue(int index, int defaultValue) => Int(At(index)?.Value, At(index)?.Name.LocalName, defaultValue);

        public int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue) => Int(GetRaw(namespaceURI, attribute), attribute, defaultValue);

        public int GetAttributeUnsignedIntValue(int index, int defaultValue) => GetAttributeIntValue(index, defaultValue);

        public int GetAttributeUnsignedIntValue(string namespaceURI, string attribute, int defaultValue) => GetAttributeIntValue(namespaceURI, attribute, defaultValue);

        private int Int(string raw, string attrName, int defaultValue)
        {
            if (raw == null)
                return defaultValue;
            if (_resources != null)
                return _resources.ResolveInt(raw, attrName, null) ?? defaultValue;
            return ResourceTable.TryParseInt(raw, out var value) ? value : defaultValue;
        }

        public float GetAttributeFloatValue(int index, float defaultValue) => Float(At(index)?.Value, defaultValue);

        public float GetAttributeFloatValue(string namespaceURI, string attribute, float defaultValue) => Float(GetRaw(namespaceURI, attribute), defaultValue);

        private static float Float(string raw, float defaultValue)
            => float.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

        public int GetAttributeResourceValue(int index, int defaultValue)
        {
            var id = Reference(At(index)?.Value);
            return id != 0 ? id : defaultValue;
        }

        public int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue)
        {
            var id = Reference(GetRaw(namespaceURI, attribute));
            return id != 0 ? id : defaultValue;
        }

        public int GetIdAttributeResourceValue(int defaultValue) => GetAttributeResourceValue(AndroidNamespace, "id", defaultValue);

        private int Reference(string raw)
        {
            if (raw == null || !Resources.TryParseReference(raw, out var package, out var kind, out var name))
                return 0;
            // A theme reference ("?attr/x") is resolved through the theme to a resource id here,
            // while Android gives ids only for plain "@" references and returns the default for
            // this case.
            if (raw[0] == '?')
                return _resources?.ResolveResourceId(raw, null) ?? 0;
            return ResourceTable.Current.GetId(package, kind, name);
        }

        /// <summary>The value of a styled attribute as written on the element: app attributes in any non-android namespace
        /// (app:, res-auto, the package's own), framework ones in the android namespace.</summary>
        internal string FindStyledValue(string package, string attrName)
        {
            if (package == ResourceTable.FrameworkPackage)
            {
                var key = attrName.Replace("_", string.Empty).ToLowerInvariant();
                return _attributes.FirstOrDefault(a => a.Name.NamespaceName == AndroidNamespace
                    && a.Name.LocalName.Replace("_", string.Empty).ToLowerInvariant() == key)?.Value;
            }
            return _attributes.FirstOrDefault(a => a.Name.LocalName == attrName && a.Name.NamespaceName != AndroidNamespace
                                                   && a.Name.NamespaceName.Length > 0)?.Value
                   ?? _attributes.FirstOrDefault(a => a.Name.LocalName == attrName && a.Name.NamespaceName.Length == 0)?.Value;
        }
    }
}
