/*
 * Reads each frame file given on the command line as a list of integers, draws it with
 * WaveformUtility, prints the point count with the first and last points, and records the frame.
 * After all frames, it saves the recorded frames to the last argument as a CSV. It then plays that
 * CSV back frame by frame and steps back once. Playback relies on two static members of
 * WaveformUtility, RecordNumberPlaying and PlayingRecordWf, so the counter is reset to zero before
 * the file is opened.
 */
using System;
using System.IO;
using System.Linq;
using LMTxxx_WaveformUIP.Control;

namespace WaveformExample
{
    /// <summary>
    /// Draws and records each frame file's 110 device samples, saves the frames to a CSV, plays
    /// it back frame by frame and steps back one frame.
    /// Usage: WaveformExample.exe FRAME_FILE... OUT_CSV
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The last argument is always taken as the CSV, so fewer than two arguments would
            // leave no frame file to read.
            if (2 > args.Length)
            {
                Console.Error.WriteLine("Usage: WaveformExample.exe FRAME_FILE... OUT_CSV");
                return 1;
            }

            // Example scale: the first point at 0 m, 0.1 m between points.
            WaveformUtility utility = new WaveformUtility { WfOffset = 0.0, WfIncrement = 0.1 };
            string outCsv = args[args.Length - 1];

            foreach (string frameFile in args.Take(args.Length - 1))
            {
                // Spaces, commas, tabs and line breaks all separate values, and empty entries are
                // dropped, so "1, 2\n3" gives [1, 2, 3]; int.Parse throws on any other token.
                utility.WaveformSignalDtm = File.ReadAllText(frameFile)
                    .Split(new[] { ' ', ',', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(int.Parse).ToList();
                utility.DrawWaveformCurve();
                // First() and Last() throw on an empty list, so a frame file with no numbers stops
                // the program here.
                WaveformLineData first = utility.WaveformListData.First();
                WaveformLineData last = utility.WaveformListData.Last();
                Console.WriteLine("{0}: {1} points, first ({2:0.###}, {3:0.####}), last ({4:0.###}, {5:0.####})", frameFile,
                                  utility.WaveformListData.Count, first.WaveformOffset, first.LineData,
                                  last.WaveformOffset, last.LineData);
                utility.RecordWaveform(false);
            }

            utility.RecordWfDataToCsvToPlayback(outCsv);
            Console.WriteLine("Saved {0} frames to {1}", utility.RecordedWFCollection.Count, outCsv);

            WaveformUtility.RecordNumberPlaying = 0;
            utility.PlayRecorededWaveform(outCsv);
            // The first call shows frame 1 and sets PlayingRecordWf; the loop then goes on until a
            // call finds no further frame and clears the flag.
            utility.PlayRecordedWaveformCurve();
            while (WaveformUtility.PlayingRecordWf)
            {
                Console.WriteLine("Playing frame {0}: {1} points", WaveformUtility.RecordNumberPlaying, utility.WaveformListData.Count);
                utility.PlayRecordedWaveformCurve();
            }

            // The message is printed only when the step back returns true.
            if (utility.ReverseRecordedWaveformCurve())
            {
                Console.WriteLine("Stepped back to frame {0}: {1} points", WaveformUtility.RecordNumberPlaying, utility.WaveformListData.Count);
            }
            return 0;
        }
    }
}
