namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// Language model creation that also switches on the implicit code of axis groups.
    /// </summary>
    public interface IAxisObjectLMCreation2 : IAxisObjectLMCreation
    {
        void EnableAxisGroupImplicitCodeCreation();
    }
}
