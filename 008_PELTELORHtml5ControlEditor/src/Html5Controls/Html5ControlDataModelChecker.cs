// Checks the data of an HTML5 control definition: an identifier as name, a company, a four-part version, an image file, a category and script or style files listed once.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace _3S.ElreVia.VisualElemRepository.Html5Controls
{
    /// <summary>
    /// Each check returns null when the field is valid, else a message for the user.
    /// </summary>
    public class Html5ControlDataModelChecker : IHtml5ControlDataModelChecker
    {
        private static readonly string[] ImageExtensions = { ".png", ".bmp", ".jpg", ".jpeg", ".gif", ".svg", ".ico" };

        private static readonly string[] FileExtensions = { ".js", ".css", ".html", ".htm", ".json", ".png", ".svg" };

        public string NameError(IHtml5ControlDataModel model)
        {
            if (string.IsNullOrWhiteSpace(model.Name))
                return "The name must not be empty.";
            // For example _a1 and Pump2 pass; 2Pump and my-name fail.
            return Regex.IsMatch(model.Name, "^[A-Za-z_][A-Za-z0-9_]*$") ? null : "The name must be an identifier (letters, digits and underscores, not starting with a digit).";
        }

        public string CompanyError(IHtml5ControlDataModel model)
        {
            return string.IsNullOrWhiteSpace(model.Company) ? "The company must not be empty." : null;
        }

        public string VersionError(IHtml5ControlDataModel model)
        {
            return Version.TryParse(model.VersionString, out Version version) && version.Revision >= 0 ? null : "The version must have four numbers, as in 1.0.0.0.";
        }

        public string ImageError(IHtml5ControlDataModel model)
        {
            // The image is optional; only a set path is checked.
            if (string.IsNullOrEmpty(model.Image))
                return null;
            return ImageExtensions.Contains(Path.GetExtension(model.Image), StringComparer.OrdinalIgnoreCase) ? null : "The image must be an image file (" + string.Join(", ", ImageExtensions) + ").";
        }

        public string CategoryError(IHtml5ControlDataModel model)
        {
            return string.IsNullOrWhiteSpace(model.Category.SelectedItem) ? "The category must not be empty." : null;
        }

        public string AdditionalFilesError(IHtml5ControlDataModel model)
        {
            // Extensions compare without case, so .JS passes; a name without an extension fails.
            string stWrong = model.AdditionalFiles.FirstOrDefault(f => !FileExtensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase));
            if (stWrong != null)
                return stWrong + " is not a file the control can load (" + string.Join(", ", FileExtensions) + ").";
            // Duplicates also ignore case: a.js and A.JS count as the same file.
            return model.AdditionalFiles.GroupBy(f => f, StringComparer.OrdinalIgnoreCase).Any(g => g.Count() > 1) ? "A file is listed twice." : null;
        }
    }
}
