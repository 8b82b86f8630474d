namespace MeldaBex.Revit.ExcelReader.Utils
{
    /// <summary>
    /// Generic class that encapsulates a single argument value.
    /// </summary>
    /// <typeparam name="T"> Encapsulated type. </typeparam>
    internal class Argument<T> : IArgument<T>
    {
        T _value;
        public Argument(T value)
        {
            this._value = value;
        }
        /// <summary>
        /// Explicit implementation, so Value is reachable only through an IArgument&lt;T&gt;
        /// reference.
        /// </summary>
        T IArgument<T>.Value
        {
            get { return this._value; }
        }
    }
}
