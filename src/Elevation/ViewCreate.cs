/*
 * Generates section views of MEP spaces in the active Revit document, one view per wall segment.
 * Execute fills SettingsForm with the levels, the section view templates and default values, shows
 * it, and then picks spaces from the selection, from one level, or from the whole model. It
 * collects structural floors from linked models whose titles match fixed substrings. Each space's
 * boundary is reduced to corner points, and a section box is built per segment, with its bottom
 * and top trimmed to the nearest floor solids found by GetElementSolid. All views are created in
 * one transaction and can optionally be placed on new sheets, one sheet per space name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Elevation
{
    [Transaction(TransactionMode.Manual)]
    public class ViewCreate : IExternalCommand
    {
        /// <summary>
        /// Tries the element's top-level geometry first and takes the first solid with nonzero
        /// volume. If there is none, it looks inside the first GeometryInstance's instance
        /// geometry. It returns null when both searches fail, because each failed First throws and
        /// the exception is swallowed.
        /// </summary>
        public static Solid GetElementSolid(Element intElem)
        {
            GeometryElement geomElem = intElem.get_Geometry(new Options()
            {
                DetailLevel = ViewDetailLevel.Undefined
            });
            Solid resSolid = null;
            try
            {
                // First throws InvalidOperationException when nothing matches, and that is what
                // moves control to the fallback search over instance geometry.
                resSolid = (geomElem.First((es => (es is Solid)&&Math.Abs((es as Solid).Volume)>0)) as Solid);
            }
            catch
            {
                try
                {
                    // GetInstanceGeometry gives the instance's geometry with the instance
                    // transform applied, so the solid comes back in the instance document's
                    // coordinates and not in its family's local ones.
                    resSolid = ((geomElem.First((gi => (gi is  GeometryInstance))) as GeometryInstance).GetInstanceGeometry().First(es => (es is Solid)&&Math.Abs((es as Solid).Volume)>0)) as Solid;
                }
                catch 
                {

                }           
            }

            return resSolid;
        }
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The form's controls are filled before ShowDialog and read again after it returns, so
            // the form instance must live through the whole command.
            SettingsForm SF = new SettingsForm();
          
            Document doc = commandData.Application.ActiveUIDocument.Document;
            UIDocument UIdoc = commandData.Application.ActiveUIDocument;
            //собираем общую для всех сеений информацию об используемом семействе
            FilteredElementCollector col5 = new FilteredElementCollector(doc);
            col5.OfClass(typeof(ViewFamilyType));
            ViewFamilyType viewFamilyType1 = null;
            // The loop keeps the last section-family type it meets. If the document has none,
            // viewFamilyType1 stays null, and CreateSection later depends on it.
            foreach (ViewFamilyType vft1 in col5)
            {
                if (vft1.ViewFamily == ViewFamily.Section)
                {
                    viewFamilyType1 = vft1;

                }
            }


            // The selection is read before the dialog opens, because its count decides below which
            // radio buttons are available.
            ICollection<ElementId> selectedIds = UIdoc.Selection.GetElementIds();
            FilteredElementCollector lvlCollect = new FilteredElementCollector(doc).OfClass(typeof(Level));
            foreach (Level lvl in lvlCollect)
            {
                SF.combolvl.Items.Add(lvl.Name);
                // The first level added is selected because SelectedItem is still null at that
                // point, and the level whose name matches the active view's GenLevel overrides it.
                // Example: levels L1 and L2 with the active plan on L2 give L1 first, then L2.
                if (SF.combolvl.SelectedItem==null||doc.ActiveView.GenLevel!=null&&lvl.Name==doc.ActiveView.GenLevel.Name)                
                {
                    SF.combolvl.SelectedItem = SF.combolvl.Items[SF.combolvl.Items.Count-1];

                }
            }
            // rb1 means "selected spaces" and is disabled when nothing is selected, so the user
            // must then choose a level or the whole model.
            if (selectedIds.Count!=0)
            {
                SF.rb1.Checked = true;
            }
            else
            {
                SF.rb2.Checked = true;
                SF.rb1.Enabled = false;
            }
            // The offset is in millimetres and is parsed with double.Parse when the boxes are
            // built. Text that is not numeric makes the parse throw at that point.
            SF.offSet.Text = "300";

            FilteredElementCollector MEPSpaceCollector = null;





            FilteredElementCollector viewTemplates = new FilteredElementCollector(doc);
            // This collects every view element and keeps only section-type templates.
            // listTemplates and the combo box are filled in the same order, but the combo box has
            // the extra first entry.
            IList<Element> vtmps = viewTemplates.OfCategory(BuiltInCategory.OST_Views).ToElements();
            List<View> listTemplates = new List<View>();
            // The first entry stands for no template. Because listTemplates has no matching item,
            // the selected template is later found by name and not by index.
            SF.templatesList.Items.Add("Нет");
            foreach (Element vtmp in vtmps)
            {
                View viewTmp = vtmp as View;
                if (viewTmp != null && viewTmp.ViewType == ViewType.Section)
                {
                    if (viewTmp.IsTemplate)
                    {
                        listTemplates.Add(viewTmp);
                        SF.templatesList.Items.Add(viewTmp.Name);
                    }
                }


            }
            // This is always true, because the placeholder entry was added above, so the
            // placeholder becomes the default.
            if (SF.templatesList.Items.Count > 0)
            {
                SF.templatesList.SelectedIndex = 0;
            }
          
            SF.startSheetNumber.Text = "1";

         

            SF.ShowDialog();
            // okstart is the form's confirmation flag. A cancel returns before anything in the
            // document is changed.
            if (SF.okstart == false)
            {
                return Result.Cancelled;
            }
            if (SF.rb1.Checked && selectedIds.Count != 0)
            {
                // The selection filtered to MEP spaces, so other selected elements are ignored.
                MEPSpaceCollector = new FilteredElementCollector(doc, selectedIds).OfCategory(BuiltInCategory.OST_MEPSpaces);
            }
            if (SF.rb2.Checked)
            {
                ElementCategoryFilter categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_MEPSpaces);
                ElementLevelFilter levelFilter = null;
                // The level is matched by name. If several levels share a name, the last one wins.
                // If none matches, levelFilter stays null when it is passed to LogicalAndFilter.
                foreach (Level lvl in lvlCollect)
                {
                    if (lvl.Name==SF.combolvl.SelectedItem.ToString())
                    {
                        levelFilter = new ElementLevelFilter(lvl.Id);
                    }
                }


                LogicalAndFilter lf = new LogicalAndFilter(categoryFilter, levelFilter);
                MEPSpaceCollector = new FilteredElementCollector(doc).WherePasses(lf);
            }
            if (SF.rb3.Checked)
            {
                // Every space in the document, on all levels.
                MEPSpaceCollector = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_MEPSpaces);
            }


            List<Document> site_ARs = new List<Document>();

    
            FilteredElementCollector addCol2 = new FilteredElementCollector(doc);
            addCol2.OfClass(typeof(RevitLinkInstance));
            // Links are kept when their document title contains any of the listed substrings. A
            // title that matches more than one check is added once per match, so its floors are
            // collected that many times.
            foreach (RevitLinkInstance rli in addCol2)
            {
                // GetLinkDocument returns null for unloaded links, and those are skipped.
                if (rli.GetLinkDocument() == null)
                {
                    continue;
                }
                if (rli.GetLinkDocument().Title.Contains("АР")|| rli.GetLinkDocument().Title.Contains("AR"))
                {
                    site_ARs.Add(rli.GetLinkDocument());
                }
                if (rli.GetLinkDocument().Title.Contains("КЖ") || rli.GetLinkDocument().Title.Contains("KR"))
                {
                    site_ARs.Add(rli.GetLinkDocument());
                }
                if (rli.GetLinkDocument().Title.Contains("КР"))
                {
                    site_ARs.Add(rli.GetLinkDocument());
                }

            }




            // If templElement stays null, new sections keep the template settings of their view
            // type.
            ElementId templElement = null;
            if (SF.templatesList.SelectedItem.ToString()!=null&&SF.templatesList.SelectedItem.ToString()!="Нет")
            {
                templElement = listTemplates.FirstOrDefault(tm=>tm.Name==SF.templatesList.SelectedItem.ToString()).Id;
            }

            //наполняем список всех будущих видов
            List<newView> newViews = new List<newView>();
            foreach (Autodesk.Revit.DB.Mechanical.Space space in MEPSpaceCollector)
            {
                // Spaces with zero area are not enclosed or not placed, and they have no boundary
                // to trace, so they are skipped.
                if (space.Area>0)
                {
                    BoundingBoxXYZ box = space.get_BoundingBox(null);
                    // The search region is the space's bounding box extended 500 mm down and 1500
                    // mm up, so slabs just below the floor and above the ceiling are caught by the
                    // intersection filter.
                    Outline outline = new Outline(new XYZ(box.Min.X, box.Min.Y, box.Min.Z - UnitUtils.ConvertToInternalUnits(500, DisplayUnitType.DUT_MILLIMETERS)), new XYZ(box.Max.X, box.Max.Y, box.Max.Z + UnitUtils.ConvertToInternalUnits(1500, DisplayUnitType.DUT_MILLIMETERS)));
                    BoundingBoxIntersectsFilter filtr = new BoundingBoxIntersectsFilter(outline);                    
                    List<floorElement> listFloors = new List<floorElement>();
                    foreach (Document ar_ in site_ARs)
                    {
                        FilteredElementCollector col1 = new FilteredElementCollector(ar_);
                    
                        List<Element> floorS = col1.OfCategory(BuiltInCategory.OST_Floors).WherePasses(filtr).ToElements().ToList();
                        foreach (Element floorElem in floorS)
                        {
                            Floor floor_ = floorElem as Floor;
                            // Only floors whose structural flag is 1 are used as vertical limits.
                            // Each one's solid is cached here so it can be reused for every
                            // segment of this space.
                            if (floor_ != null && floor_.get_Parameter(BuiltInParameter.FLOOR_PARAM_IS_STRUCTURAL).AsInteger() == 1)
                            {
                                floorElement fl_ = new floorElement();
                                fl_.elem = floorElem;
                                fl_.solid = GetElementSolid(floorElem);
                                listFloors.Add(fl_);
                            }
                        }
                    }
                    SpatialElementBoundaryOptions opt = new SpatialElementBoundaryOptions();
                    opt.SpatialElementBoundaryLocation = Autodesk.Revit.DB.SpatialElementBoundaryLocation.Finish;
                    // The Finish location puts the boundary on the inner finish faces. Only the
                    // first loop is used, so inner loops such as columns inside the space are
                    // ignored.
                    IList<BoundarySegment> segments = space.GetBoundarySegments(opt).First();                   
                    List<Curve> listCurve = new List<Curve>();                    
                    List<XYZ> listPoints = new List<XYZ>();
                    List<double> listOfSegmentsDepth = new List<double>();
                    foreach (BoundarySegment sgm in segments)
                    {                       
                        listCurve.Add(sgm.GetCurve());
                    }
                    // Each curve's start point becomes a corner point. Depth is the distance from
                    // the curve's parametric middle to its chord middle: zero for a line, and the
                    // sagitta for an arc. Example: a 90° arc with a 2 ft radius gives 2 − 2·cos45°
                    // ≈ 0.586 ft.
                    foreach (Curve crv in listCurve)
                    {                       
                        listPoints.Add(crv.GetEndPoint(0));                      
                        XYZ chordMiddle = (crv.GetEndPoint(1)-crv.GetEndPoint(0))*0.5+crv.GetEndPoint(0);
                        
                        listOfSegmentsDepth.Add((crv.Evaluate(0.5, true) - chordMiddle).GetLength());
                    }
                    

                    //===============для колинеарных точек

                    List<int> elementsForDelete = new List<int>();
                    // If the first and last curves have the same tangent at their midpoints, the
                    // point at index 0 lies inside one straight run. It is marked for removal so
                    // the two curves merge into one segment.
                    if (listCurve.First().ComputeDerivatives(0.5, true).BasisX.Normalize().IsAlmostEqualTo(listCurve.Last().ComputeDerivatives(0.5, true).BasisX.Normalize()))
                        {
                        elementsForDelete.Add(0);
                        }
                    // When curve i and curve i+1 are parallel, point i+1 and its depth are
                    // dropped. Example: points P0..P4 with curves 1 and 2 parallel give P0, P1,
                    // P3, P4, and the segment P1–P3 keeps curve 1's depth.
                    for (int i = 0; i < listCurve.Count-1; i++)
                        {
                        if (listCurve.ElementAt(i).ComputeDerivatives(0.5, true).BasisX.Normalize().IsAlmostEqualTo(listCurve.ElementAt(i + 1).ComputeDerivatives(0.5, true).BasisX.Normalize()))
                        {
                            elementsForDelete.Add(i + 1);
                        }
                    }
                    // Indices were added in ascending order, so reversing removes from the end
                    // first and the earlier indices stay valid during RemoveAt.
                    elementsForDelete.Reverse();
                    foreach(int i in elementsForDelete)
                    {
                        listPoints.RemoveAt(i);
                        listOfSegmentsDepth.RemoveAt(i);
                    }
                    //===============================

                    //проверяем есть ли виды уже с такими именами чтобы не создавать их вновь
                    FilteredElementCollector col4 = new FilteredElementCollector(doc);
                    // This collector is iterated again for every candidate name, so sections
                    // created earlier in other runs are seen by the name checks.
                    col4.OfClass(typeof(ViewSection));
                    
                    //основные расчеты размеров боксов
                    bool normnaming = true;
                    string secName;
                    // Each pair of consecutive points gives one section. The closing segment from
                    // the last point back to the first is handled after this loop.
                    for (int i = 0; i < listPoints.Count - 1; i++)
                    {
                       // The name is the room name, the room number and a 1-based point pair.
                       // Example: the third segment of "Office 101" becomes "Office 101 3-4".
                       secName = space.get_Parameter(BuiltInParameter.ROOM_NAME).AsString() + " " + space.get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString() + " " + (i + 1) + "-" + (i + 2);
                       normnaming = true;
                       foreach (ViewSection vs in col4)
                        {
                            if (secName == vs.Name)
                            {
                                normnaming = false;
                                
                            }

                        }
                        // An existing section with the same name is left alone, so running the
                        // command again only adds missing sections.
                        if (normnaming==false)
                        {
                            continue;
                        }
                        XYZ pnt1 = listPoints.ElementAt(i);
                        XYZ vector = listPoints.ElementAt(i + 1) - pnt1;

                        // This is half the chord length. Along the box's local X, which runs along
                        // the wall, the box spans the full segment centred on its midpoint.
                        double xMin = vector.GetLength() / 2;
                        XYZ middlePoint = pnt1 + 0.5 * vector;
                        double depth = listOfSegmentsDepth.ElementAt(i);
                        // The box's local Y is world Z. The default vertical range is the space's
                        // bounding box, measured relative to the segment midpoint's elevation.
                        double yMin = box.Min.Z - middlePoint.Z;
                        double yMax = box.Max.Z - middlePoint.Z;
                        // Along local Z the box runs from the typed offset on one side of the cut
                        // plane to the segment's depth plus 150 mm on the other, so an arc's bulge
                        // fits inside.
                        XYZ minPoint = new XYZ(-xMin, yMin, -UnitUtils.ConvertToInternalUnits(double.Parse(SF.offSet.Text), DisplayUnitType.DUT_MILLIMETERS));
                        XYZ maxPoint = new XYZ(xMin, yMax, depth + UnitUtils.ConvertToInternalUnits(150, DisplayUnitType.DUT_MILLIMETERS));
                        XYZ viewDirection = vector.Normalize();
                        XYZ viewUp = XYZ.BasisZ;
                        // direction × up gives the box's Z axis. Example: a segment along +X gives
                        // X × Z = −Y.
                        XYZ viewRight = viewDirection.CrossProduct(viewUp);
                        XYZ ChPnt = middlePoint;
                        // The probe point is moved 10 mm against viewRight, off the boundary line,
                        // before the vertical probes are cast.
                        ChPnt = ChPnt.Add(viewRight.Negate().Multiply(UnitUtils.ConvertToInternalUnits(10, DisplayUnitType.DUT_MILLIMETERS)));
                        // ln1 probes 500 mm downward from the probe point. ln2 starts 1500 mm
                        // above it and runs up by the space's unbounded height.
                        Line ln1 = Line.CreateBound(ChPnt, ChPnt.Add(XYZ.BasisZ.Negate().Multiply(UnitUtils.ConvertToInternalUnits(500, DisplayUnitType.DUT_MILLIMETERS))));
                        Line ln2 = Line.CreateBound(ChPnt.Add(XYZ.BasisZ.Multiply(UnitUtils.ConvertToInternalUnits(1500, DisplayUnitType.DUT_MILLIMETERS))), ChPnt.Add(XYZ.BasisZ.Multiply(UnitUtils.ConvertToInternalUnits(1500, DisplayUnitType.DUT_MILLIMETERS) + space.UnboundedHeight)));
                        
                        SolidCurveIntersectionOptions sci = new SolidCurveIntersectionOptions();
                        sci.ResultType = SolidCurveIntersectionMode.CurveSegmentsInside;
                        double closeToBotDist = double.MaxValue;
                        double closeToTopDist = double.MaxValue;

                        foreach (floorElement fl_ in listFloors)
                        {                                                 
                            // For each piece of the downward probe inside a slab, the higher end
                            // is the slab's top face. The smallest distance below the probe point
                            // is the nearest slab underfoot.
                            foreach (Curve flCurve in fl_.solid.IntersectWithCurve(ln1, sci))
                            {
                                XYZ point = new XYZ(0, 0, 0);
                                if (flCurve.GetEndPoint(0).Z > flCurve.GetEndPoint(1).Z)
                                {
                                    point = flCurve.GetEndPoint(0);
                                }
                                else
                                {
                                    point = flCurve.GetEndPoint(1);
                                }
                                double dist1 = ChPnt.Z - point.Z;
                                if (closeToBotDist > dist1)
                                {
                                    closeToBotDist = dist1;
                                }
                            }
                            sci.ResultType = SolidCurveIntersectionMode.CurveSegmentsInside;
                            // For the upward probe, the lower end of each inside piece is a slab's
                            // underside, and its distance from the probe point is compared against
                            // the current top limit.
                            foreach (Curve flCurve in fl_.solid.IntersectWithCurve(ln2, sci))
                            {
                                XYZ point = new XYZ(0, 0, 0);
                                if (flCurve.GetEndPoint(0).Z < flCurve.GetEndPoint(1).Z)
                                {
                                    point = flCurve.GetEndPoint(0);
                                }
                                else
                                {
                                    point = flCurve.GetEndPoint(1);
                                }
                                double dist2 = Math.Abs(ChPnt.Z - point.Z);
                                if (closeToTopDist > dist2 && closeToTopDist > space.UnboundedHeight / 2)
                                {
                                    closeToTopDist = dist2;
                                }
                            }
                        }
                      
                        // The box bottom moves to the slab top only when that slab lies within
                        // 1500 mm below. Example: a slab top 200 mm below gives Min.Y = −200 mm in
                        // internal units.
                        if (closeToBotDist < UnitUtils.ConvertToInternalUnits(1500, DisplayUnitType.DUT_MILLIMETERS))
                        {
                            minPoint = new XYZ(minPoint.X, -closeToBotDist, minPoint.Z);
                        }
                        // The box top is trimmed to the slab underside only when it lies within
                        // 5000 mm above the probe point. Otherwise the space's bounding-box height
                        // stays.
                        if (closeToTopDist < UnitUtils.ConvertToInternalUnits(5000, DisplayUnitType.DUT_MILLIMETERS))
                        {
                            maxPoint = new XYZ(maxPoint.X, closeToTopDist, maxPoint.Z);
                        }

                        maxPoint.Add(XYZ.BasisZ.Multiply(UnitUtils.ConvertToInternalUnits(250, DisplayUnitType.DUT_MILLIMETERS)));
                        minPoint.Subtract(XYZ.BasisZ.Multiply(UnitUtils.ConvertToInternalUnits(250, DisplayUnitType.DUT_MILLIMETERS)));

                        //boundingBox и transform
                        Transform transform = Transform.Identity;
                        // The local frame has X along the wall, Y as world up and Z as viewRight,
                        // and Min and Max are expressed in this frame around the segment midpoint.
                        transform.Origin = middlePoint;
                        transform.BasisX = viewDirection;
                        transform.BasisY = viewUp;
                        transform.BasisZ = viewRight;


                        BoundingBoxXYZ newBox = new BoundingBoxXYZ();
                        newBox.Transform = transform;
                        newBox.Min = minPoint;
                        newBox.Max = maxPoint;
                        // group holds the space's Name, and the views are later gathered per group
                        // to decide which ones share a sheet.
                        newView newView = new newView() { scopeBox = newBox, Name = secName, group = space.Name };
                        newViews.Add(newView);
                    }

                    // The closing segment is named with the last point's number and "-1". Example:
                    // four points give "... 4-1".
                    string SName = space.get_Parameter(BuiltInParameter.ROOM_NAME).AsString() + " " + space.get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString() + " " + listPoints.Count + "-1";
                   normnaming = true;
                    foreach (ViewSection vs in col4)
                    {
                        if (SName == vs.Name)
                        {
                            normnaming = false;

                        }

                    }
                    // This repeats the per-segment computation for the segment from the last point
                    // back to the first, using the last depth value, which belongs to the final
                    // curve.
                    if (normnaming)
                    {
                        XYZ pnt1 = listPoints.Last();
                        XYZ vector = listPoints.First() - pnt1;


                        double xMin = vector.GetLength() / 2;
                        XYZ middlePoint = pnt1 + 0.5 * vector;

                        double depth = listOfSegmentsDepth.Last();
                       
                        double yMin = box.Min.Z - middlePoint.Z;
                        double yMax = box.Max.Z - middlePoint.Z;
                        XYZ minPoint = new XYZ(-xMin, yMin, -UnitUtils.ConvertToInternalUnits(double.Parse(SF.offSet.Text), DisplayUnitType.DUT_MILLIMETERS));
                        XYZ maxPoint = new XYZ(xMin, yMax, depth + UnitUtils.ConvertToInternalUnits(150, DisplayUnitType.DUT_MILLIMETERS));

                        XYZ viewDirection = vector.Normalize();
                        XYZ viewUp = XYZ.BasisZ;
                        XYZ viewRight = viewDirection.CrossProduct(viewUp);
                        XYZ ChPnt = middlePoint;
                        ChPnt = ChPnt.Add(viewRight.Negate().Multiply(UnitUtils.ConvertToInternalUnits(10, DisplayUnitType.DUT_MILLIMETERS)));
                        Line ln1 = Line.CreateBound(ChPnt, ChPnt.Add(XYZ.BasisZ.Negate().Multiply(UnitUtils.ConvertToInternalUnits(500, DisplayUnitType.DUT_MILLIMETERS))));
                        Line ln2 = Line.CreateBound(ChPnt.Add(XYZ.BasisZ.Multiply(UnitUtils.ConvertToInternalUnits(1500, DisplayUnitType.DUT_MILLIMETERS))), ChPnt.Add(XYZ.BasisZ.Multiply(UnitUtils.ConvertToInternalUnits(1500, DisplayUnitType.DUT_MILLIMETERS) + space.UnboundedHeight)));
                        SolidCurveIntersectionOptions sci = new SolidCurveIntersectionOptions();
                        sci.ResultType = SolidCurveIntersectionMode.CurveSegmentsInside;
                        double closeToBotDist = double.MaxValue;
                        double closeToTopDist = double.MaxValue;
                        foreach (floorElement fl_ in listFloors)
                        {                           
                            foreach (Curve flCurve in fl_.solid.IntersectWithCurve(ln1, sci))
                            {
                                XYZ point = new XYZ(0, 0, 0);
                                if (flCurve.GetEndPoint(0).Z > flCurve.GetEndPoint(1).Z)
                                {
                                    point = flCurve.GetEndPoint(0);
                                }
                                else
                                {
                                    point = flCurve.GetEndPoint(1);
                                }
                                double dist1 = Math.Abs(ChPnt.Z - point.Z);
                                if (closeToBotDist > dist1)
                                {
                                    closeToBotDist = dist1;
                                }
                            }
                            sci.ResultType = SolidCurveIntersectionMode.CurveSegmentsInside;
                            foreach (Curve flCurve in fl_.solid.IntersectWithCurve(ln2, sci))
                            {
                                XYZ point = new XYZ(0, 0, 0);
                                if (flCurve.GetEndPoint(0).Z < flCurve.GetEndPoint(1).Z)
                                {
                                    point = flCurve.GetEndPoint(0);
                                }
                                else
                                {
                                    point = flCurve.GetEndPoint(1);
                                }
                                double dist2 = Math.Abs(ChPnt.Z - point.Z);
                                if (closeToTopDist > dist2 && closeToTopDist > space.UnboundedHeight / 2)
                                {
                                    closeToTopDist = dist2;
                                }
                            }
                        }
                        // These are the same thresholds as in the loop: a slab below within 1500
                        // mm and a slab above within 5000 mm replace the default vertical limits.
                        if (closeToBotDist < UnitUtils.ConvertToInternalUnits(1500, DisplayUnitType.DUT_MILLIMETERS))
                        {
                            minPoint = new XYZ(minPoint.X, -closeToBotDist, minPoint.Z);
                        }
                        if (closeToTopDist < UnitUtils.ConvertToInternalUnits(5000, DisplayUnitType.DUT_MILLIMETERS))
                        {
                            maxPoint = new XYZ(maxPoint.X, closeToTopDist, maxPoint.Z);
                        }

                        Transform transform = Transform.Identity;
                        transform.Origin = middlePoint;
                        transform.BasisX = viewDirection;
                        transform.BasisY = viewUp;
                        transform.BasisZ = viewRight;


                        BoundingBoxXYZ newBox = new BoundingBoxXYZ();
                        newBox.Transform = transform;
                        newBox.Min = minPoint;
                        newBox.Max = maxPoint;
                        newView newView = new newView() { scopeBox = newBox, Name = SName, group = space.Name };
                        newViews.Add(newView);
                    }
                }
            }
            // All sections and sheets are created inside this one transaction, and they are only
            // committed together at the end.
            using (Autodesk.Revit.DB.Transaction transaction1 = new Autodesk.Revit.DB.Transaction(doc, "Сечения"))
            {

                transaction1.Start();
                List<List<ViewSection>> viewSSecs = new List<List<ViewSection>>();
                // Views are grouped by space name, so spaces that share a name end up on one
                // sheet.
                foreach(var gviews in newViews.GroupBy(v => v.group))
                {
                    List<ViewSection> views = new List<ViewSection>();
                    foreach(newView view in gviews)
                    {
                       ViewSection secView = ViewSection.CreateSection(doc, viewFamilyType1.Id, view.scopeBox); 
                        // Names were checked against existing sections before the boxes were
                        // built, so those names do not collide here.
                        secView.Name = view.Name;
                        if (templElement!=null)
                        {
                            secView.ViewTemplateId = templElement;
                        }
                            views.Add(secView);
                    }
                    viewSSecs.Add(views);
                }
               if (SF.placeOnSheets.Checked)
                {
                    // Sheets are numbered consecutively from the typed start value, one per group.
                    // Example: a start of 1 with three groups gives sheets 1, 2 and 3.
                    int sheetNumber = int.Parse(SF.startSheetNumber.Text);
                    foreach(List<ViewSection> viewS in viewSSecs)
                    {
                        // InvalidElementId creates the sheet without a title block.
                        ViewSheet sheet = ViewSheet.Create(doc, ElementId.InvalidElementId);
                        sheet.SheetNumber = (sheetNumber++).ToString();
                        //виды пространства на листе слева направо
                        double x = 0;
                        foreach (ViewSection secView in viewS)
                        {
                            // Dividing the crop width by the view scale gives its size on the
                            // sheet. Example: a 10 ft crop at scale 50 is 0.2 ft wide, is centred
                            // at x + 0.1, and then x moves on by 0.2.
                            double width = (secView.CropBox.Max.X - secView.CropBox.Min.X) / secView.Scale;
                            Viewport.Create(doc, sheet.Id, secView.Id, new XYZ(x + width / 2, 0, 0));
                            x += width;
                        }
                    }

                }
                transaction1.Commit();
            }

            // The form is disposed only on this success path, after its values have been read for
            // the last time.
            SF.Dispose();

            return Result.Succeeded;
        }
    }
}
