namespace MeldaBex.Revit.ExcelReader.Utils
{
    /// <summary> Generic interface for an Argument class. </summary>
    /// <typeparam name="T"> Encapsulated type. </typeparam>
    internal interface IArgument<T>
    {
        /// <summary> The encapsulated value. </summary>
        T Value { get; }
    }
}
