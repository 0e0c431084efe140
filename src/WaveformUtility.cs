/*
 * Turns device waveform samples into plot points, keeps recorded frames in memory, writes them to
 * a CSV file and plays that file back one frame at a time. DrawWaveformCurve converts the first
 * 110 entries of WaveformSignalDtm into WaveformListData. RecordWaveform converts the same samples
 * into a timestamped frame and adds it to RecordedWFCollection. RecordWfDataToCsvToPlayback writes
 * one line per recorded frame. PlayRecorededWaveform must open that file before
 * PlayRecordedWaveformCurve, ForwardRecordedWaveformCurve or ReverseRecordedWaveformCurve load a
 * line into WaveformListData. The playback position lives in the static RecordNumberPlaying and
 * PlayingRecordWf, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using uFdiUIP.Core.Device;


//==========================================================================
//  CLASS:  WaveformUtility
//--------------------------------------------------------------------------
///
/// <summary>
///    This control class will display the Monitor Waveform value  
/// </summary>
//==========================================================================
namespace LMTxxx_WaveformUIP.Control
{
    /// <summary>
    /// Control Class:: WaveformUtility
    /// </summary>
    public class WaveformUtility : DataControl, INotifyPropertyChanged
    {
        #region EVENTS
        /// <summary>
        /// Raised by every property setter in this class through OnPropertyChanged, so bindings to
        /// those properties refresh.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        #endregion //EVENTS

        #region MEMBER_VARIABLES

        /// <summary>
        /// X distance added between successive plotted points; WfOffset below is the X of the first
        /// point.
        /// </summary>
        public double WfIncrement;
        public int WFPosition;
        public int WFScaleResln;
        public int WFScaleReslnUnit;
        private int _emptyDistance;
        public double WfOffset = 0.0;

        //To hold the defect threshold values get from Device 
        public List<int> WaveformSignalDtm;
        public List<int> ThresholdLineDTm;
        public List<int> ThresholdXValue;
        public List<int> ThresholdYValue;

        /// <summary>
        /// Points bound to the plot; the drawing and playback methods clear it before refilling it.
        /// </summary>
        private ObservableCollection<WaveformLineData> _waveformListData;
        private ObservableCollection<RecordedWFDataCollection> _recWfDataCollection;

        /// <summary>
        /// X axis values 0 to 180, filled once in the constructor.
        /// </summary>
        public ObservableCollection<int> XAxis;
        /// <summary>
        /// Set when a playback step throws; cleared when playback reaches the end of the file.
        /// </summary>
        public bool issuePlayingRecordWf = false;
        public string playingRecWFErrorMsg = string.Empty;
        /// <summary>
        /// Reader for the file being played; its position is the next frame
        /// PlayRecordedWaveformCurve reads, and Forward and Reverse reopen it.
        /// </summary>
        StreamReader recordToPlayReader;
        /// <summary>
        /// Static, so all instances share it: true while a recorded frame is being shown.
        /// </summary>
        public static bool PlayingRecordWf;
        /// <summary>
        /// Static 1-based number of the last frame line loaded; PlayRecordedWaveformCurve, Forward
        /// and Reverse all move it, and nothing in this class resets it.
        /// </summary>
        public static int RecordNumberPlaying;
        public string RecordFilename = string.Empty;
        /// <summary>
        /// Frame number written into each CSV line while saving; during playback it takes the frame
        /// number field of the line just read.
        /// </summary>
        public int recordWFLineNumber = 0;
        /// <summary>
        /// Frame number from the last non-blank line of the file opened for playback, which is the
        /// frame count for a file written by RecordWfDataToCsvToPlayback.
        /// </summary>
        public int recordedWFFrameCount = 0;
        public double emptyzeroconfig;
        public bool isSavingWaveform = false;
        public int wfscalereslncode = -1;
        public List<int> SaveWaveformSignalDtm;

        private double _minYAxis;
        private double _maxYAxis;
        private bool stopWFCyclicTimer;
        private double _blanking;
        /// <summary>
        /// Blanking and threshold captured by DrawWaveformCurve and restored when playback reaches
        /// the end of the file.
        /// </summary>
        private double _blankingDeviceValue;
        private double _thresholdDeviceValue;
        private double _ThresholdLine;
        private double _ZeroLine;
        private string _WaveformSeriesTitle;

        #endregion // MEMBER_VARIABLES

        #region PROPERTIES
        /// <summary>
        /// This setter, like the other property setters below, raises PropertyChanged even when the
        /// new value equals the old one.
        /// </summary>
        public double MinYAxis
        {
            get
            {
                return _minYAxis;
            }
            set
            {
                _minYAxis = value;
                OnPropertyChanged("MinYAxis");
            }
        }
        public double MaxYAxis
        {
            get
            {
                return _maxYAxis;
            }
            set
            {
                _maxYAxis = value;
                OnPropertyChanged("MaxYAxis");
            }
        }
        public int EmptyDistance
        {
            get
            {
                return _emptyDistance;
            }
            set
            {
                _emptyDistance = value;
                OnPropertyChanged("EmptyDistance");

            }
        }
        public bool StopWFCyclicTimer
        {
            get
            {
                return stopWFCyclicTimer;
            }
            set
            {
                stopWFCyclicTimer = value;
                OnPropertyChanged("StopWFCyclicTimer");
            }
        }
        public double Blanking
        {
            get
            {
                return _blanking;
            }
            set
            {
                this._blanking = value;
                this.OnPropertyChanged("Blanking");
            }
        }


        public double ThresholdLine
        {
            get
            {
                return _ThresholdLine;
            }
            set
            {
                this._ThresholdLine = value;
                this.OnPropertyChanged("ThresholdLine");
            }
        }
        public double ZeroLine
        {
            get
            {
                return _ZeroLine;
            }
            set
            {
                this._ZeroLine = value;
                this.OnPropertyChanged("ZeroLine");
            }
        }
        public string WaveformSeriesTitle
        {
            get
            {
                return _WaveformSeriesTitle;
            }
            set
            {
                this._WaveformSeriesTitle = value;
                this.OnPropertyChanged("WaveformSeriesTitle");
            }
        }
        #endregion //PROPERTIES


        # region CONSTRUCTORS

        //==========================================================================
        // CONSTRUCTOR
        //--------------------------------------------------------------------------

        public WaveformUtility()
            : base()
        {
            _waveformListData = new ObservableCollection<WaveformLineData>();
            _recWfDataCollection = new ObservableCollection<RecordedWFDataCollection>();

            WaveformSignalDtm = new List<int>();
            ThresholdLineDTm = new List<int>();
            ThresholdXValue = new List<int>();
            ThresholdYValue = new List<int>();
            XAxis = new ObservableCollection<int>();
            SaveWaveformSignalDtm = new List<int>();

            // The bound is inclusive, so this adds 181 values, 0 through 180.
            for (int index = 0; index <= 180; index++)
            {
                XAxis.Add(index);
            }

        }

        #endregion CONSTRUCTORS

        //==========================================================================
        // FUNCTION: Cleanup
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    Releases the waveform collections when deactivated. 
        /// </summary>
        ///
        //==========================================================================
        public void CleanUp()
        {
            // Only these six fields are nulled; XAxis and SaveWaveformSignalDtm keep their lists.
            // The drawing, recording and playback methods use these collections without null
            // checks, so they throw if called after CleanUp unless the properties are assigned
            // again.
            _waveformListData = null;
            _recWfDataCollection = null;
            WaveformSignalDtm = null;
            ThresholdLineDTm = null;
            ThresholdXValue = null;
            ThresholdYValue = null;
        }
        #region PUBLIC FUNCTIONS
        public ObservableCollection<WaveformLineData> WaveformListData
        {
            get
            {
                return _waveformListData;
            }
            set
            {
                // Replacing the collection raises PropertyChanged; Add and Clear on the current
                // collection notify through the collection itself.
                _waveformListData = value;
                OnPropertyChanged("WaveformListData");
            }
        }
        public  ObservableCollection<RecordedWFDataCollection> RecordedWFCollection
        {
            get
            {
                return _recWfDataCollection;
            }
            set
            {
                _recWfDataCollection = value;
                OnPropertyChanged("RecordedWFCollection");
            }
        }
     

        /// <summary>
        /// Checked for null because the event has no handler until a binding or subscriber attaches
        /// one.
        /// </summary>
        protected void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
        //==========================================================================
        // FUNCTION: Draw WF Curve
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    To create waveform Curve
        /// </summary>
        //==========================================================================
        public void DrawWaveformCurve()
        {
            // Builds up to 110 points. The X of point n is WfOffset + n × WfIncrement: with
            // WfOffset 2 and WfIncrement 0.5, the points sit at 2, 2.5, 3 … 56.5.
            double waveformOffset;

            //To add first CHX value
            double firstX;

            //To update offset
            firstX = 0;
            waveformOffset = WfOffset;
            // To clear old value for next set       
            WaveformListData.Clear();
            // Keeps the live blanking and threshold so PlayRecordedWaveformCurve can put them back
            // when a playback ends.
            _blankingDeviceValue = Blanking;
            _thresholdDeviceValue = ThresholdLine;
            // To add signal point of 110 XDMS send to ui 
            for (int xloop = 0; xloop < 110; xloop++)
            {
                // While switch between WF graph only list to show default graph as wf just after communication error
                if (WaveformSignalDtm.Count <= 0)
                {
                    // With no samples the list stays empty after the Clear above, so no stale
                    // points remain on the plot.
                    return;
                }

                //To Load Y Value
                double chrValueDtm = WaveformSignalDtm[xloop] * 0.011765 + MinYAxis;

                //To Set WF Offset as above
                if (xloop == 0)
                {
                    // firstX is 0, so the first point keeps WfOffset unchanged.
                    waveformOffset = waveformOffset + firstX;
                }
                else
                {
                    waveformOffset = waveformOffset + WfIncrement;
                }

                if ((Double.IsNaN(waveformOffset)) || (Double.IsNaN(chrValueDtm)))
                {
                    // The offset has already advanced, so a NaN point leaves a gap and the later
                    // points keep their X positions.
                    continue;
                }
                WaveformLineData waveformLineData = new WaveformLineData();
                waveformLineData.LineData = chrValueDtm;
                waveformLineData.WaveformOffset = waveformOffset;

                WaveformListData.Add(waveformLineData);
             
            }

        }

        /// <summary>
        /// Captures the current 110 samples as one frame and adds it to RecordedWFCollection, using
        /// the same Y scaling and X spacing as DrawWaveformCurve. Each point also stores the
        /// current Blanking, ThresholdLine and ZeroLine so that playback can restore them.
        /// </summary>
        public void RecordWaveform(bool isSave)
        {
            double waveformOffset;
            double firstX;
            firstX = 0;
            waveformOffset = WfOffset;

            RecordedWFDataCollection recordedWFDataCollection = new RecordedWFDataCollection();
            recordedWFDataCollection.RecWfDatas = new ObservableCollection<RecordedWaveformData>();
            // RecThresholdData is created empty, and nothing in this method adds to it.
            recordedWFDataCollection.RecThresholdData = new ObservableCollection<RecordedThresholdData>();


            for (int xloop = 0; xloop < 110; xloop++)
            {
                // While switch between WF graph only list to show default graph as wf just after communication error
                if (WaveformSignalDtm.Count <= 0)
                {
                    // Returns before the frame is added, so an empty sample list records nothing.
                    return;
                }

                // Example: a sample of 100 with MinYAxis 0 gives 100 × 0.011765 = 1.1765.
                double chrValueDtm = WaveformSignalDtm[xloop] * 0.011765 + MinYAxis;
                //To Set WF Offset as above
                if (xloop == 0)
                {
                    waveformOffset = waveformOffset + firstX;
                }
                else
                {
                    waveformOffset = waveformOffset + WfIncrement;
                }
                RecordedWaveformData recordWfData = new RecordedWaveformData();
                if ((Double.IsNaN(waveformOffset)) || (Double.IsNaN(chrValueDtm)))
                {
                    // Skipped points are not stored, so a frame holding NaN points has fewer than
                    // 110 entries.
                    continue;
                }
                // Local culture format; the CSV writer writes this time as it is.
                recordWfData.DateTime = System.DateTime.Now.ToString();
                recordWfData.RecordedLineData = chrValueDtm;
                recordWfData.RecordedWaveformOffset = waveformOffset;
                recordWfData.Blanking = Blanking;
                recordWfData.ThresholdLine = ThresholdLine;
                recordWfData.ZeroLine = ZeroLine;
                
               recordedWFDataCollection.RecWfDatas.Add(recordWfData);
              
            }
            // Frame-level time, kept apart from the text timestamp of each point.
            recordedWFDataCollection.CurrentDateTime = DateTime.Now;
            RecordedWFCollection.Add(recordedWFDataCollection);
        }

        /// <summary>
        /// Writes each recorded frame as one line. Every point gives seven fields: time, frame
        /// number, Y value, X offset, blanking, threshold and zero, each followed by a comma. A
        /// full frame of 110 points gives 770 fields plus an empty one after the final comma, which
        /// is the layout the playback methods read.
        /// </summary>
        public void RecordWfDataToCsvToPlayback(string fileName)
        {
            try
            {
                StringBuilder strings = new StringBuilder();
                string frameLine = string.Empty;
                // Frames are numbered from 1, and every point of a frame carries the same number.
                recordWFLineNumber = 1;

                foreach (var signalData in RecordedWFCollection)
                {
                    foreach (var singleSet in signalData.RecWfDatas)
                    {
                        // The recorded time, in the local culture format. A culture whose date
                        // text contains a comma would shift every later field in the row.
                        var dateTime = singleSet.DateTime;
                        // Invariant culture keeps the decimal point a period, so commas only
                        // separate fields and the playback parse with the same culture reads the
                        // numbers back.
                        var lineData = singleSet.RecordedLineData.ToString(CultureInfo.InvariantCulture);
                        var waveformOffset = singleSet.RecordedWaveformOffset.ToString(CultureInfo.InvariantCulture);
                        var blanking = singleSet.Blanking.ToString(CultureInfo.InvariantCulture);
                        var threshold = singleSet.ThresholdLine.ToString(CultureInfo.InvariantCulture);
                        var zeroLine = singleSet.ZeroLine.ToString(CultureInfo.InvariantCulture);
                        frameLine = frameLine + dateTime + "," + recordWFLineNumber.ToString() + "," + lineData + "," + waveformOffset + "," + blanking + "," + threshold + "," + zeroLine + ",";
                    }
                    strings.Append(frameLine);
                    strings.AppendLine();
                    recordWFLineNumber++;
                    frameLine = string.Empty;
                }

                // The whole text is built in memory and written in one call, replacing any
                // existing file with that name.
                File.WriteAllText(fileName, strings.ToString());
            }
            catch (Exception ex)
            {
                // Any failure, such as a bad path, is only logged with its stack trace; the caller
                // is not told.
                _Log.Error("WaveformUtility :: RecordWfDataToCsvToPlayback : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stores the file name for Forward and Reverse, opens the playback reader and reads the
        /// frame count. It does not reset RecordNumberPlaying.
        /// </summary>
        public void PlayRecorededWaveform(string filename)
        {
            RecordFilename = filename;
             try
            {
                OpenRecordToPlayReader(filename);
                RecordCountforLabelNumber(filename);
            }
            catch (Exception ex)
            {
                // A missing or unreadable file, or a line whose second field is not an integer,
                // ends up here and is only logged.
                _Log.Error("WaveformUtility :: PlayRecorededWaveform : " + ex.Message);
            }

        }

        //==========================================================================
        // FUNCTION: OpenRecordToPlayReader
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    Releases the earlier playback reader and opens the file for playback.
        /// </summary>
        //==========================================================================
        private void OpenRecordToPlayReader(string file)
        {
            // Disposing the earlier reader closes its file before the next one is opened.
            if (null != recordToPlayReader)
            {
                recordToPlayReader.Dispose();
            }
            recordToPlayReader = new StreamReader(File.OpenRead(file));
        }

        private void RecordCountforLabelNumber(string file)
        {
            // Uses a separate reader, so counting leaves the playback reader at the start of the
            // file.
            using (StreamReader reader = new StreamReader(File.OpenRead(file)))
            {
                while (!reader.EndOfStream)
                {
                    var readingLine = reader.ReadLine();

                    if (!string.IsNullOrWhiteSpace(readingLine))
                    {
                        var lineWords = readingLine.Split(',');
                        // Overwritten for each line, so the value kept is from the last non-blank
                        // line; for a file of 5 frames written by this class it is 5.
                        recordedWFFrameCount = Convert.ToInt32(lineWords[1]);

                    }
                }
            }
        }

        /// <summary>
        /// Each call shows the next line from the playback reader and advances RecordNumberPlaying
        /// by one. At end of file it clears the plot, restores the values saved by
        /// DrawWaveformCurve, sets ZeroLine to 0 and ends playback.
        /// </summary>
        public void PlayRecordedWaveformCurve()
        {
            try
            {
                // Cleared before reading, so a line that fails to parse leaves the plot empty or
                // partly filled.
                WaveformListData.Clear();

                if (!recordToPlayReader.EndOfStream)
                {
                    RecordNumberPlaying++;
                    PlayingRecordWf = true;

                    var readingLine = recordToPlayReader.ReadLine();

                    // A blank line still counts in RecordNumberPlaying but shows an empty plot.
                    if (!string.IsNullOrWhiteSpace(readingLine))
                    {
                        var lineWords = readingLine.Split(',');
                        // Reads the 110 7-field groups of the line. Blanking, threshold and
                        // zero take the values of the last group read.
                        for (int i = 0; i < 770; i = i + 7)
                        {
                            WaveformLineData waveformLineData = new WaveformLineData();
                            // Field i+1 is the frame number, i+2 the Y value and i+3 the X offset;
                            // the time at field i is not read.
                            recordWFLineNumber = Convert.ToInt32(lineWords[i + 1]);
                            waveformLineData.LineData = Convert.ToDouble(lineWords[i + 2], CultureInfo.InvariantCulture);
                            waveformLineData.WaveformOffset = Convert.ToDouble(lineWords[i + 3], CultureInfo.InvariantCulture);

                            WaveformListData.Add(waveformLineData);

                            Blanking = Convert.ToDouble(lineWords[i + 4], CultureInfo.InvariantCulture);
                            ThresholdLine = Convert.ToDouble(lineWords[i + 5], CultureInfo.InvariantCulture);
                            ZeroLine = Convert.ToDouble(lineWords[i + 6], CultureInfo.InvariantCulture);


                        }
                    }
                }
                else
                {
                    WaveformListData.Clear();
                    Blanking = this._blankingDeviceValue;
                    ThresholdLine = this._thresholdDeviceValue;
                    ZeroLine = 0;
                    PlayingRecordWf = false;
                    issuePlayingRecordWf = false;

                }
            }
            catch (Exception)
            {
                // Any failure ends playback and raises the issue flag, including a call before
                // PlayRecorededWaveform opened a reader or a line with too few fields.
                PlayingRecordWf = false;
                issuePlayingRecordWf = true;
            }
        }
        public bool ForwardRecordedWaveformCurve()
        {
            int arrayNo = 0;
            WaveformListData.Clear();
            // RecordFilename comes from PlayRecorededWaveform; this open is outside any try, so a
            // missing file throws to the caller.
            OpenRecordToPlayReader(RecordFilename);

            while (!recordToPlayReader.EndOfStream)
            {
                var readingLine = recordToPlayReader.ReadLine();
                arrayNo++;
                if (arrayNo == (RecordNumberPlaying + 1))
                {
                    RecordNumberPlaying++;

                    if (!string.IsNullOrWhiteSpace(readingLine))
                    {
                        var lineWords = readingLine.Split(',');
                        for (int i = 0; i < 770; i = i + 7)
                        {
                            WaveformLineData waveformLineData = new WaveformLineData();
                            recordWFLineNumber = Convert.ToInt32(lineWords[i + 1]);
                            waveformLineData.LineData = Convert.ToDouble(lineWords[i + 2], CultureInfo.InvariantCulture);
                            waveformLineData.WaveformOffset = Convert.ToDouble(lineWords[i + 3], CultureInfo.InvariantCulture);
                            WaveformListData.Add(waveformLineData);

                            Blanking = Convert.ToDouble(lineWords[i + 4], CultureInfo.InvariantCulture);
                            ThresholdLine = Convert.ToDouble(lineWords[i + 5], CultureInfo.InvariantCulture);
                            ZeroLine = Convert.ToDouble(lineWords[i + 6], CultureInfo.InvariantCulture);

                        }
                    }
                    return true;
                }
            }
            // Past the last line the plot stays cleared, RecordNumberPlaying is unchanged and
            // false is returned.
            return false;
        }

        public bool ReverseRecordedWaveformCurve()
        {
            int arrayNo = 0;
            WaveformListData.Clear();
            OpenRecordToPlayReader(RecordFilename);

            while (!recordToPlayReader.EndOfStream)
            {
                var readingLine = recordToPlayReader.ReadLine();
                arrayNo++;
                if (arrayNo == (RecordNumberPlaying - 1))
                {
                    RecordNumberPlaying--;

                    if (!string.IsNullOrWhiteSpace(readingLine))
                    {
                        var lineWords = readingLine.Split(',');
                        for (int i = 0; i < 770; i = i + 7)
                        {
                            WaveformLineData waveformLineData = new WaveformLineData();
                            recordWFLineNumber = Convert.ToInt32(lineWords[i + 1]);
                            waveformLineData.LineData = Convert.ToDouble(lineWords[i + 2], CultureInfo.InvariantCulture);
                            waveformLineData.WaveformOffset = Convert.ToDouble(lineWords[i + 3], CultureInfo.InvariantCulture);
                            WaveformListData.Add(waveformLineData);

                            Blanking= Convert.ToDouble(lineWords[i + 4], CultureInfo.InvariantCulture);
                            ThresholdLine =Convert.ToDouble( lineWords[i + 5], CultureInfo.InvariantCulture);
                            ZeroLine= Convert.ToDouble(lineWords[i + 6], CultureInfo.InvariantCulture);
                        }
                    }
                    return true;
                }
            }
            // The reader is left at end of file here, so the next PlayRecordedWaveformCurve call
            // takes its end-of-playback branch.
            return false;
        }
        #endregion

    }

}
