// Stand-in for Android's drawable and font inflation (Drawable.createFromXml, ResourcesCompat.getFont; not public as such in
// Mono.Android): a drawable resource becomes a Drawable that remembers its ResourceId — a GradientDrawable for a <shape>,
// a StateListDrawable for a <selector>, a LayerDrawable for a <layer-list>, a plain Drawable for an image or anything else.
using System.Linq;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Content.Res
{
    internal static class ResourceDrawables
    {
        private static readonly XNamespace Android = ResourceTable.AndroidNamespace;

        public static Drawable Create(Resources resources, int id, string kind, string name, Resources.Theme theme)
        {
            var xml = kind == "drawable" && (Resources.Table.GetFileName(null, kind, name)?.EndsWith(".xml") ?? false)
                ? Resources.Table.LoadXml(null, kind, name)
                : null;
            // An image file, or a non-drawable kind such as a color, gives a plain Drawable here,
            // where Android gives a BitmapDrawable or ColorDrawable.
            var drawable = xml == null ? new Drawable(id) : FromXml(resources, xml, theme, 0);
            drawable.ResourceId = id;
            return drawable;
        }

        private static Drawable FromXml(Resources resources, XElement element, Resources.Theme theme, int depth)
        {
            switch (element.Name.LocalName)
            {
                // Only solid, stroke, corners and android:shape are read; Android's shape
                // inflation also applies gradient, padding and size.
                case "shape":
                    var shape = new GradientDrawable();
                    var solid = resources.ResolveColor((string)element.Element("solid")?.Attribute(Android + "color"), theme);
                    if (solid != null)
                        shape.SetColor(solid.Value);
                    var stroke = element.Element("stroke");
                    if (stroke != null)
                        shape.SetStroke(Resources.PixelSize(resources.ResolveDimension((string)stroke.Attribute(Android + "width"), theme) ?? 0),
                            resources.ResolveColor((string)stroke.Attribute(Android + "color"), theme) ?? 0);
                    var radius = resources.ResolveDimension((string)element.Element("corners")?.Attribute(Android + "radius"), theme);
                    if (radius != null)
                        shape.SetCornerRadius(radius.Value);
                    shape.SetShape((string)element.Attribute(Android + "shape") switch
                    {
                        "oval" => GradientDrawable.ShapeType.Oval,
                        "line" => GradientDrawable.ShapeType.Line,
                        "ring" => GradientDrawable.ShapeType.Ring,
                        _ => GradientDrawable.ShapeType.Rectangle,
                    });
                    return shape;
                case "selector":
                    var states = new StateListDrawable();
                    foreach (var item in element.Elements("item"))
                    {
                        var stateSet = item.Attributes()
                            .Where(a => a.Name.LocalName.StartsWith("state_"))
                            .Select(a => Resources.Table.GetId(ResourceTable.FrameworkPackage, "attr", a.Name.LocalName) * (a.Value == "false" ? -1 : 1))
                            .Where(state => state != 0)
                            .ToArray();
                        var child = Item(resources, item, theme, depth);
                        if (child != null)
                            states.AddState(stateSet, child);
                    }
                    return states;
                case "layer-list":
                    return new LayerDrawable(element.Elements("item").Select(i => Item(resources, i, theme, depth)).Where(d => d != null).ToArray());
                case "color":
                    return new ColorDrawable(new Color(resources.ResolveColor((string)element.Attribute(Android + "color"), theme) ?? 0));
                // Roots such as vector, ripple or inset give an empty Drawable, where Android
                // inflates the matching drawable class.
                default:
                    return new Drawable();
            }
        }

        // An <item> of a selector or layer list: android:drawable="@drawable/x" / "@color/x", or a drawable written inside it.
        private static Drawable Item(Resources resources, XElement item, Resources.Theme theme, int depth)
        {
            var reference = (string)item.Attribute(Android + "drawable");
            if (reference != null && depth < 10)
            {
                var id = resources.ResolveResourceId(reference, theme);
                if (id != 0)
                {
                    try { return resources.GetDrawable(id, theme); }
                    catch (Resources.NotFoundException) { return new Drawable(id); }
                }
                var color = resources.ResolveColor(reference, theme);
                return color == null ? null : new ColorDrawable(new Color(color.Value));
            }
            var inner = item.Elements().FirstOrDefault();
            return inner == null ? null : FromXml(resources, inner, theme, depth + 1);
        }

        /// <summary>
        /// The font file is not loaded; the typeface is built from the name alone, unlike
        /// ResourcesCompat.getFont.
        /// </summary>
        public static Typeface CreateFont(string name) => Typeface.Create(name, TypefaceStyle.Normal);
    }
}
