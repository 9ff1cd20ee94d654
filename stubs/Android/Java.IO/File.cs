// Stand-in for Java.IO.File (Mono.Android): a path on the device, here a path on this host.
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = pathname ?? throw new System.ArgumentNullException(nameof(pathname));
        }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent?.Path ?? string.Empty, child)) { }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public string Name => System.IO.Path.GetFileName(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public bool IsDirectory => Directory.Exists(Path);

        public bool Mkdirs()
        {
            if (Directory.Exists(Path))
                return false;
            // A failure throws here, where Java's mkdirs returns false.
            Directory.CreateDirectory(Path);
            return true;
        }

        public override string ToString() => Path;
    }
}
