// Checks the data of an HTML5 control definition.

namespace _3S.ElreVia.VisualElemRepository.Html5Controls
{
    /// <summary>
    /// Each method checks one field of the model and returns null when it is valid.
    /// </summary>
    public interface IHtml5ControlDataModelChecker
    {
        string NameError(IHtml5ControlDataModel model);

        string CompanyError(IHtml5ControlDataModel model);

        string VersionError(IHtml5ControlDataModel model);

        string ImageError(IHtml5ControlDataModel model);

        string CategoryError(IHtml5ControlDataModel model);

        string AdditionalFilesError(IHtml5ControlDataModel model);
    }
}
