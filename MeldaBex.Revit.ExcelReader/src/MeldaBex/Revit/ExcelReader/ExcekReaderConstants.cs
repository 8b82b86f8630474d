/*
 * Holds the shared strings the Excel reader writes into and compares against its per-cell
 * DataTable: column names, yes/no and true/false markers, font-style words, alignment and
 * border-style names, and a few other settings. Many values are spelled exactly like .NET bool or
 * EPPlus enum ToString output, because the reader compares that output with them directly. The
 * fields are public static and not readonly, so any code can reassign them, and a change affects
 * every later comparison and column lookup.
 */
namespace MeldaBex.Revit.ExcelReader
{
    public class ExcekReaderConstants
    {
        /// <summary>
        /// Fstyle_* are joined with leading spaces into the fstyle column, e.g. ' Bold Underline';
        /// Regular appears only when none of the others apply.
        /// </summary>
        public static string Fstyle_Regular = "Regular";

        public static string Fstyle_Bold = "Bold";

        public static string Fstyle_Italic = "Italic";

        public static string Fstyle_Underline = "Underline";

        /// <summary>
        /// Logic_Yes and Logic_No mark the first cells of merged and center-across-selection runs.
        /// </summary>
        public static string Logic_No = "No";

        public static string Logic_Yes = "Yes";

        /// <summary>
        /// Logic_True and Logic_False match bool.ToString output, which is how a cell's merge state
        /// is compared.
        /// </summary>
        public static string Logic_True = "True";

        public static string Logic_False = "False";

        /// <summary>
        /// Six-digit hex default used when a cell has no explicit font color.
        /// </summary>
        public static string Color_Black = "000000";

        /// <summary>
        /// Matches the ToString of a border with no line; the reader's border pass copies a
        /// neighbour's style only into cells holding this value.
        /// </summary>
        public static string lineStyleName_None = "None";

        public static string Allign_Center = "Center";

        /// <summary>
        /// Compared with the cell's horizontal alignment ToString to detect center-across-selection
        /// cells.
        /// </summary>
        public static string Allign_CenterContinuous = "CenterContinuous";

        public static string Allign_Top = "Top";

        public static string Allign_Bottom = "Bottom";

        public static string Allign_Left = "Left";

        public static string Allign_Right = "Right";

        public static string Allign_General = "General";

        public static string NumFormat_Text = "@";

        public static string Metr_Metric = "METRIC";

        public static string Metr_Imperial = "IMPERIAL";

        public static string Font_Arial = "Arial";

        /// <summary>
        /// Computed once when the class is first used; GetTempPath ends with a separator, so plain
        /// concatenation yields a file path in the user's temp folder.
        /// </summary>
        public static string File_E2RPreview = System.IO.Path.GetTempPath() + "E2RPreview.xps";

        public static string ColumnName_Pic_Error = "pic";

        public static string ColumnName_CheckBoxSelected = "selected";

        public static string ColumnName_ViewName = "viewName";

        public static string ColumnName_Url = "url";

        public static string ColumnName_SourceUrl = "sourceUrl";

        public static string ColumnName_Sheet = "sheet";

        public static string ColumnName_DateModified = "dateMod";

        public static string ColumnName_DateInserted = "dateIns";

        public static string ColumnName_RevitFont = "RevitFont";

        public static string ColumnName_Description = "desc";

        public static string ColumnName_Changed = "cha";

        public static string ColumnName_ViewType = "viewType";

        /// <summary>
        /// ColumnName_Row through ColumnName_FillColor are the keys of the DataTable columns built
        /// for each sheet; changing a value renames that column for every consumer that looks it up
        /// through these fields.
        /// </summary>
        public static string ColumnName_Row = "row";

        public static string ColumnName_Col = "col";

        public static string ColumnName_Address = "address";

        public static string ColumnName_Text = "text";

        public static string ColumnName_Wrap = "wrap";

        public static string ColumnName_Rewrap = "rewrap";

        public static string ColumnName_Lines = "lines";

        public static string ColumnName_NumFormat = "numFormat";

        public static string ColumnName_Value = "value";

        public static string ColumnName_Formula = "formula";

        public static string ColumnName_Height = "height";

        public static string ColumnName_Width = "width";

        public static string ColumnName_Top = "topS";

        public static string ColumnName_Left = "leftS";

        public static string ColumnName_Font = "font";

        public static string ColumnName_FontColor = "fcolor";

        public static string ColumnName_FontSize = "fsize";

        public static string ColumnName_FontStyle = "fstyle";

        public static string ColumnName_Bold = "bold";

        public static string ColumnName_Italic = "italic";

        public static string ColumnName_Underline = "underline";

        public static string ColumnName_TextOrient = "textorient";

        public static string ColumnName_VAllign = "vallign";

        public static string ColumnName_HAllign = "hallign";

        public static string ColumnName_Indent = "indent";

        public static string ColumnName_Merge = "merge";

        public static string ColumnName_MergedColumns = "mergedColumns";

        public static string ColumnName_MergedRows = "mergedRows";

        public static string ColumnName_MergedFirst = "mergedfirst";

        public static string ColumnName_MergedFirstAddress = "mergedFirstAddress";

        public static string ColumnName_Centered = "centeredPerSelection";

        public static string ColumnName_CenteredColumns = "centeredColumns";

        public static string ColumnName_CenteredRows = "centeredRows";

        public static string ColumnName_CenteredFirst = "centeredfirst";

        public static string ColumnName_CenteredFirstAddress = "centeredFirstAddress";

        public static string ColumnName_BColorR = "bcolorR";

        public static string ColumnName_BColorL = "bcolorL";

        public static string ColumnName_BColorT = "bcolorT";

        public static string ColumnName_BColorB = "bcolorB";

        public static string ColumnName_BColorDU = "bcolorDU";

        public static string ColumnName_BColorDD = "bcolorDD";

        public static string ColumnName_BStyleR = "bstyleR";

        public static string ColumnName_BStyleL = "bstyleL";

        public static string ColumnName_BStyleT = "bstyleT";

        public static string ColumnName_BStyleB = "bstyleB";

        public static string ColumnName_BStyleDU = "bstyleDU";

        public static string ColumnName_BStyleDD = "bstyleDD";

        public static string ColumnName_FillColor = "fillColor";

        public static string LineStyleName_Thin = "Thin Lines";

        public static string LineStyleName_Wide = "Wide Lines";

        public static string LineStyleName_Medium = "Medium Lines";

        public static string CellType_Text = "@";

        public static string CellType_General = "General";

        /// <summary>
        /// BorderStyle_* are spelled like the EPPlus border style enum members whose ToString fills
        /// the bstyle columns, so they compare directly with those values.
        /// </summary>
        public static string BorderStyle_Thin = "Thin";

        public static string BorderStyle_Hair = "Hair";

        public static string BorderStyle_Dotted = "Dotted";

        public static string BorderStyle_Dashed = "Dashed";

        public static string BorderStyle_DashDot = "DashDot";

        public static string BorderStyle_DashDotDot = "DashDotDot";

        public static string BorderStyle_Double = "Double";

        public static string BorderStyle_Medium = "Medium";

        public static string BorderStyle_MediumDashed = "MediumDashed";

        public static string BorderStyle_MediumDashDot = "MediumDashDot";

        public static string BorderStyle_MediumDashDotDot = "MediumDashDotDot";

        public static string BorderStyle_Thick = "Thick";
    }
}
