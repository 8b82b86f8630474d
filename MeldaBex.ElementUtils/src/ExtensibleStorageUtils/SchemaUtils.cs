using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace MeldaBex.ElementUtils.ExtensibleStorageUtils
{
    public static class SchemaUtils
    {
        /// <summary>The schema of that name that one of the elements holds a valid entity of; null when none does.</summary>
        public static Schema GetSchemaByNameAndValidEntityByElements(string schemaName, List<Element> elements)
        {
            return Schema.ListSchemas().Where(s => s.SchemaName == schemaName)
                .FirstOrDefault(s => elements.Any(e => e.GetEntity(s).IsValid()));
        }
    }
}
