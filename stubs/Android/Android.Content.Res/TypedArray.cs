// Stand-in for Android.Content.Res.TypedArray (Mono.Android): the values of a view's styled attributes (from its layout XML
// element, its style, or the theme), as Resources.Theme.ObtainStyledAttributes gathered them.
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Content.Res
{
    public class TypedArray : Java.Lang.Object
    {
        private readonly Resources _resources;
        private readonly Resources.Theme _theme;
        private readonly string[] _values;
        private readonly string[] _names;

        internal TypedArray(Resources resources, Resources.Theme theme, string[] values, string[] names)
        {
            _resources = resources;
            _theme = theme;
            _values = values;
            _names = names;
        }

        public Resources Resources => _resources;

        public int Length() => _values.Length;

        public int IndexCount => System.Linq.Enumerable.Count(_values, v => v != null);

        private string Raw(int index) => index >= 0 && index < _values.Length ? _values[index] : null;

        public bool HasValue(int index) => Raw(index) != null;

        public string GetString(int index) => _resources.ResolveString(Raw(index), _theme);

        public Java.Lang.ICharSequence GetText(int index)
        {
            var text = GetString(index);
            return text == null ? null : new Java.Lang.String(text);
        }

        public bool GetBoolean(int index, bool defValue) => _resources.ResolveBool(Raw(index), _theme) ?? defValue;

        public int GetInt(int index, int defValue) => _resources.ResolveInt(Raw(index), _names[index], _theme) ?? defValue;

        public int GetInteger(int index, int defValue) => GetInt(index, defValue);

        public float GetFloat(int index, float defValue)
            => float.TryParse(GetString(index), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : defValue;

        public Color GetColor(int index, int defValue) => new Color(_resources.ResolveColor(Raw(index), _theme) ?? defValue);

        public ColorStateList GetColorStateList(int index)
        {
            var raw = Raw(index);
            var id = _resources.ResolveResourceId(raw, _theme);
            if (id != 0 && _resources.GetResourceKind(id) == "color")
                return _resources.GetColorStateList(id, _theme);
            var color = _resources.ResolveColor(raw, _theme);
            return color == null ? null : ColorStateList.ValueOf(new Color(color.Value));
        }

        public float GetDimension(int index, float defValue) => _resources.ResolveDimension(Raw(index), _theme) ?? defValue;

        public int GetDimensionPixelSize(int index, int defValue)
        {
            var value = _resources.ResolveDimension(Raw(index), _theme);
            return value == null ? defValue : Resources.PixelSize(value.Value);
        }

        public int GetDimensionPixelOffset(int index, int defValue)
        {
            var value = _resources.ResolveDimension(Raw(index), _theme);
            return value == null ? defValue : (int)value.Value;
        }

        public int GetResourceId(int index, int defValue)
        {
            var id = _resources.ResolveResourceId(Raw(index), _theme);
            return id != 0 ? id : defValue;
        }

        public Drawable GetDrawable(int index)
        {
            var raw = Raw(index);
            var id = _resources.ResolveResourceId(raw, _theme);
            if (id != 0)
                return _resources.GetDrawable(id, _theme);
            var color = _resources.ResolveColor(raw, _theme);
            return color == null ? null : new ColorDrawable(new Color(color.Value));
        }

        /// <summary>
        /// Does nothing in this stub, so the array stays usable after Recycle. In Android, Recycle
        /// returns the array to a pool, and later calls on it throw.
        /// </summary>
        public void Recycle() { }
    }
}
