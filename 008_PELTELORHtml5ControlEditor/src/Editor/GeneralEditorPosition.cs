namespace PELTELOR.Html5ControlEditor.Editor
{
    /// <summary>
    /// Keys of the general page; each one maps to exactly one control.
    /// </summary>
    public enum GeneralEditorPosition
    {
        Name,
        Company,
        Description,
        Version,
        Image,
        Category,
        AdditionalFiles,
        MoveFileUp,
        MoveFileDown
    }
}
