// Заглушка Revit (RevitHost.exe МОДЕЛЬ.xml): не Autodesk Revit, а его простая замена для запуска надстройки.
// Открывает файл модели (длины в мм), загружает надстройку по манифесту Elevation.addin, нажимает кнопку
// "Развертка стен" и печатает созданные сечения и листы.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Elevation;

namespace RevitHost
{
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            UIDocument uidoc = Load(args[0]);
            Document doc = uidoc.Document;
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Only the first AddIn element of the manifest is read, and its Type attribute is not
            // checked. Revit loads every AddIn entry in a manifest according to its type.
            XElement addin = XElement.Load(Path.Combine(dir, "Elevation.addin")).Element("AddIn");
            IExternalApplication app = (IExternalApplication)Assembly.LoadFrom(Path.Combine(dir, (string)addin.Element("Assembly"))).CreateInstance((string)addin.Element("FullClassName"));
            UIControlledApplication uiapp = new UIControlledApplication();
            try
            {
                app.OnStartup(uiapp);
            }
            catch (Exception e)
            {
                Console.WriteLine("Лента не создана (значок - WPF, которого нет в Mono): " + e.Message);
            }
            foreach (RibbonPanel panel in uiapp.Panels)
                foreach (PushButtonData button in panel.Items)
                    Console.WriteLine("Панель \"" + panel.Name + "\": кнопка \"" + button.Text + "\" -> " + button.ClassName);

            int before = doc.Elements.Count;
            Console.WriteLine("Результат: " + Press(uidoc));
            foreach (ViewSection view in doc.Elements.Skip(before).OfType<ViewSection>())
            {
                BoundingBoxXYZ box = view.CropBox;
                Console.WriteLine("Сечение \"" + view.Name + "\", шаблон \"" + (doc.GetElement(view.ViewTemplateId)?.Name ?? "Нет") + "\": начало " + Text(box.Transform.Origin)
                    + ", направление " + Text(box.Transform.BasisX, 1) + ", мин " + Text(box.Min) + ", макс " + Text(box.Max));
            }
            foreach (ViewSheet sheet in doc.Elements.OfType<ViewSheet>())
                Console.WriteLine("Лист " + sheet.SheetNumber + ": " + string.Join(", ", doc.Elements.OfType<Viewport>().Where(v => v.SheetId.Equals(sheet.Id))
                    .Select(v => doc.GetElement(v.ViewId).Name + " (центр " + Text(v.GetBoxCenter()) + ")")));
            Console.WriteLine("Завершение: " + app.OnShutdown(uiapp));
        }

        //нажатие кнопки "Развертка стен" в открытом документе
        public static Result Press(UIDocument uidoc)
        {
            string message = "";
            // The command is constructed directly instead of from the button's assembly and class
            // name, and message is never shown. Revit instantiates the class named in the button
            // data and displays message when the command returns Failed.
            return new ViewCreate().Execute(new ExternalCommandData { Application = new UIApplication { ActiveUIDocument = uidoc } }, ref message, new ElementSet());
        }

        //точка в мм или направление (scale = 1)
        static string Text(XYZ p, double scale = 304.8) => string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#})", p.X * scale, p.Y * scale, p.Z * scale);

        static XYZ Point(string text, double z = double.NaN)
        {
            double[] c = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture) / 304.8).ToArray();
            return new XYZ(c[0], c[1], double.IsNaN(z) ? c[2] : z);
        }

        //открывает файл модели; выбранные пространства - выделение
        public static UIDocument Load(string path)
        {
            List<ElementId> selected = new List<ElementId>();
            UIDocument uidoc = new UIDocument(Open(XElement.Load(path), selected));
            uidoc.Selection.SetElementIds(selected);
            return uidoc;
        }

        static Document Open(XElement model, List<ElementId> selected)
        {
            Document doc = new Document((string)model.Attribute("title"));
            foreach (XElement e in model.Elements())
            {
                string name = (string)e.Attribute("name");
                switch (e.Name.LocalName)
                {
                    case "level":
                        new Level(doc) { Name = name, Elevation = (double)e.Attribute("elevation") / 304.8 };
                        break;
                    case "space":
                        Level level = doc.Elements.OfType<Level>().First(l => l.Name == (string)e.Attribute("level"));
                        Space space = new Space(doc, level, name, (string)e.Attribute("number"), (double)e.Attribute("height") / 304.8,
                            ((string)e.Attribute("points")).Split(',').Select(p => Point(p, level.Elevation)).ToList());
                        if ((bool?)e.Attribute("selected") == true)
                            selected.Add(space.Id);
                        break;
                    case "template":
                    case "section":
                        new ViewSection(doc) { Name = name, IsTemplate = e.Name == "template" };
                        break;
                    case "link":
                        new RevitLinkInstance(doc, (bool?)e.Attribute("loaded") == false ? null : Open(e, selected));
                        break;
                    case "floor":
                        new Floor(doc, Point((string)e.Attribute("min")), Point((string)e.Attribute("max")), (bool)e.Attribute("structural"));
                        break;
                }
            }
            doc.ActiveView = new View(doc, ViewType.FloorPlan) { GenLevel = doc.Elements.OfType<Level>().FirstOrDefault(l => l.Name == (string)model.Attribute("activeLevel")) };
            return doc;
        }
    }
}
