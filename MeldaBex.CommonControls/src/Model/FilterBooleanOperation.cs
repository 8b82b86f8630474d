using System;

namespace MeldaBex.CommonControls.Model
{
    /// <summary>
    /// Boolean operations that are used in the 
    /// composition filters
    /// </summary>
    public enum FilterBooleanOperation
    {
        /// <summary>
        /// And needs every filter to pass, while Or needs at least one to pass.
        /// </summary>
        And, 
        Or
    }
}
