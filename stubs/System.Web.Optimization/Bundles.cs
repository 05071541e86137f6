// Stand-in for System.Web.Optimization, which NuGet does not serve here: it keeps the bundles it is given.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public Bundle(string virtualPath) { Path = virtualPath; }
        public string Path { get; private set; }
        public readonly List<string> Files = new List<string>();

        public Bundle Include(params string[] virtualPaths)
        {
            Files.AddRange(virtualPaths);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : List<Bundle> { }

    public static class BundleTable
    {
        public static readonly BundleCollection Bundles = new BundleCollection();
    }
}
