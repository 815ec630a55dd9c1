// Заглушка Revit API (RevitAPIUI.dll): не Autodesk Revit, а его простая замена для сборки и запуска надстройки без Revit.
// Только то, что вызывает надстройка, и то, что нужно RevitHost.
using System.Collections.Generic;
using System.Windows.Media;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded, Cancelled, Failed }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public class UIApplication
    {
        public UIDocument ActiveUIDocument { get; set; }
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
    }

    public class UIControlledApplication
    {
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            RibbonPanel panel = new RibbonPanel { Name = panelName };
            Panels.Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        public string Name { get; set; }
        public List<PushButtonData> Items { get; } = new List<PushButtonData>();
        public void AddItem(PushButtonData itemData) { Items.Add(itemData); }
    }

    public class PushButtonData
    {
        /// <summary>
        /// The name and assemblyName arguments are dropped in this stub. Revit keeps them as the
        /// button's Name and AssemblyName and uses them to find the command class.
        /// </summary>
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Text = text;
            ClassName = className;
        }
        public string Text { get; }
        public string ClassName { get; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public ImageSource LargeImage { get; set; }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        ICollection<ElementId> ids = new List<ElementId>();
        public ICollection<ElementId> GetElementIds() => ids;
        public void SetElementIds(ICollection<ElementId> elementIds) { ids = elementIds; }
    }
}
