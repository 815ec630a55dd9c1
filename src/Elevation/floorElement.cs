/*
 * Pairs a Revit element with a solid; both start null.
 */
using Autodesk.Revit.DB;

namespace Elevation
{
    class floorElement
    {
        public Element elem;
        public Solid solid;
    }
}
