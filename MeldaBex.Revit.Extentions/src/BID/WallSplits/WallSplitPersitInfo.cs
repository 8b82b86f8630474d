/*
 * Data record for one split wall end, stored as a value in the XML-serialized dictionary; walls
 * are kept by string ids, and an empty SplittedWallAfterGapUID marks an end with no wall beyond
 * the gap.
 */
namespace MeldaBex.Revit.Extentions.BID.WallSplits
{
    public class WallSplitPersitInfo
    {
        #region Attributes
        private string _originalWallUID;
        private string _wallUID;
        private double _gapDistance;
        private string _splittedWallAfterGapUID;
        #endregion 

        #region Constructor
        /// <summary>
        /// The parameterless constructor lets deserialization create the object before filling its
        /// properties.
        /// </summary>
        public WallSplitPersitInfo( )
        {
              
        }

        #endregion

        #region Properties

        public string OriginalWallUID
        {
            get { return _originalWallUID; }
            set { _originalWallUID = value; }
        }
        public string WallUID
        {
            get { return _wallUID; }
            set { _wallUID = value; }
        }

        public double GapDistance
        {
            get { return _gapDistance; }
            set { _gapDistance = value; }
        }

        public string SplittedWallAfterGapUID
        {
            get { return _splittedWallAfterGapUID; }
            set { _splittedWallAfterGapUID = value; }
        }

        #endregion 

    }
}
