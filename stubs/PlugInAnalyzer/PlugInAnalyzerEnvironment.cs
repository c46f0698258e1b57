// Stand-in for the plug-in analyzer library's environment: the file system it reads plug-ins from.
using System.IO.Abstractions;

namespace ELREVIA.APPlugInAnalyzer
{
    public class PlugInAnalyzerEnvironment
    {
        public PlugInAnalyzerEnvironment(IFileSystem fileSystem)
        {
            FileSystem = fileSystem;
        }

        public IFileSystem FileSystem { get; }
    }
}
