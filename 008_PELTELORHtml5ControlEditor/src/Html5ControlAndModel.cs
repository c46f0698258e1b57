using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Host;
using _3S.ElreVia.VisualElemRepository.Html5Controls;
using _3S.ElreVia.VisualToolsUtilities;
using PELTELOR.Html5ControlEditor.Editor;

namespace _3S.ElreVia.Html5ControlEditor
{
    /// <summary>
    /// An HTML5 control definition open in the editor: its file, its model and the general page's
    /// controller, which records each edit in the undo history. Each change the model reports is
    /// written to the file.
    /// </summary>
    public class Html5ControlAndModel : IControlAndModel
    {
        internal const string FileExtension = ".html5control.xml";

        private readonly Html5ControlGeneralController _generalController;

        private Html5ControlAndModel(string stPath, Html5ControlDataModel model)
        {
            Path = stPath;
            Model = model;
            _generalController = new Html5ControlGeneralController(UndoManager, new Html5ControlDataModelChecker());
            _generalController.SetModel(model);
            model.Changed += (sender, e) => Save();
        }

        public string Path { get; }

        public Html5ControlDataModel Model { get; }

        public IUndoManager UndoManager { get; } = new HostUndoManager();

        public Control Control => _generalController.Control;

        /// <summary>
        /// Writes a new definition at the path, named after the file (Pump.html5control.xml holds
        /// the control Pump), and opens it.
        /// </summary>
        public static Html5ControlAndModel CreateNew(string stPath)
        {
            string stFileName = System.IO.Path.GetFileName(stPath);
            string stName = stFileName.EndsWith(FileExtension, System.StringComparison.OrdinalIgnoreCase) ? stFileName.Substring(0, stFileName.Length - FileExtension.Length) : System.IO.Path.GetFileNameWithoutExtension(stFileName);
            var model = new Html5ControlDataModel { Name = stName };
            var controlAndModel = new Html5ControlAndModel(stPath, model);
            controlAndModel.Save();
            return controlAndModel;
        }

        /// <summary>
        /// Writes the model to the file and marks it unmodified.
        /// </summary>
        public void Save()
        {
            new XDocument(new XElement("Html5Control",
                new XElement("Name", Model.Name),
                new XElement("Company", Model.Company),
                new XElement("Description", Model.Description),
                new XElement("Version", Model.VersionString),
                new XElement("Image", Model.Image),
                new XElement("Category", Model.Category.SelectedItem),
                new XElement("AdditionalFiles", Model.AdditionalFiles.Select(f => new XElement("File", f))))).Save(Path);
            Model.SetModified(false);
        }
    }
}
