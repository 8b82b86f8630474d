// Namespaces the part's files import that hold nothing the part uses; they only have to exist.
namespace MeldaBex.CommonControls.Filtering.FilterComponents { }
