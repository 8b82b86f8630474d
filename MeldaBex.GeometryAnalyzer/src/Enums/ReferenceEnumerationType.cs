using System;
using System.CodeDom.Compiler;

namespace MeldaBex.GeometryAnalyzer.Enums
{
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    public enum ReferenceEnumerationType {
        
        /// <remarks/>
        Qmin,
        
        /// <remarks/>
        Qmax,
    }
    
}
