/*
 * Plain data holders for waveform display: a live line sample with its offset, recorded samples
 * that also carry blanking, zero and threshold levels, recorded threshold samples, and a container
 * that groups both recorded series under one timestamp. They hold no logic; callers fill and read
 * the properties directly.
 */
using System;
using System.Collections.ObjectModel;

namespace LMTxxx_WaveformUIP.Control
{
    /// <summary>
    /// Waveform Line Data
    /// </summary>
    public class WaveformLineData
    {
        public double LineData { get; set; }
        public double WaveformOffset { get; set; }
    }

    /// <summary>
    /// Recorded_Waveform_Data
    /// </summary>
    public class RecordedWaveformData
    {
        /// <summary>
        /// Stored as a string, unlike the DateTime field in RecordedWFDataCollection, so no parsing
        /// or formatting happens here.
        /// </summary>
        public string DateTime { get; set; }
        public double RecordedLineData { get; set; }
        public double RecordedWaveformOffset { get; set; }
        public double Blanking { get; set; }
        public double ZeroLine { get; set; }
        public double ThresholdLine { get; set; }
    }

    /// <summary>
    /// Recorded_Threshold_Data
    /// </summary>
    public class RecordedThresholdData
    {
        public string ThDateTime { get; set; }
        public double ThRecordedLineData { get; set; }
        public double ThRecordedWaveformOffset { get; set; }
    }

    /// <summary>
    /// Recorded Waveform Data Collection
    /// </summary>
    public class RecordedWFDataCollection
    {
        public DateTime CurrentDateTime;
        /// <summary>
        /// These are public fields with no initializer, so both collections stay null until a
        /// caller assigns them. ObservableCollection raises change notifications when items are
        /// added or removed.
        /// </summary>
        public ObservableCollection<RecordedWaveformData> RecWfDatas;
        public ObservableCollection<RecordedThresholdData> RecThresholdData;
    }
}
