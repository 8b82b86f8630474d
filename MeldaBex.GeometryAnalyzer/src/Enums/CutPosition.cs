using System;

namespace MeldaBex.GeometryAnalyzer.Enums
{
    /// <summary>
    /// Положение примыкания бруса к брусу, перекрытию или перегородке
    /// Разворачивается так как с торца к стене (доске)
    /// LEFT и RIGHT определяются при взгляде прямо на торец
    /// </summary>
    [Flags]
    public enum CutPosition
    {
        /// <summary>
        /// Because this is a flags enum, positions combine: for example, Left | Top gives 0x11.
        /// </summary>
        None = 0, // индикация ошибки
        /// <summary>
        /// No position appears when a cut's value is zero.
        /// </summary>
        Left = 0x1,
        Right = 0x2,
        Front = 0x4,
        Back = 0x8,
        Top = 0x10,
        Bottom = 0x20
    };

}
