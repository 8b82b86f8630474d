using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.ValueProviders.Interfaces
{
    /// <summary>
    /// Interface that provides a value and a setter of a value
    /// </summary>
    /// <typeparam name="T">the type of object from which the value will be retrieved</typeparam>
    /// <typeparam name="TValue">the type of vale</typeparam>
    public interface IValueGeterAndSetter<T, TValue> : IValueProvider<T, TValue>, IValueSetter<T, TValue>
    {
        /// <summary>
        /// important property when the provider is for paramtrized elements
        /// </summary>
        IValueProvider<Element, Parameter> ParameterProvider { get; set; }
    }
}
