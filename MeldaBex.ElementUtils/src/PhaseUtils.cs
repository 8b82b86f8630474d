using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    public static class PhaseUtils
    {
        /// <summary>The phase the element was created in, or null.</summary>
        public static Phase GetPhase(Element element)
        {
            Parameter phase = element.get_Parameter(BuiltInParameter.PHASE_CREATED);
            return phase == null ? null : element.Document.GetElement(phase.AsElementId()) as Phase;
        }
    }
}
