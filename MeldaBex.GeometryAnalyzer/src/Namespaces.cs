// Namespaces the part's files import that hold nothing the part uses; they only have to exist.
namespace MeldaBex.CommonControls.Filtering.FilterComponents { }
namespace MeldaBex.CommonControls.coreProcedures.JSONLogTracker { }
namespace MeldaBex.CommonControls.coreProcedures.UnitManager { }
namespace MeldaBex.CommonControls.coreProcedures.GeometryAnalyser { }
namespace MeldaBex.JSONLogTracker { }
namespace MeldaBex.Structures.Enums { }
namespace MeldaBex.Structures.ValueObjects { }
namespace MeldaBex.GeometryAnalyzer.Helpers { }
namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutsHandlers.CutCalculators { }
