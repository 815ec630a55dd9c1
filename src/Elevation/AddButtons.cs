/*
 * Registers a Revit external application that, at startup, adds one ribbon panel holding a single
 * large push button. Clicking the button runs the command class Elevation.ViewCreate from this
 * same assembly. Shutdown does nothing.
 */
using Autodesk.Revit.UI;
using System.Windows.Interop;
using System;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.Windows;
namespace Elevation
{
    public class AddButtons : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            RibbonPanel rp = application.CreateRibbonPanel("Развертка");
            //получение расположения сборки
            string assemblyPath = Assembly.GetExecutingAssembly().Location;
            Bitmap bm = Properties.Resources.wallblue;
            // Revit ribbon images must be WPF image sources, so the embedded GDI bitmap is
            // converted through its handle at its own pixel size.
            BitmapSource btmpSrs = Imaging.CreateBitmapSourceFromHBitmap(
                bm.GetHbitmap(),
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromWidthAndHeight(bm.Width, bm.Height));
            // Revit finds the command by assembly path and full type name, so renaming ViewCreate
            // or its namespace breaks the button.
            PushButtonData buttonData1 = new PushButtonData("ViewCreate", "Развертка стен", assemblyPath, "Elevation.ViewCreate");
            buttonData1.ToolTip = "Сформировать развертку стен по пространствам";
            buttonData1.LongDescription = "";
            buttonData1.LargeImage = btmpSrs;
            
            rp.AddItem(buttonData1);
            return Result.Succeeded;
        }
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
