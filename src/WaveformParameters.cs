using System;
using System.Windows;

namespace LMTxxx_WaveformUIP.Control
{
    /// <summary>
    /// Plain holder for the waveform settings. No property checks its range or unit, so every value
    /// starts at 0 and keeps whatever is assigned. Any limits have to be enforced by the code that
    /// fills it.
    /// </summary>
    public class WaveformParameters
    {
        /// <summary>
        /// Blanking Length
        /// </summary>
        public double Blanking { get; set; }

        /// <summary>
        /// Threshold
        /// </summary>
        public double Threshold { get; set; }

        /// <summary>
        /// Pulse Width
        /// </summary>
        public double PulseWidth { get; set; }

        /// <summary>
        /// Horizontal Scale
        /// </summary>
        public int HorizontalScale { get; set; }

        /// <summary>
        /// Distance Unit
        /// </summary>
        public int DistanceUnitVal { get; set; }

        /// <summary>
        /// Value of Level or Object 
        /// </summary>
        public double LevelObjValue0 { get; set; }

        /// <summary>
        /// Interface Object Value
        /// </summary>
        public double InterfaceObjValue0 { get; set; }

        /// <summary>
        /// Waveform Start
        /// </summary>
        public double WaveformStart { get; set; }

        /// <summary>
        /// Signal Polarity
        /// </summary>
        public int SignalPolarity { get; set; }

        /// <summary>
        /// Position
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Gain
        /// </summary>
        public double GainVal { get; set; }

        /// <summary>
        /// Increment
        /// </summary>
        public double Increment { get; set; }

        /// <summary>
        /// Distance
        /// </summary>
        public double Distance { get; set; }

    }
}
