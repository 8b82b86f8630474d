/*
 * Direction choice. Undifiend is first, so it is the default zero value.
 */
namespace MeldaBex.GeometryAnalyzer.Enums
{
    public enum SearchDirection
    {
        Undifiend,
        Left,
        Right
    };

}
