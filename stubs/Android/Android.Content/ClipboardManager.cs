// Stand-in for Android.Content.ClipboardManager and ClipData (Mono.Android): the device's clipboard, one for the whole device
// (the host can put text on it with StandInDevice.ClipboardText).
namespace Android.Content
{
    public class ClipboardManager : Java.Lang.Object
    {
        internal static readonly ClipboardManager Device = new ClipboardManager();

        private ClipboardManager() { }

        public ClipData PrimaryClip { get; set; }

        public bool HasPrimaryClip => PrimaryClip != null;

        public void ClearPrimaryClip() => PrimaryClip = null;
    }

    public class ClipData : Java.Lang.Object
    {
        private readonly Item[] _items;

        /// <summary>
        /// The mimeTypes argument is ignored in this stub, unlike Android, which keeps the types in
        /// the clip's ClipDescription.
        /// </summary>
        public ClipData(string label, string[] mimeTypes, Item item)
        {
            Label = label;
            _items = new[] { item };
        }

        public string Label { get; }

        public int ItemCount => _items.Length;

        public Item GetItemAt(int index) => _items[index];

        public static ClipData NewPlainText(string label, string text) => new ClipData(label, new[] { "text/plain" }, new Item(text));

        public class Item : Java.Lang.Object
        {
            public Item(string text)
            {
                Text = text;
            }

            public string Text { get; }
        }
    }
}
