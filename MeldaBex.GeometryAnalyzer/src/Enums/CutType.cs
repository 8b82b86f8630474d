namespace MeldaBex.GeometryAnalyzer.Enums
{
    public enum CutType
    {
        /// <summary>
        /// Default value for an unset cut.
        /// </summary>
        Undifiend,
        StartCut, // распил торца
        EndCut, // распил торца
        Cut, // распил, подрезка для стыковки
        SlantwiseCut, // косой срез
        RoundHole, // круглое отверстие
        RectangularHole, // прямоугольное отверстие
        RoundOpening, // круглый проем
        RectangularOpening, // прямоугольный проем
        /// <summary>
        /// Cuts from here down are shapes or markings, not end cuts.
        /// </summary>
        SeatCut, // врез
        Housing, // полая четверть
        BirdsMouth, // косой прируб
        Mortise, // паз
        MortiseRadius, // паз с радиусом
        TextMarking, // строка текста
        AlongSideCut, // подрезка вдоль стороны
        ValleyRafterBirdsmouth, // косой прируб стропила ендовы
        HipRafterBirdsmouth,     // косой прируб стропила конька
        /// <summary>
        /// Made by a neighbouring board, as a secondary cut.
        /// </summary>
        VCut, // вырез в виде латинской V (по посторонней доске, вторичная вырезка)
        DovtailTenon, // хвост ласточкина
        DovtailMortise, // гнездо ласточкина
        ProfileOpening,
    };

}
