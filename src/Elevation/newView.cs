/*
 * Holds a view's name, its group and a scope box bounding its work area.
 */
using System;
using Autodesk.Revit.DB;

namespace Elevation
{
    class newView
    {
        //размер рабочей области разверток
        public BoundingBoxXYZ scopeBox;
        public String Name;
        public String group;
    }
}
