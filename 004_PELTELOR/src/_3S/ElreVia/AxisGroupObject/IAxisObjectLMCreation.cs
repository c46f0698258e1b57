namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// Creates the language model (generated code) of an axis group and its implicit calls.
    /// </summary>
    public interface IAxisObjectLMCreation
    {
        string CreateAxisGroupLM(IAxisGroupObject2 obj);

        string CreateImplicitCalls(IAxisGroupObject2 obj);
    }
}
