// Stand-in of the Revit API (element collection and filters): queries over the document's elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public class FilteredElementCollector : IEnumerable<Element>
  {
    private IEnumerable<Element> elements;

    public FilteredElementCollector(Document document) { elements = document.elements.Values; }
    public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
    {
      elements = elementIds.Select(document.GetElement).Where(e => e != null);
    }

    private FilteredElementCollector Keep(Func<Element, bool> test)
    {
      elements = elements.Where(test).ToList();
      return this;
    }

    public FilteredElementCollector OfCategory(BuiltInCategory category) { return OfCategoryId(new ElementId(category)); }
    public FilteredElementCollector OfCategoryId(ElementId categoryId) { return Keep(e => e.Category?.Id == categoryId); }
    public FilteredElementCollector OfClass(Type type) { return Keep(type.IsInstanceOfType); }
    public FilteredElementCollector WhereElementIsNotElementType() { return Keep(e => !(e is ElementType)); }
    public FilteredElementCollector WherePasses(ElementFilter filter) { return Keep(filter.PassesFilter); }

    /// <summary>A new List&lt;Element&gt;.</summary>
    public IList<Element> ToElements() { return elements.ToList(); }

    public IEnumerator<Element> GetEnumerator() { return elements.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }

  public abstract class ElementFilter
  {
    public abstract bool PassesFilter(Element element);
    public bool PassesFilter(Document document, ElementId id) { return PassesFilter(document.GetElement(id)); }
  }

  public class LogicalAndFilter : ElementFilter
  {
    private readonly List<ElementFilter> filters;
    public LogicalAndFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
    public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) { filters = new List<ElementFilter> { filter1, filter2 }; }
    public override bool PassesFilter(Element element) { return filters.All(f => f.PassesFilter(element)); }
  }

  /// <summary>Passes elements whose bounding box, grown by the tolerance, holds the point.</summary>
  public class BoundingBoxContainsPointFilter : ElementFilter
  {
    private readonly XYZ point;
    private readonly double tolerance;

    public BoundingBoxContainsPointFilter(XYZ point) : this(point, 0) { }
    public BoundingBoxContainsPointFilter(XYZ point, double tolerance)
    {
      this.point = point;
      this.tolerance = tolerance;
    }

    public override bool PassesFilter(Element element)
    {
      BoundingBoxXYZ box = element.get_BoundingBox(null);
      return box != null
        && point.X >= box.Min.X - tolerance && point.X <= box.Max.X + tolerance
        && point.Y >= box.Min.Y - tolerance && point.Y <= box.Max.Y + tolerance
        && point.Z >= box.Min.Z - tolerance && point.Z <= box.Max.Z + tolerance;
    }
  }
}

namespace Autodesk.Revit.DB
{
  /// <summary>Passes elements with a solid that intersects the solid.</summary>
  public class ElementIntersectsSolidFilter : ElementFilter
  {
    private readonly Solid solid;
    public ElementIntersectsSolidFilter(Solid solid) { this.solid = solid; }
    public override bool PassesFilter(Element element) { return element.solids.Any(s => s.Intersects(solid)); }
  }

  /// <summary>Passes other elements with a solid that intersects a solid of the element.</summary>
  public class ElementIntersectsElementFilter : ElementFilter
  {
    private readonly Element element;
    public ElementIntersectsElementFilter(Element element) { this.element = element; }
    public override bool PassesFilter(Element other)
    {
      return other.Id != element.Id && other.solids.Any(s => element.solids.Any(s.Intersects));
    }
  }
}

namespace Autodesk.Revit.DB
{
  /// <summary>Passes elements whose bounding box meets the outline, grown by the tolerance.</summary>
  public class BoundingBoxIntersectsFilter : ElementFilter
  {
    private readonly Outline outline;
    private readonly double tolerance;

    public BoundingBoxIntersectsFilter(Outline outline) : this(outline, 0) { }
    public BoundingBoxIntersectsFilter(Outline outline, double tolerance)
    {
      this.outline = outline;
      this.tolerance = tolerance;
    }

    public override bool PassesFilter(Element element)
    {
      BoundingBoxXYZ box = element.get_BoundingBox(null);
      XYZ min = outline.MinimumPoint, max = outline.MaximumPoint;
      return box != null
        && box.Min.X <= max.X + tolerance && box.Max.X >= min.X - tolerance
        && box.Min.Y <= max.Y + tolerance && box.Max.Y >= min.Y - tolerance
        && box.Min.Z <= max.Z + tolerance && box.Max.Z >= min.Z - tolerance;
    }
  }

  /// <summary>The elements the model file names as cutting the element with their solids.</summary>
  public static class SolidSolidCutUtils
  {
    public static ICollection<ElementId> GetCuttingSolids(Element element) { return element.cutBy.ToList(); }
  }

  /// <summary>The instances the model file names as cutting the element with their voids.</summary>
  public static class InstanceVoidCutUtils
  {
    public static ICollection<ElementId> GetCuttingVoidInstances(Element element) { return element.voidCutBy.ToList(); }
  }
}
