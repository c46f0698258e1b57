using System.Collections;
using System.Collections.Generic;
using _3S.ElreVia.CAMObject;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    /// <summary>
    /// A snapshot of a GM cam's content, for undo and for restoring a failed edit; the properties
    /// travel with it.
    /// </summary>
    public class GMCAMDataContent : IGMCAMDataContent
    {
        public string Name { get; set; }
        public ICAMArea Dimension { get; set; }
        public bool Periodic { get; set; }
        public double Period { get; set; }
        public ArrayList Points { get; set; }
        public ArrayList Segments { get; set; }
        public uint ContinuityRequirements { get; set; }
        public ArrayList TappetTracks { get; set; }
        public Dictionary<string, List<double>> Profiledatas { get; set; }
        public CAMProperty Properties { get; set; }
    }
}
