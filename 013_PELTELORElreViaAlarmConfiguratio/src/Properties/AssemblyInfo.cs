using _3S.ElreVia.Core.Components;

[assembly: PlugInGuid("{2F3605C8-B24E-44F1-8D5E-8402C92EEDFE}")]
