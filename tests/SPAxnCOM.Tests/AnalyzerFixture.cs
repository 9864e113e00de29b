using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using Microsoft.Win32;
using NAudio.Wave;
using SPAxnCOMwrapSC;
using Xunit;
using Xunit.Sdk;

namespace SPAxnCOM.Tests
{
    // One AnalyzerSC, Init()ed once for the whole run: Init() starts one SPAxnCOMservSC.exe beside the registered dll.
    public class AnalyzerFixture : IDisposable
    {
        public IAnalyzerSC Analyzer { get; } = new AnalyzerSC();
        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "SPAxnCOM.Tests." + Guid.NewGuid().ToString("N"));
        readonly string logFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"SpectraPLUS_SC\Log");
        /// <summary>
        /// Set only when the log folder did not exist before the run, so Dispose never deletes a
        /// folder that was already there.
        /// </summary>
        readonly bool createdLogFolder;
        /// <summary>
        /// Length of the log before this run. Log() starts reading here, so entries from earlier
        /// runs cannot satisfy an assertion.
        /// </summary>
        readonly long logStart;

        public AnalyzerFixture()
        {
            createdLogFolder = !Directory.Exists(logFolder);
            Directory.CreateDirectory(logFolder);
            logStart = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
            Directory.CreateDirectory(Dir);
            Analyzer.Init();
        }

        public string LogFile => Path.Combine(logFolder, "COM_API_ErrorLog.txt");

        public static string ServerExe
        {
            get
            {
                // The CodeBase under this CLSID is a file URI. LocalPath turns it into a path, and
                // the server exe is looked for in that directory.
                var key = Registry.ClassesRoot.OpenSubKey(@"CLSID\{17C32AD1-604B-451A-8904-073B245358F6}\InprocServer32");
                return Path.Combine(Path.GetDirectoryName(new Uri((string)key.GetValue("CodeBase")).LocalPath), "SPAxnCOMservSC.exe");
            }
        }

        // what this run wrote to the log; the last call must have had a reply, so that the server has logged what came before
        public string Log()
        {
            // ReadWrite sharing is needed because the server still holds the log open for writing
            // while tests read it.
            using (var stream = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = logStart;
                return new StreamReader(stream).ReadToEnd();
            }
        }

        // the analyzer as a test wants to find it: no file open, generator stopped, default sizes
        public IAnalyzerSC Fresh()
        {
            // Tests share one Analyzer, and xUnit runs a collection's tests one after another.
            // Each test therefore first undoes what others may have left, such as the calibration
            // that CalibrationAndCompensation enables.
            Analyzer.FileClose();
            Analyzer.StopGenerator();
            Analyzer.SetSamplingRate(48000);
            Analyzer.SetFFTsize(1024);
            Analyzer.SetNumChannels(2);
            Analyzer.DisableCalibration(1);
            return Analyzer;
        }

        // writes a 32-bit float WAV file, sample(channel, index), and returns its path
        public string Wav(string name, int count, Func<int, int, float> sample, int channels = 1, int rate = 48000)
        {
            string path = Path.Combine(Dir, name);
            // Samples are interleaved frame by frame, and count is per channel. The writer must be
            // disposed before the header sizes are written.
            using (var writer = new WaveFileWriter(path, WaveFormat.CreateIeeeFloatWaveFormat(rate, channels)))
                for (int i = 0; i < count; i++)
                    for (int c = 0; c < channels; c++)
                        writer.WriteSample(sample(c, i));
            return path;
        }

        public static float Sine(double hz, double amplitude, int i, int rate = 48000) => (float)(amplitude * Math.Sin(2 * Math.PI * hz * i / rate));

        /// <summary>
        /// The private field sender is read by name. If it is renamed, GetField returns null and
        /// Dispose throws.
        /// </summary>
        public void Dispose()
        {
            // the client disconnects: the server ends with it
            ((Socket)typeof(AnalyzerSC).GetField("sender", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Analyzer))?.Close();
            Directory.Delete(Dir, true);
            if (createdLogFolder)
            {
                // The server ends once the socket closes; this pause gives it time to let go of
                // its log before the folder is deleted.
                System.Threading.Thread.Sleep(500);
                Directory.Delete(logFolder, true);
            }
        }
    }

    // runs a test as a client in a locale whose decimal separator is a comma
    public class CommaDecimalsAttribute : BeforeAfterTestAttribute
    {
        CultureInfo culture;

        public override void Before(MethodInfo methodUnderTest)
        {
            culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        }

        public override void After(MethodInfo methodUnderTest) => CultureInfo.CurrentCulture = culture;
    }

    /// <summary>
    /// The name must match [Collection("analyzer")] on the test classes, or they will not share one
    /// AnalyzerFixture.
    /// </summary>
    [CollectionDefinition("analyzer")]
    public class AnalyzerCollection : ICollectionFixture<AnalyzerFixture>
    {
    }
}
