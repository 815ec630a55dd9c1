/*
 * Each test loads sample.xml into a fresh UIDocument, runs the command through
 * RevitHost.Program.Press and answers the SettingsForm the way a user would. It then inspects the
 * sections, sheets and viewports left in the document. Run hooks Application.Idle so the answer is
 * given once the form is open; Created treats only sections that have a CropBox as output of the
 * command.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace Elevation.Tests
{
    public class ElevationTests
    {
        static readonly string dir = AppDomain.CurrentDomain.BaseDirectory;

        //запускает команду на sample.xml и отвечает в окне настроек, как пользователь
        static Result Run(UIDocument uidoc, Action<SettingsForm> answer)
        {
            // Declared as null first so the lambda can refer to itself and unsubscribe.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Idle can fire before the form exists; the handler does nothing until it finds
                // one.
                SettingsForm form = Application.OpenForms.OfType<SettingsForm>().FirstOrDefault();
                if (form == null) return;
                // Unsubscribing before answering means the answer is applied only once, even
                // though Idle keeps firing.
                Application.Idle -= idle;
                answer(form);
            };
            // Registered before Press, so the handler is in place when the form appears during
            // that call.
            Application.Idle += idle;
            return RevitHost.Program.Press(uidoc);
        }

        static UIDocument Sample() => RevitHost.Program.Load(Path.Combine(dir, "sample.xml"));

        //сечения, созданные командой
        static ViewSection[] Created(Document doc) => doc.Elements.OfType<ViewSection>().Where(v => v.CropBox != null).ToArray();

        /// <summary>
        /// Converts feet to millimetres (304.8 mm per foot), rounded to 3 decimals, so 6.5617 ft
        /// becomes 2000 mm give or take rounding.
        /// </summary>
        static double[] Mm(XYZ p) => new[] { p.X, p.Y, p.Z }.Select(c => Math.Round(c * 304.8, 3)).ToArray();

        [Fact]
        public void ManifestLoadsApplicationWithIcon()
        {
            XElement addin = XElement.Load(Path.Combine(dir, "Elevation.addin")).Element("AddIn");
            Assert.Equal("Application", (string)addin.Attribute("Type"));
            // Loads the assembly named in the manifest and looks up the class given by
            // FullClassName.
            Type type = Assembly.LoadFrom(Path.Combine(dir, (string)addin.Element("Assembly"))).GetType((string)addin.Element("FullClassName"));
            Assert.True(typeof(IExternalApplication).IsAssignableFrom(type));
            Assert.NotNull(Properties.Resources.wallblue);
        }

        [Fact]
        public void LevelSectionsFitBetweenFloors()
        {
            UIDocument uidoc = Sample();
            Document doc = uidoc.Document;
            Assert.Equal(Result.Succeeded, Run(uidoc, f => { f.rb2.Checked = true; f.templatesList.SelectedIndex = 1; f.AcceptButton.PerformClick(); }));
            ViewSection[] created = Created(doc);
            Assert.Equal(new[] { "Офис 101 2-3", "Офис 101 3-4", "Офис 101 4-1",
                "Коридор 102 1-2", "Коридор 102 2-3", "Коридор 102 3-4", "Коридор 102 4-5", "Коридор 102 5-6", "Коридор 102 6-1" }, created.Select(v => v.Name));
            Assert.All(created, v => Assert.Equal("Развертки", doc.GetElement(v.ViewTemplateId).Name));
            BoundingBoxXYZ box = created[0].CropBox;
            // The crop box is local to its transform, so Min and Max are offsets from the origin:
            // an x range of -2000 to 2000 means a 4000 mm wide section.
            Assert.Equal(new double[] { 6000, 2000, 0 }, Mm(box.Transform.Origin));
            Assert.Equal(new double[] { -2000, -100, -300 }, Mm(box.Min));
            Assert.Equal(new double[] { 2000, 3100, 150 }, Mm(box.Max));

            // A second run with default answers must not add sections, so the count stays at 9.
            Assert.Equal(Result.Succeeded, Run(uidoc, f => f.AcceptButton.PerformClick()));
            Assert.Equal(created.Length, Created(doc).Length);
        }

        [Fact]
        public void ScopeSelectedOrAll()
        {
            UIDocument selected = Sample();
            // With a selection present, the first option is checked by default.
            Run(selected, f => { Assert.True(f.rb1.Checked); f.AcceptButton.PerformClick(); });
            Assert.Equal(new[] { "Офис 101 2-3", "Офис 101 3-4", "Офис 101 4-1" }, Created(selected.Document).Select(v => v.Name));

            UIDocument all = Sample();
            Run(all, f => { f.rb3.Checked = true; f.AcceptButton.PerformClick(); });
            Assert.Equal(13, Created(all.Document).Length);

            UIDocument none = Sample();
            none.Selection.SetElementIds(new ElementId[0]);
            none.Document.ActiveView.GenLevel = null;
            // With an empty selection and no GenLevel, the first option is disabled, and accepting
            // gives the same 9 sections as the level scope.
            Run(none, f => { Assert.False(f.rb1.Enabled); f.AcceptButton.PerformClick(); });
            Assert.Equal(9, Created(none.Document).Length);
        }

        [Fact]
        public void SheetPerSpaceFromStartNumber()
        {
            UIDocument uidoc = Sample();
            Document doc = uidoc.Document;
            Run(uidoc, f => { f.rb2.Checked = true; f.placeOnSheets.Checked = true; f.startSheetNumber.Text = "5"; f.AcceptButton.PerformClick(); });
            Viewport[] ports = doc.Elements.OfType<Viewport>().ToArray();
            Assert.Equal(new[] { "5", "6" }, doc.Elements.OfType<ViewSheet>().Select(s => s.SheetNumber));
            // Each sheet must hold exactly the viewports of one space's sections. At 1:100, widths
            // of 4000, 6000 and 4000 mm become 40, 60 and 40 mm, so the centres fall at 20,
            // 40+30=70 and 100+20=120.
            foreach (ViewSheet sheet in doc.Elements.OfType<ViewSheet>())
                Assert.Equal(Created(doc).Where(v => v.Name.StartsWith(sheet.SheetNumber == "5" ? "Офис" : "Коридор")).Select(v => v.Id),
                    ports.Where(p => p.SheetId.Equals(sheet.Id)).Select(p => p.ViewId));
            //сечения офиса шириной 4000, 6000 и 4000 мм в масштабе 1:100 стоят вплотную
            Assert.Equal(new double[] { 20, 70, 120 }, ports.Take(3).Select(p => Mm(p.GetBoxCenter())[0]));
        }

        [Fact]
        public void CancelCreatesNothing()
        {
            UIDocument uidoc = Sample();
            // Cancel must return Cancelled and leave the document without sections.
            Assert.Equal(Result.Cancelled, Run(uidoc, f => f.CancelButton.PerformClick()));
            Assert.Empty(Created(uidoc.Document));
        }
    }
}
