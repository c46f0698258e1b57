using _3S.ElreVia.Core.Components;

[assembly: PlugInGuid("{68B0D4BA-CDF2-40E8-BEF8-EE73993B196D}")]
