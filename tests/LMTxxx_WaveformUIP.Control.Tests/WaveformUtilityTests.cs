/*
 * Tests drawing, recording, saving to CSV, playback and stepping on one WaveformUtility per test.
 * With offset 2.0, increment 0.5 and MinYAxis -1.0, point i is expected at x = 2.0 + 0.5·i and y =
 * sample·0.011765 − 1.0. Each frame holds 110 consecutive samples. RecordTwoFramesAndPlay records
 * two frames that differ in samples and in their blanking, threshold and zero lines. It then draws
 * a live frame, saves and opens the CSV, and AssertFrameShown checks that a frame and its lines
 * come back intact.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace LMTxxx_WaveformUIP.Control.Tests
{
    /// <summary>
    /// The playback flag and frame number are static, so these tests run one after the other.
    /// </summary>
    public class WaveformUtilityTests
    {
        /// <summary>
        /// MinYAxis shows up as the −1.0 term of the expected levels: sample 10 gives 10·0.011765 −
        /// 1.0 = −0.88235.
        /// </summary>
        private readonly WaveformUtility _Utility = new WaveformUtility { WfOffset = 2.0, WfIncrement = 0.5, MinYAxis = -1.0 };

        private static List<int> Samples(int first)
        {
            // Gives first, first+1, ... first+109: 110 values.
            return Enumerable.Range(first, 110).ToList();
        }

        private void DrawAndRecord(List<int> samples, double blanking, double threshold, double zero)
        {
            // The lines are set before drawing and recording, so each recorded frame carries its
            // own values.
            _Utility.Blanking = blanking;
            _Utility.ThresholdLine = threshold;
            _Utility.ZeroLine = zero;
            _Utility.WaveformSignalDtm = samples;
            _Utility.DrawWaveformCurve();
            _Utility.RecordWaveform(false);
        }

        private string RecordTwoFramesAndPlay()
        {
            DrawAndRecord(Samples(0), 1.5, 2.5, 0.5);
            DrawAndRecord(Samples(100), 3.5, 4.5, 0.75);
            // The live display goes on after recording.
            _Utility.Blanking = 9.0;
            // These live values are expected back once playback ends, which tells them apart from
            // the recorded ones.
            _Utility.ThresholdLine = 8.0;
            _Utility.DrawWaveformCurve();

            // A time of recording that the time of saving cannot match.
            _Utility.RecordedWFCollection[1].RecWfDatas[0].DateTime = "2026-01-02 03:04:05";

            // GetTempFileName creates an empty file, which the save then fills.
            string file = Path.GetTempFileName();
            _Utility.RecordWfDataToCsvToPlayback(file);
            // The frame counter is static, so it is reset before every playback.
            WaveformUtility.RecordNumberPlaying = 0;
            _Utility.PlayRecorededWaveform(file);
            return file;
        }

        private void AssertFrameShown(int firstSample, double blanking, double threshold, double zero)
        {
            Assert.Equal(110, _Utility.WaveformListData.Count);
            // For first sample 100: 100·0.011765 − 1.0 = 0.1765, checked to 9 decimal places.
            Assert.Equal(firstSample * 0.011765 - 1.0, _Utility.WaveformListData[0].LineData, 9);
            // The last point lies at 2.0 + 109·0.5 = 56.5.
            Assert.Equal(2.0 + 109 * 0.5, _Utility.WaveformListData[109].WaveformOffset, 9);
            Assert.Equal(blanking, _Utility.Blanking);
            Assert.Equal(threshold, _Utility.ThresholdLine);
            Assert.Equal(zero, _Utility.ZeroLine);
        }

        [Fact]
        public void DrawGivesOnePointPerSample()
        {
            _Utility.WaveformSignalDtm = Samples(10);

            _Utility.DrawWaveformCurve();

            Assert.Equal(110, _Utility.WaveformListData.Count);
            for (int index = 0; index < 110; index++)
            {
                Assert.Equal(2.0 + index * 0.5, _Utility.WaveformListData[index].WaveformOffset, 9);
                Assert.Equal((10 + index) * 0.011765 - 1.0, _Utility.WaveformListData[index].LineData, 9);
            }

            // An empty sample list is expected to give no points.
            _Utility.WaveformSignalDtm = new List<int>();
            _Utility.DrawWaveformCurve();
            Assert.Empty(_Utility.WaveformListData);
        }

        [Fact]
        public void RecordedFramesPlayBackFromTheCsv()
        {
            string file = RecordTwoFramesAndPlay();

            Assert.Equal(2, _Utility.recordedWFFrameCount);
            string[] rows = File.ReadAllLines(file);
            // The first field of the second line is expected to keep the time set on frame 1, not
            // the time of saving.
            Assert.Equal("2026-01-02 03:04:05", rows[1].Split(',')[0]);

            _Utility.PlayRecordedWaveformCurve();
            Assert.True(WaveformUtility.PlayingRecordWf);
            AssertFrameShown(0, 1.5, 2.5, 0.5);

            // The second call moves to frame 2, so the line number is expected to be 2.
            _Utility.PlayRecordedWaveformCurve();
            Assert.Equal(2, _Utility.recordWFLineNumber);
            AssertFrameShown(100, 3.5, 4.5, 0.75);

            // A call past the last frame is expected to clear the curve, restore the live lines,
            // stop playback and report no issue.
            _Utility.PlayRecordedWaveformCurve();
            Assert.Empty(_Utility.WaveformListData);
            Assert.Equal(9.0, _Utility.Blanking);
            Assert.Equal(8.0, _Utility.ThresholdLine);
            Assert.False(WaveformUtility.PlayingRecordWf);
            Assert.False(_Utility.issuePlayingRecordWf);

            string badFile = Path.GetTempFileName();
            // "noise" stands where a number is expected, so playback is expected to set
            // issuePlayingRecordWf and stop.
            File.WriteAllText(badFile, "now,1,noise,2,0,0,0,\n");
            WaveformUtility.RecordNumberPlaying = 0;
            _Utility.PlayRecorededWaveform(badFile);
            _Utility.PlayRecordedWaveformCurve();
            Assert.True(_Utility.issuePlayingRecordWf);
            Assert.False(WaveformUtility.PlayingRecordWf);
        }

        [Fact]
        public void SteppingMovesOneFrameForwardAndBack()
        {
            string file = RecordTwoFramesAndPlay();
            _Utility.PlayRecordedWaveformCurve();

            Assert.True(_Utility.ForwardRecordedWaveformCurve());
            AssertFrameShown(100, 3.5, 4.5, 0.75);
            // Frame 2 is the last, so a further step forward is expected to return false.
            Assert.False(_Utility.ForwardRecordedWaveformCurve());

            Assert.True(_Utility.ReverseRecordedWaveformCurve());
            // Stepping back from frame 2 shows the first frame, numbered 1.
            Assert.Equal(1, WaveformUtility.RecordNumberPlaying);
            AssertFrameShown(0, 1.5, 2.5, 0.5);

            // Once another file plays, no reader holds the first one open.
            _Utility.PlayRecorededWaveform(Path.GetTempFileName());
            // WriteAllText throws an IOException while the file is still held open, which would
            // fail the test.
            File.WriteAllText(file, string.Empty);
        }
    }
}
