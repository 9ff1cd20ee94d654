// Stand-in for Android.Resource (Mono.Android): the framework's own resource ids (android.R) the app names. The resource
// lookup (Android.Content.Res.Resources) knows them as package "android" (e.g. "@android:id/text1" in layout XML).
namespace Android
{
    public sealed class Resource
    {
        private Resource() { }

        public static class Animation
        {
            public const int FadeIn = 0x010a0000;
            public const int FadeOut = 0x010a0001;
        }

        public static class Attribute
        {
            public const int StateChecked = 0x010100a0;
            public const int StatePressed = 0x010100a7;
        }

        public static class Id
        {
            public const int Content = 0x01020002;
            public const int Text1 = 0x01020014;
            public const int Text2 = 0x01020015;
        }
    }
}
