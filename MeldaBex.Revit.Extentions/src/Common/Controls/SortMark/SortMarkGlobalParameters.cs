/*
 * Holds the shared-parameter group name used when sort-mark shared parameters are created.
 */
using System;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark
{
    public static class SortMarkGlobalParameters
    {
        public static String SortMarkSharedParameterGroup = "SortMark";
    }
}
