using System;
using System.IO;
using SPAxnCOMwrapSC;

namespace SPAxnCOMexample
{
    // Plays a COM client: creates AnalyzerSC, Init()s it, opens the WAV file named on the command line
    // and prints what a few calls return.
    class Program
    {
        static void Main(string[] args)
        {
            IAnalyzerSC analyzer = new AnalyzerSC();
            analyzer.Init();
            analyzer.FileOpen(Path.GetFullPath(args[0]));

            analyzer.GetTotalFileSamples(out uint samples);
            analyzer.GetTotalFileTime(out float seconds);
            analyzer.GetPeakFrequency(1, out float peakHz);
            analyzer.GetPeakAmplitude(1, out float peakDb);
            float[] frequencies = null, spectrum = null;
            analyzer.GetSpectrum(1, ref frequencies, ref spectrum);

            Console.WriteLine(string.Format("Total samples: {0}", samples));
            Console.WriteLine(string.Format("Total time: {0} s", seconds));
            Console.WriteLine(string.Format("Peak, channel 1: {0} Hz, {1} dB", peakHz, peakDb));
            for (int i = 0; i < Math.Min(5, spectrum.Length); i++)
                Console.WriteLine(string.Format("Spectrum: {0} Hz, {1} dB", frequencies[i], spectrum[i]));
        }
    }
}
