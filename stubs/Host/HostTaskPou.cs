// Stand-in for the host IDE platform: a program call of a task, by the program's name.
using _3S.ElreVia.TaskConfig;

namespace _3S.ElreVia.Host
{
    public class HostTaskPou : IPouObject
    {
        public HostTaskPou(string stName)
        {
            Name = stName;
        }

        public string Name { get; }

        public string Comment { get; set; } = string.Empty;
    }
}
