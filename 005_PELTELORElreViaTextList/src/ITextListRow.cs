namespace _3S.ElreVia.TextList
{
    public interface ITextListRow
    {
        /// <summary>
        /// SwitchIdAndDefaultValues swaps ID and Default, so each setter must accept the other's
        /// values.
        /// </summary>
        string ID { get; set; }

        string Default { get; set; }
    }
}
