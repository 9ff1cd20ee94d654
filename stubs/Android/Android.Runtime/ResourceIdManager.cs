// Stand-in for Android.Runtime.ResourceIdManager (Mono.Android): the designer classes call it; ids need no updating here.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
