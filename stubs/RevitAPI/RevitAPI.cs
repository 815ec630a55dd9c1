// Заглушка Revit API (RevitAPI.dll): не Autodesk Revit, а его простая замена для сборки и запуска надстройки без Revit.
// Только то, что вызывает надстройка, и то, что нужно RevitHost для построения документа; длины во внутренних единицах (футах).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }

    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { }
    }
}

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory { INVALID, OST_Views, OST_Floors, OST_MEPSpaces }
    public enum BuiltInParameter { ROOM_NAME, ROOM_NUMBER, FLOOR_PARAM_IS_STRUCTURAL }
    public enum DisplayUnitType { DUT_MILLIMETERS }
    public enum ViewFamily { Section }
    public enum ViewType { FloorPlan, Section, DrawingSheet }
    public enum ViewDetailLevel { Undefined }
    public enum SpatialElementBoundaryLocation { Finish }
    public enum SolidCurveIntersectionMode { CurveSegmentsInside }

    public static class UnitUtils
    {
        //заглушка знает только миллиметры
        public static double ConvertToInternalUnits(double value, DisplayUnitType unit) { return value / 304.8; }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double this[int i] => i == 0 ? X : i == 1 ? Y : Z;
        public static XYZ BasisZ => new XYZ(0, 0, 1);
        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => a + b.Negate();
        public static XYZ operator *(XYZ a, double k) => new XYZ(a.X * k, a.Y * k, a.Z * k);
        public static XYZ operator *(double k, XYZ a) => a * k;
        public XYZ Add(XYZ b) => this + b;
        public XYZ Subtract(XYZ b) => this - b;
        public XYZ Multiply(double k) => this * k;
        public XYZ Negate() => this * -1;
        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public XYZ Normalize() => this * (1 / GetLength());
        public XYZ CrossProduct(XYZ b) => new XYZ(Y * b.Z - Z * b.Y, Z * b.X - X * b.Z, X * b.Y - Y * b.X);
        public bool IsAlmostEqualTo(XYZ b) => (this - b).GetLength() < 1e-9;
    }

    public class Transform
    {
        public static Transform Identity => new Transform { Origin = new XYZ(0, 0, 0), BasisX = new XYZ(1, 0, 0), BasisY = new XYZ(0, 1, 0), BasisZ = XYZ.BasisZ };
        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }
    }

    public class BoundingBoxXYZ
    {
        public Transform Transform { get; set; } = Transform.Identity;
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint) { MinimumPoint = minimumPoint; MaximumPoint = maximumPoint; }
        public XYZ MinimumPoint { get; }
        public XYZ MaximumPoint { get; }
    }

    //кривая заглушки - всегда отрезок
    public abstract class Curve : GeometryObject
    {
        protected XYZ start, end;
        public XYZ GetEndPoint(int index) => index == 0 ? start : end;
        /// <summary>
        /// The normalized flag is ignored: the parameter always runs from 0 at the start to 1 at
        /// the end. Revit instead reads an unnormalized parameter in the curve's raw parameter
        /// range.
        /// </summary>
        public XYZ Evaluate(double parameter, bool normalized) => start + parameter * (end - start);
        /// <summary>
        /// Only Origin and BasisX are set here; BasisY and BasisZ stay null. Revit also returns the
        /// second and third derivatives in those fields.
        /// </summary>
        public Transform ComputeDerivatives(double parameter, bool normalized) => new Transform { Origin = Evaluate(parameter, normalized), BasisX = end - start };
    }

    public class Line : Curve
    {
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) => new Line { start = endpoint1, end = endpoint2 };
    }

    public class GeometryObject { }

    public class GeometryElement : List<GeometryObject> { }

    public class GeometryInstance : GeometryObject
    {
        readonly GeometryElement geometry = new GeometryElement();
        public GeometryElement GetInstanceGeometry() => geometry;
    }

    public class Options
    {
        public ViewDetailLevel DetailLevel { get; set; }
    }

    public class SolidCurveIntersectionOptions
    {
        public SolidCurveIntersectionMode ResultType { get; set; }
    }

    //тело заглушки - прямоугольный параллелепипед
    public class Solid : GeometryObject
    {
        readonly XYZ min, max;
        public Solid(XYZ min, XYZ max) { this.min = min; this.max = max; }
        public double Volume => (max.X - min.X) * (max.Y - min.Y) * (max.Z - min.Z);

        //часть отрезка внутри тела
        public IList<Curve> IntersectWithCurve(Curve curve, SolidCurveIntersectionOptions options)
        {
            // The options are ignored and only the inside part, at most one segment, is returned.
            // Revit also honours CurveSegmentsOutside and returns a SolidCurveIntersection rather
            // than a list.
            XYZ a = curve.GetEndPoint(0), d = curve.GetEndPoint(1) - a;
            double t0 = 0, t1 = 1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12)
                {
                    if (a[i] < min[i] || a[i] > max[i]) return new List<Curve>();
                    continue;
                }
                double u = (min[i] - a[i]) / d[i], v = (max[i] - a[i]) / d[i];
                t0 = Math.Max(t0, Math.Min(u, v));
                t1 = Math.Min(t1, Math.Max(u, v));
            }
            return t1 > t0 ? new List<Curve> { Line.CreateBound(curve.Evaluate(t0, true), curve.Evaluate(t1, true)) } : new List<Curve>();
        }
    }

    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public static ElementId InvalidElementId => new ElementId(-1);
        public override bool Equals(object obj) => (obj as ElementId)?.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
    }

    public class ElementSet { }

    public class Parameter
    {
        readonly object value;
        public Parameter(object value) { this.value = value; }
        public string AsString() => (string)value;
        public int AsInteger() => (int)value;
    }

    public class Document
    {
        internal bool transactionStarted;
        //новый проект Revit уже содержит тип семейства разрезов
        public Document(string title) { Title = title; new ViewFamilyType(this) { ViewFamily = ViewFamily.Section }; }
        public string Title { get; }
        public List<Element> Elements { get; } = new List<Element>();
        public View ActiveView { get; set; }
        public Element GetElement(ElementId id) => Elements.FirstOrDefault(e => e.Id.Equals(id));
    }

    public class Transaction : IDisposable
    {
        readonly Document document;
        public Transaction(Document document, string name) { this.document = document; }
        /// <summary>
        /// The started flag is checked only by ViewSection.CreateSection, so every other change
        /// succeeds outside a transaction in this stub. Revit throws for any document modification
        /// made outside one.
        /// </summary>
        public void Start() { document.transactionStarted = true; }
        public void Commit() { document.transactionStarted = false; }
        /// <summary>
        /// Dispose only clears the flag and keeps every change. Revit rolls back a started
        /// transaction that was not committed.
        /// </summary>
        public void Dispose() { document.transactionStarted = false; }
    }

    public class Element
    {
        internal readonly BuiltInCategory category;
        protected readonly Dictionary<BuiltInParameter, object> parameters = new Dictionary<BuiltInParameter, object>();
        string name;
        public Element(Document document, BuiltInCategory category = BuiltInCategory.INVALID)
        {
            Document = document;
            this.category = category;
            Id = new ElementId(document.Elements.Count + 1);
            document.Elements.Add(this);
        }
        public Document Document { get; }
        public ElementId Id { get; }
        public ElementId LevelId { get; set; }
        //имя вида уникально среди видов, как в Revit
        public string Name
        {
            get => name;
            set
            {
                if (this is View && Document.Elements.Any(e => e is View && e != this && e.name == value))
                    throw new ArgumentException("Имя уже используется: " + value);
                name = value;
            }
        }
        /// <summary>
        /// A parameter the element does not have makes the dictionary throw KeyNotFoundException,
        /// whereas Revit returns null.
        /// </summary>
        public Parameter get_Parameter(BuiltInParameter parameterId) => new Parameter(parameters[parameterId]);
        public virtual BoundingBoxXYZ get_BoundingBox(View view) => null;
        public virtual GeometryElement get_Geometry(Options options) => null;
    }

    public class Level : Element
    {
        public Level(Document document) : base(document) { }
        public double Elevation { get; set; }
    }

    public class Floor : Element
    {
        readonly XYZ min, max;
        public Floor(Document document, XYZ min, XYZ max, bool structural) : base(document, BuiltInCategory.OST_Floors)
        {
            this.min = min;
            this.max = max;
            parameters[BuiltInParameter.FLOOR_PARAM_IS_STRUCTURAL] = structural ? 1 : 0;
        }
        public override BoundingBoxXYZ get_BoundingBox(View view) => new BoundingBoxXYZ { Min = min, Max = max };
        public override GeometryElement get_Geometry(Options options) => new GeometryElement { new Solid(min, max) };
    }

    public class RevitLinkInstance : Element
    {
        readonly Document linkDocument;
        //linkDocument == null - связь не загружена
        public RevitLinkInstance(Document document, Document linkDocument) : base(document) { this.linkDocument = linkDocument; }
        public Document GetLinkDocument() => linkDocument;
    }

    public class ViewFamilyType : Element
    {
        public ViewFamilyType(Document document) : base(document) { }
        public ViewFamily ViewFamily { get; set; }
    }

    public class View : Element
    {
        public View(Document document, ViewType viewType) : base(document, BuiltInCategory.OST_Views) { ViewType = viewType; }
        public ViewType ViewType { get; }
        public bool IsTemplate { get; set; }
        public Level GenLevel { get; set; }
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public BoundingBoxXYZ CropBox { get; set; }
        public int Scale { get; set; } = 100;
    }

    public class ViewSection : View
    {
        public ViewSection(Document document) : base(document, ViewType.Section) { }
        public static ViewSection CreateSection(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox)
        {
            if (!document.transactionStarted) throw new InvalidOperationException("Изменение документа вне транзакции");
            // The viewFamilyTypeId argument is not checked here. Revit throws when it is not a
            // valid section view type.
            return new ViewSection(document) { CropBox = sectionBox };
        }
    }

    public class ViewSheet : View
    {
        string sheetNumber;
        ViewSheet(Document document) : base(document, ViewType.DrawingSheet) { }
        /// <summary>
        /// The titleBlockTypeId argument is ignored and SheetNumber stays null until it is set.
        /// Revit gives a new sheet a default number.
        /// </summary>
        public static ViewSheet Create(Document document, ElementId titleBlockTypeId) => new ViewSheet(document);
        //номер листа уникален среди листов, как в Revit
        public string SheetNumber
        {
            get => sheetNumber;
            set
            {
                if (Document.Elements.Any(e => e is ViewSheet && e != this && ((ViewSheet)e).sheetNumber == value))
                    throw new ArgumentException("Номер листа уже используется: " + value);
                sheetNumber = value;
            }
        }
    }

    public class Viewport : Element
    {
        Viewport(Document document) : base(document) { }
        public ElementId SheetId { get; private set; }
        public ElementId ViewId { get; private set; }
        XYZ center;
        public XYZ GetBoxCenter() => center;
        //вид размещается только на одном листе
        public static Viewport Create(Document document, ElementId viewSheetId, ElementId viewId, XYZ point)
        {
            if (document.Elements.OfType<Viewport>().Any(v => v.ViewId.Equals(viewId)))
                throw new ArgumentException("Вид уже размещен на листе");
            return new Viewport(document) { SheetId = viewSheetId, ViewId = viewId, center = point };
        }
    }

    public class SpatialElementBoundaryOptions
    {
        public SpatialElementBoundaryLocation SpatialElementBoundaryLocation { get; set; }
    }

    public class BoundarySegment
    {
        readonly Curve curve;
        public BoundarySegment(Curve curve) { this.curve = curve; }
        public Curve GetCurve() => curve;
    }

    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element element);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        readonly BuiltInCategory category;
        public ElementCategoryFilter(BuiltInCategory category) { this.category = category; }
        internal override bool Passes(Element element) => element.category == category;
    }

    public class ElementLevelFilter : ElementFilter
    {
        readonly ElementId levelId;
        public ElementLevelFilter(ElementId levelId) { this.levelId = levelId; }
        internal override bool Passes(Element element) => levelId.Equals(element.LevelId);
    }

    public class LogicalAndFilter : ElementFilter
    {
        readonly ElementFilter filter1, filter2;
        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) { this.filter1 = filter1; this.filter2 = filter2; }
        internal override bool Passes(Element element) => filter1.Passes(element) && filter2.Passes(element);
    }

    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        readonly Outline outline;
        public BoundingBoxIntersectsFilter(Outline outline) { this.outline = outline; }
        internal override bool Passes(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            return box != null && Enumerable.Range(0, 3).All(i => box.Min[i] <= outline.MaximumPoint[i] && box.Max[i] >= outline.MinimumPoint[i]);
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        IEnumerable<Element> elements;
        public FilteredElementCollector(Document document) { elements = document.Elements; }
        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds) { elements = document.Elements.Where(e => elementIds.Contains(e.Id)); }
        public FilteredElementCollector OfClass(Type type) => WherePasses(e => type.IsInstanceOfType(e));
        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));
        public FilteredElementCollector WherePasses(ElementFilter filter) => WherePasses(filter.Passes);
        FilteredElementCollector WherePasses(Func<Element, bool> passes)
        {
            elements = elements.Where(passes);
            return this;
        }
        public IList<Element> ToElements() => elements.ToList();
        public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : Element
    {
        readonly List<XYZ> points;
        //points - контур пространства на отметке уровня
        public Space(Document document, Level level, string name, string number, double height, List<XYZ> points) : base(document, BuiltInCategory.OST_MEPSpaces)
        {
            this.points = points;
            LevelId = level.Id;
            UnboundedHeight = height;
            Name = name + " " + number;
            parameters[BuiltInParameter.ROOM_NAME] = name;
            parameters[BuiltInParameter.ROOM_NUMBER] = number;
        }
        public double UnboundedHeight { get; }
        public double Area => points.Count < 3 ? 0 : Math.Abs(points.Select((p, i) => p.X * Next(i).Y - Next(i).X * p.Y).Sum()) / 2;
        XYZ Next(int i) => points[(i + 1) % points.Count];
        public override BoundingBoxXYZ get_BoundingBox(View view) => new BoundingBoxXYZ
        {
            Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points[0].Z),
            Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points[0].Z + UnboundedHeight)
        };
        /// <summary>
        /// The options are ignored and the outline always comes back as a single loop. Revit
        /// returns one list per boundary loop, inner loops included.
        /// </summary>
        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options) =>
            new List<IList<BoundarySegment>> { points.Select((p, i) => new BoundarySegment(Line.CreateBound(p, Next(i)))).ToList() };
    }
}
