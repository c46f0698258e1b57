namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// An axis group that names the function block instance generated for it.
    /// </summary>
    public interface IAxisGroupObject3 : IAxisGroupObject2
    {
        string FBInstanceName { get; }
    }
}
