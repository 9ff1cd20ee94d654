// Stand-in for Java.Util.Jar (Mono.Android): the app imports the namespace without using it; JarFile is its one type here.
namespace Java.Util.Jar
{
    public class JarFile : Java.Lang.Object
    {
        public JarFile(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
