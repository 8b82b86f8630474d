using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;

namespace MeldaBex.Geometry
{
    public static class SolidUtilities
    {
        /// <summary>The solids of the element's geometry; with onlyWithVolume, empty solids are left out.</summary>
        public static List<Solid> GetSolids(Element element, bool onlyWithVolume)
        {
            return Solids(element.get_Geometry(new Options { DetailLevel = ViewDetailLevel.Fine }), onlyWithVolume);
        }

        /// <summary>The element's solids with volume, as the model shows them, moved by the transform (none when null).</summary>
        public static List<Solid> GetVisibleSolids(Element element, Transform transform)
        {
            return Transformed(GetSolids(element, true), transform);
        }

        /// <summary>A family instance's solids before any cut, moved by the transform; the visible solids of other elements.</summary>
        public static List<Solid> GetOriginalGeometryForFamilyInstance(Element element, Transform transform)
        {
            if (element is FamilyInstance familyInstance)
            {
                return Transformed(Solids(familyInstance.GetOriginalGeometry(new Options { DetailLevel = ViewDetailLevel.Fine }), true), transform);
            }
            return GetVisibleSolids(element, transform);
        }

        /// <summary>The instance's symbol geometry, in the family's coordinates.</summary>
        public static GeometryElement GetSymbolGeometryElementFromGeometryInstance(this GeometryInstance geometryInstance)
        {
            return geometryInstance.GetSymbolGeometry();
        }

        /// <summary>The instance's solids hold less volume than its family's uncut geometry.</summary>
        public static bool IsElementCutted(FamilyInstance familyInstance)
        {
            double visible = GetVisibleSolids(familyInstance, null).Sum(s => s.Volume);
            double original = GetOriginalGeometryForFamilyInstance(familyInstance, null).Sum(s => s.Volume);
            return original - visible > 1e-9;
        }

        /// <summary>A sphere: a half circle closed along its diameter, turned a full turn about that diameter.</summary>
        public static Solid CreateSphereAt(XYZ center, double radius)
        {
            var frame = new Frame(center, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);
            XYZ top = center + XYZ.BasisZ * radius, bottom = center - XYZ.BasisZ * radius;
            var profile = new CurveLoop();
            profile.Append(Arc.Create(top, bottom, center + XYZ.BasisX * radius));
            profile.Append(Line.CreateBound(bottom, top));
            return GeometryCreationUtilities.CreateRevolvedGeometry(frame, new List<CurveLoop> { profile }, 0, 2 * System.Math.PI);
        }

        private static List<Solid> Solids(GeometryElement geometry, bool onlyWithVolume)
        {
            if (geometry == null)
            {
                return new List<Solid>();
            }
            return geometry.OfType<Solid>().Where(s => !onlyWithVolume || s.Volume > 0).ToList();
        }

        private static List<Solid> Transformed(List<Solid> solids, Transform transform)
        {
            return transform == null ? solids : solids.Select(s => SolidUtils.CreateTransformed(s, transform)).ToList();
        }
    }
}

namespace MeldaBex.ElementUtils
{
    public static class VolumeUtils
    {
        /// <summary>True when the element has a solid with volume (void-only elements have none).</summary>
        public static bool IsNonZeroVolume(Element element)
        {
            return SolidUtilities.GetSolids(element, true).Any();
        }
    }
}
