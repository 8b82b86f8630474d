/*
 * Helpers that supply the sort-mark dialog's inputs. They find the category of the current
 * selection, collect a category's instances and create the element-data shared parameter on every
 * category that allows bound parameters. SortMarkGetDataFromDataGrid turns a DataGridView
 * selection into a category, a parameter name and an element list, all returned through ref
 * arguments. It handles four selection shapes: one cell, one row, one column, or cells spread over
 * several rows. The column-based shapes keep the column's parameter unless it is not text or is
 * read-only. In those cases, and in every row-based shape, the name is replaced by the text
 * parameter InstaceTextParametersGetter returns for "SortMark".
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaBex.Global;

using MeldaBex.Revit.Extentions.Utilities;
using MeldaBex.Utilities;
using System.Windows.Forms;
using MeldaBex.ElementExtentions;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.ElementUtils;




namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark
{
    public class SortMarkCommon
    {
        /// <summary>
        /// Every selected element with a category overwrites the result, so the last one wins. The
        /// result is null when nothing is selected or no element has a category, and exceptions
        /// from reading an element are swallowed.
        /// </summary>
        public static Category GetCategoryFromSelectedElement(UIDocument doc)
        {
            Category category = null;
            
            foreach (Element e in SelectionUtils.GetSelectionElements(doc))
            {
                try
                {
                    if (e != null && e.Category != null)
                        category = e.Category;
                }

                catch
                {
                }
            }


            return category;
        }
        /// <summary>
        /// Returns instances only; element types are excluded by WhereElementIsNotElementType.
        /// </summary>
        public static List<Element> GetElementsByCategory(Document doc, Category category)
        {
            return new FilteredElementCollector(doc)
                                            .OfCategoryId(category.Id)
                                            .WhereElementIsNotElementType()
                                            .ToElements() as List<Element>;
        }
        /// <summary>
        /// Same collection, keyed by a BuiltInCategory value instead of a Category.
        /// </summary>
        public static List<Element> GetElementsByCategory(Document doc, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc)
                                            .OfCategory(category)
                                            .WhereElementIsNotElementType()
                                            .ToElements() as List<Element>;
        }
        public static void CreateSharedParameters(SMConfig config, UIApplication app)
        {
            Categories categories = app.ActiveUIDocument.Document.Settings.Categories;
            // The set gathers every BuiltInCategory value that resolves in the document to a
            // category allowing bound parameters. Values whose lookup throws are skipped silently.
            CategorySet categorySet = new CategorySet();
            foreach (BuiltInCategory builtInCategory in Enum.GetValues(typeof(BuiltInCategory)))
            {
                try
                {
                    Category category = categories[builtInCategory];

                    if (category != null && category.AllowsBoundParameters)
                    {
                        categorySet.Insert(category);
                    }
                }
                catch
                {
                }
            }


            Dictionary<string, MeldaBex.Revit.Extentions.Utilities.SharedParameters.Definition> definitions = new Dictionary<string, Revit.Extentions.Utilities.SharedParameters.Definition>();
            // A single definition: a Text parameter named SMConfig.ElementDataParameterName, bound
            // to every category gathered above.
            definitions[SMConfig.ElementDataParameterName] = new MeldaBex.Revit.Extentions.Utilities.SharedParameters.Definition(SMConfig.ElementDataParameterName, ParameterType.Text, categorySet, BuiltInParameterGroup.INVALID, false, false);



            // The definitions are created under the group named by
            // SortMarkGlobalParameters.SortMarkSharedParameterGroup, using the
            // "T4R_SharedParameters.txt" name.
            SharedParameters.CreateSharedParametersNew(app.ActiveUIDocument.Document, "T4R_SharedParameters.txt", SortMarkGlobalParameters.SortMarkSharedParameterGroup
                , definitions, false, true, false, false, false, false);
                
        }


        /// <summary>
        /// Returns true once a category is settled; the ref arguments carry the results. It returns
        /// false when no category is found, when selected rows mix categories, or when any
        /// exception occurs. The ref values may already be changed when it returns false.
        /// </summary>
        public static bool SortMarkGetDataFromDataGrid(ref Category category, ref String parameterName, ref List<Autodesk.Revit.DB.Element> elements, 
            ref DataGridView dg, Document doc)
        {
            try
            {
                /// Ячейка выбрана единственная
                if (dg.SelectedCells.Count == 1)
                {
                    // Becomes true when the column parameter cannot hold a sort mark directly,
                    // which switches the name to the SortMark text parameter.
                    Boolean useTextParameter = false;
                    Autodesk.Revit.DB.Element e = null;

                    elements = new List<Autodesk.Revit.DB.Element>();

                    // The column name is used as the parameter name, and the row's "Id" cell is
                    // cast to int to look up the element.
                    parameterName = dg.Columns[dg.SelectedCells[0].ColumnIndex].Name;
                    e = MeldaBex.ElementUtils.CollectorUtils.GetElement(doc, (int)dg.Rows[dg.SelectedCells[0].RowIndex].Cells["Id"].Value);

                    if (e.Category != null)
                    {
                        category = e.Category;
                    }
                    StorageType pType = StorageType.None;

                    if (e != null)
                    {
                        Parameter p = MeldaBex.ElementUtils.ParameterUtils.GetParameter(e, parameterName);
                        if (p != null)
                        {
                            // Non-string storage forces the text parameter. For example, a Double
                            // length column is replaced by the SortMark text parameter.
                            if (p.StorageType != StorageType.String)
                                useTextParameter = true;

                            if (pType == StorageType.None)
                                pType = p.StorageType;

                            if (p.StorageType != pType)
                                useTextParameter = true;

                            // The element is added either way, but a read-only parameter also
                            // forces the text parameter.
                            if (!p.IsReadOnly)
                            {
                                category = e.Category;
                                elements.Add(e);
                            }
                            else
                            {
                                elements.Add(e);
                                useTextParameter = true;
                            }
                        }
                    }
                    // If the element has no parameter with the column's name, nothing is added,
                    // yet this still returns true with an empty list and the column name.
                    if (category != null)
                    {
                        if (useTextParameter)
                        {
                            parameterName = InstaceTextParametersGetter.GetTextParameter(doc, category, "SortMark");
                            return true;
                        }

                        else
                        {
                            return true;
                        }
                    }

                    return false;
                }

                /// Выделены несколько ячеек в одной строке или целая строка
                else if (dg.SelectedRows.Count == 1 || DgvUtils.IsSelectedCellsOnSameRow(dg.SelectedCells))
                {
                    Autodesk.Revit.DB.Element e = null;

                    elements = new List<Autodesk.Revit.DB.Element>();
                    e = MeldaBex.ElementUtils.CollectorUtils.GetElement(doc, (int)dg.Rows[dg.SelectedCells[0].RowIndex].Cells["Id"].Value);                   
                    elements.Add(e);

                    if (e.Category != null)
                    {
                        category = e.Category;
                    }


                    if (category != null)
                    {
                        parameterName = InstaceTextParametersGetter.GetTextParameter(doc, category, "SortMark");
                        return true;
                    }

                    return false;


                }
                /// Выделены несколько ячеек в одной колонке
                else if (DgvUtils.IsSelectedCellsOnSameColumn(dg.SelectedCells))
                {
                    Autodesk.Revit.DB.Element e = null;
                    Boolean useTextParameter = false;


                    elements = new List<Autodesk.Revit.DB.Element>();
                    parameterName = dg.Columns[dg.SelectedCells[0].ColumnIndex].Name;


                    foreach (DataGridViewRow r in DgvUtils.GetSelectedRows(dg))
                    {
                        e = MeldaBex.ElementUtils.CollectorUtils.GetElement(doc, (int)r.Cells["Id"].Value);

                        if (e.Category != null)
                        {
                            if (category == null)
                            {
                                category = e.Category;
                            }
                            else
                            {
                                // An element from a different category ends the call with false,
                                // leaving the list partly filled.
                                if (category.Id != e.Category.Id)
                                    return false;
                            }
                        }
                        StorageType pType = StorageType.None;

                        if (e != null)
                        {
                            Parameter p = MeldaBex.ElementUtils.ParameterUtils.GetParameter(e, parameterName);
                            if (p != null)
                            {
                                if (p.StorageType != StorageType.String)
                                    useTextParameter = true;

                                if (pType == StorageType.None)
                                    pType = p.StorageType;

                                if (p.StorageType != pType)
                                    useTextParameter = true;

                                // A writable parameter keeps the column name unless an earlier row
                                // already forced the text parameter.
                                if (!p.IsReadOnly)
                                {
                                    category = e.Category;
                                    elements.Add(e);
                                }
                                else
                                {
                                    elements.Add(e);
                                    useTextParameter = true;
                                }
                            }
                        }
                    }
                    if (category != null)
                    {
                        if (useTextParameter)
                        {
                            parameterName = InstaceTextParametersGetter.GetTextParameter(doc, category, "SortMark");
                            return true;
                        }

                        else
                        {
                            return true;
                        }
                    }


                    return false;
                }
                /// Выделены несколько ячеек в одной строке и в нескольких строках
                else if (dg.SelectedRows.Count > 1 || !DgvUtils.IsSelectedCellsOnSameRow(dg.SelectedCells))
                {
                    Autodesk.Revit.DB.Element e = null;

                    elements = new List<Autodesk.Revit.DB.Element>();

                    foreach (DataGridViewRow r in DgvUtils.GetSelectedRows(dg))
                    {
                        e = MeldaBex.ElementUtils.CollectorUtils.GetElement(doc, (int)r.Cells["Id"].Value);



                        if (e.Category != null)
                        {
                            elements.Add(e);
                            if (category == null)
                            {
                                category = e.Category;
                            }
                            else
                            {
                                if (category.Id != e.Category.Id)
                                    return false;
                            }
                        }
                    }


                    if (category != null)
                    {
                        parameterName = InstaceTextParametersGetter.GetTextParameter(doc, category, "SortMark");
                        return true;
                    }


                   

                    return false;
                }
              

            }

            catch
            {
                // Any exception, for example from a missing "Id" column or an invalid id, makes
                // the method return false.
                return false;
            }


            // Reached only when none of the selection branches applies.
            return false;
        }


        
    }

}
