using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MeldaBex.ElementExtentions.StorageClasses.CNC.DataClasses
{
    public class CncCommandInfo : INotifyPropertyChanged
    {
        CncCommand command;
        /// <summary>
        /// Starts as an empty string rather than null, so an object built with the parameterless
        /// constructor has a non-null code until one is assigned.
        /// </summary>
        string commandCode = "";
        double dimensionFromStartEnd;
        double commandLength;
        double commandTolerance;

        /// <summary>
        /// Leaves Command at the default of its type and all three distances at zero.
        /// </summary>
        public CncCommandInfo()
        {
        }
        /// <summary>
        /// Stores every argument as given, with no range or null checks, so a null code or a
        /// negative distance is kept unchanged.
        /// </summary>
        public CncCommandInfo(CncCommand command, string commandCode, double dimensionFromStartEnd, double commandLength, double commandTolerance)
        {
            this.command = command;
            this.commandCode = commandCode;
            this.dimensionFromStartEnd = dimensionFromStartEnd;
            this.commandLength = commandLength;
            this.commandTolerance = commandTolerance;
        }

        /// <summary>
        /// The command that will be performed
        /// </summary>
        public CncCommand Command 
        {
            get => command;
            set { command = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// The code of the command that will be performed
        /// </summary>
        public string CommandCode
        {
            get => commandCode;
            set { commandCode = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// The distance along the duct length at which the command will be executed
        /// </summary>
        public double DimensionFromStartEnd
        {
            get => dimensionFromStartEnd;
            set { dimensionFromStartEnd = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Allowed deviation for this command.
        /// </summary>
        public double CommandTolerance
        {
            get => commandTolerance;
            set { commandTolerance = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// The length of the command (for commands like raceway)
        /// </summary>
        public double CommandLength
        {
            get => commandLength;
            set { commandLength = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Event updated when any property updated
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
