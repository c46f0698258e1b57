using System.IO;
using Xunit;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// The README's example of the package and setup repository library runs every job of it.
    /// </summary>
    public class DeploymentExampleTests
    {
        [Fact]
        public void ExampleAddsSearchesReadsAndCountsADownload()
        {
            var output = new StringWriter();
            DeploymentTesting.Run(() => DeploymentExample.Program.RunAsync(DeploymentTesting.NewFolder(), output));
            var text = output.ToString();
            Assert.Contains("Proxy 'main' updated from 'local': 1 setup(s) added", text);
            Assert.Contains("licence (en): Use at your own risk.", text);
            Assert.Contains("Package Example Library 1.2.0 (ExampleLibrary), tags: library, example, plug-ins: DeploymentExample", text);
            Assert.Contains("read-me (de): Eine Bibliothek für das Beispiel.", text);
            Assert.Matches(@"Statistics \S+: setup\|main\|Example Tool 2024 \(64 bit\)\|1\.0\.7\|", text);
        }
    }
}
