using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using MeldaBex.Utilities;
using MeldaBex.Utilities.AppDomainUtils;

namespace MeldaBex.Revit.Extentions.Utilities
{
    /// <summary>
    /// Shared parameters the add-in creates itself, kept in its own shared parameter file in the
    /// add-in's data folder.
    /// </summary>
    public static class SharedParameters
    {
        /// <summary>One parameter to create and the categories to bind it to.</summary>
        public class Definition
        {
            public Definition(string name, ParameterType parameterType, CategorySet categories, BuiltInParameterGroup group, bool typeBinding, bool hidden)
            {
                Name = name;
                ParameterType = parameterType;
                Categories = categories;
                Group = group;
                TypeBinding = typeBinding;
                Hidden = hidden;
            }

            public string Name { get; }
            public ParameterType ParameterType { get; }
            public CategorySet Categories { get; }
            public BuiltInParameterGroup Group { get; }
            /// <summary>Bound to the categories' types instead of their instances.</summary>
            public bool TypeBinding { get; }
            public bool Hidden { get; }
        }

        /// <summary>
        /// Creates the definitions the group of the file does not have yet and binds each to its
        /// categories; a definition bound already keeps its binding unless reInsertExisting. The
        /// application's shared parameter file is the add-in's one while this runs, and again
        /// afterwards only with keepAsApplicationFile. Failures are shown only with showMessages.
        /// </summary>
        public static void CreateSharedParametersNew(Document doc, string fileName, string groupName, Dictionary<string, Definition> definitions,
            bool showMessages, bool useTransaction, bool reInsertExisting, bool overwriteFile, bool deleteFileAfter, bool keepAsApplicationFile)
        {
            Application app = doc.Application;
            string previousFile = app.SharedParametersFilename;
            string path = ApplicationData.GetFileNameInToolsFolder(fileName, overwriteFile);
            var transaction = useTransaction ? new Transaction(doc, "Shared parameters") : null;
            try
            {
                if (!File.Exists(path))
                    File.WriteAllText(path, "");
                app.SharedParametersFilename = path;
                DefinitionFile file = app.OpenSharedParameterFile();
                DefinitionGroup group = file.Groups[groupName] ?? file.Groups.Create(groupName);

                transaction?.Start();
                foreach (Definition d in definitions.Values)
                {
                    Autodesk.Revit.DB.Definition definition = group.Definitions[d.Name]
                        ?? group.Definitions.Create(new ExternalDefinitionCreationOptions(d.Name, d.ParameterType) { Visible = !d.Hidden });
                    ElementBinding binding = d.TypeBinding ? (ElementBinding)new TypeBinding(d.Categories) : new InstanceBinding(d.Categories);
                    if (!doc.ParameterBindings.Insert(definition, binding, d.Group) && reInsertExisting)
                        doc.ParameterBindings.ReInsert(definition, binding, d.Group);
                }
                transaction?.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null && transaction.HasStarted())
                    transaction.RollBack();
                if (showMessages)
                    MessageBoxUtilities.ShowTextError(ex.Message);
            }
            finally
            {
                transaction?.Dispose();
                if (!keepAsApplicationFile)
                    app.SharedParametersFilename = previousFile;
                if (deleteFileAfter)
                    InputOutputUtilities.DeleteFile(path);
            }
        }
    }
}
