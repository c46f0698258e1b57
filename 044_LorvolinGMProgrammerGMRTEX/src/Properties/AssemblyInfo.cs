using _3S.ElreVia.Core.Components;

[assembly: PlugInGuid("{710FFBBE-9E8A-465B-8231-D2523E9AD192}")]
