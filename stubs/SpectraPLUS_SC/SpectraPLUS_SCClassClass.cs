// Stand-in for SpectraPLUS-SC's automation server (Specplus.exe and its sound device), which is not here
// and not rebuilt. It plays the analyzer behind SPAxnCOMservSC: a WAV file, or the signal generator looped
// back to the input, analysed frame by frame. No windows, no sound output, no filters: those settings are
// only stored. WAV files through NAudio, the FFT through MathNet.Numerics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;
using NAudio.Wave;

namespace SpectraPLUS_SCAutomationLib
{
    public class SpectraPLUS_SCClassClass : SpectraPLUS_SCClass
    {
        const int MaxChannels = 16;
        const double Floor = -200;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        Dictionary<string, string> settings = new Dictionary<string, string>();
        float[][] signal; // the open file or the recording, per channel; null: the generator looped back
        float[][] clipboard;
        int fileRate;
        long pos;
        bool running, generatorOn, logging, triggering;
        DateTime? recordStart;
        double recordedSeconds;
        bool recording;
        int fftCount;
        uint triggerCount;
        ushort lineState;
        string metadata = string.Empty;
        int[] overloads = new int[MaxChannels + 1];
        double[] energy = new double[MaxChannels + 1], calOffset = new double[MaxChannels + 1];
        bool[] calOn = new bool[MaxChannels + 1], cleared = new bool[MaxChannels + 1];
        double[][] hold = new double[MaxChannels + 1][];
        Dictionary<string, string> overlays = new Dictionary<string, string>();
        List<string> thdRows = new List<string>();

        // settings and units

        void Set(string name, params object[] values) => settings[name] = string.Join(",", values.Select(v => Convert.ToString(v, Inv)));
        double Num(string name, double def) => settings.ContainsKey(name) ? double.Parse(settings[name], Inv) : def;
        int N => (int)Num("FFTsize", 1024);
        int Rate => signal != null ? fileRate : (int)Num("SamplingRate", 48000);
        int Channels => signal != null ? signal.Length : (int)Num("NumChannels", 2);
        int Ch(int ch) => ch >= 1 && ch <= Math.Min(Channels, MaxChannels) ? ch : 1;
        long Total => signal != null ? signal[0].Length : 0;
        uint ToSample(float seconds) => (uint)Math.Round(seconds * Rate);
        static IEnumerable<int> Sig(int channel_sig) => channel_sig == 1 || channel_sig == 2 ? new[] { channel_sig } : new[] { 1, 2 };
        static double Db10(double power) => Math.Max(10 * Math.Log10(power), Floor);
        static double Power(double db) => Math.Pow(10, db / 10);

        // the signal, the frame and the spectrum

        float Sample(int ch, long n)
        {
            // The looped-back generator always gives a sine at the stored level and frequency. The
            // stored signal type and multi-tone file are ignored, and channels above 2 reuse
            // channel 2's settings. The real SpectraPLUS-SC generator produces the selected signal
            // type.
            if (signal == null)
                return generatorOn ? (float)(Math.Pow(10, Num("GeneratorLevel" + Math.Min(ch, 2), -20) / 20) * Math.Sin(2 * Math.PI * Num("GeneratorFreq" + Math.Min(ch, 2), 1000) * n / Rate)) : 0;
            return n >= 0 && n < signal[ch - 1].Length ? signal[ch - 1][n] : 0;
        }

        float[] Frame(int ch) => Enumerable.Range(0, N).Select(i => Sample(Ch(ch), pos + i)).ToArray();

        /// <summary>
        /// The frame is transformed without a smoothing window and without averaging or overlap,
        /// whatever SetSmoothingWindow, SetAverageMode, SetAverageSize or SetOverlapPercentage
        /// stored. Each spectrum here comes from a single unwindowed frame, while the real analyzer
        /// applies those settings.
        /// </summary>
        Complex[] Fft(int ch)
        {
            var x = Frame(ch).Select(v => new Complex(v, 0)).ToArray();
            Fourier.Forward(x, FourierOptions.Matlab);
            return x.Take(N / 2).Select(c => c * 2 / N).ToArray();
        }

        double Hz(int k) => (double)k * Rate / N;
        int Bin(double hz) => Math.Max(0, Math.Min(N / 2 - 1, (int)Math.Round(hz * N / Rate)));
        double Cal(int ch) => calOn[Ch(ch)] ? calOffset[Ch(ch)] : 0;

        double[] Amp(int ch, bool calibrated = true) =>
            cleared[Ch(ch)] ? Enumerable.Repeat(Floor, N / 2).ToArray()
            : Fft(ch).Select(c => Math.Max(20 * Math.Log10(c.Magnitude), Floor) + (calibrated ? Cal(ch) : 0)).ToArray();

        double[] Held(int ch) => hold[Ch(ch)] ?? Enumerable.Repeat(Floor, N / 2).ToArray();

        void Analyse()
        {
            fftCount++;
            for (int ch = 1; ch <= Math.Min(Channels, MaxChannels); ch++)
            {
                cleared[ch] = false;
                var frame = Frame(ch);
                var amp = Amp(ch);
                hold[ch] = hold[ch] == null || hold[ch].Length != amp.Length ? amp : hold[ch].Zip(amp, (h, a) => Math.Max(h, a)).ToArray();
                overloads[ch] += frame.Count(v => Math.Abs(v) >= 1);
                energy[ch] += frame.Sum(v => (double)v * v) / Rate;
                if (logging && settings.ContainsKey("DataLoggingFile" + ch))
                {
                    int k = PeakBin(amp, 1, amp.Length - 1);
                    File.AppendAllText(settings["DataLoggingFile" + ch], string.Format(Inv, "{0}\t{1}\t{2}\n", (double)pos / Rate, Hz(k), amp[k]));
                }
            }
        }

        void Go(long sample)
        {
            pos = sample;
            Analyse();
        }

        void Process(long start, long stop)
        {
            for (pos = start; pos < stop; pos += N)
                Analyse();
            pos = stop;
        }

        // measurements on a spectrum, within the bins lo..hi

        (int lo, int hi) Span(double startHz, double stopHz) => (Math.Max(0, (int)Math.Ceiling(startHz * N / Rate)), Math.Min(N / 2 - 1, (int)Math.Floor(stopHz * N / Rate)));

        static int PeakBin(double[] a, int lo, int hi)
        {
            int best = Math.Max(lo, 1);
            for (int k = best; k <= hi; k++)
                if (a[k] > a[best]) best = k;
            return best;
        }

        static int NthPeakBin(double[] a, int n, int lo, int hi)
        {
            var peaks = Enumerable.Range(Math.Max(lo, 1), Math.Max(0, Math.Min(hi, a.Length - 2) - Math.Max(lo, 1) + 1))
                .Where(k => a[k] > a[k - 1] && a[k] >= a[k + 1]).OrderByDescending(k => a[k]).ToList();
            return n >= 1 && n <= peaks.Count ? peaks[n - 1] : -1;
        }

        static double Sum(double[] a, (int lo, int hi) s) => Enumerable.Range(s.lo, Math.Max(0, s.hi - s.lo + 1)).Sum(k => Power(a[k]));

        double Harmonics(double[] a, int peak, int hi) => Enumerable.Range(2, 4).Select(h => h * peak).Where(k => k <= hi).Sum(k => Power(a[k]));

        double Thd(int ch, (int lo, int hi) s)
        {
            var a = Amp(ch);
            int k = PeakBin(a, s.lo, s.hi);
            return 100 * Math.Sqrt(Harmonics(a, k, s.hi) / Power(a[k]));
        }

        double ThdN(int ch, (int lo, int hi) s)
        {
            var a = Amp(ch);
            int k = PeakBin(a, s.lo, s.hi);
            return 100 * Math.Sqrt(Math.Max(0, Sum(a, s) - Sum(a, (Math.Max(s.lo, k - 1), Math.Min(s.hi, k + 1)))) / Power(a[k]));
        }

        double Snr(int ch, (int lo, int hi) s)
        {
            var a = Amp(ch);
            int k = PeakBin(a, s.lo, s.hi);
            return Db10(Power(a[k]) / Math.Max(Sum(a, s) - Power(a[k]) - Harmonics(a, k, s.hi), 1e-30));
        }

        double Sinad(int ch, (int lo, int hi) s)
        {
            var a = Amp(ch);
            int k = PeakBin(a, s.lo, s.hi);
            double total = Sum(a, s);
            return Db10(total / Math.Max(total - Power(a[k]), 1e-30));
        }

        void Arrays(double[] values, (int lo, int hi) s, ref Array psaFrequencies, ref Array psaData)
        {
            var bins = Enumerable.Range(s.lo, Math.Max(0, s.hi - s.lo + 1)).ToArray();
            psaFrequencies = bins.Select(k => (float)Hz(k)).ToArray();
            psaData = bins.Select(k => (float)values[k]).ToArray();
        }

        void Series(int ch, long start, long stop, ref Array psaTimes, ref Array psaData)
        {
            start = Math.Max(0, Math.Min(start, Total));
            var n = Enumerable.Range(0, (int)Math.Max(0, Math.Min(stop, Total) - start)).Select(i => start + i).ToArray();
            psaTimes = n.Select(i => (float)((double)i / Rate)).ToArray();
            psaData = n.Select(i => Sample(Ch(ch), i)).ToArray();
        }

        float[] Segment(int ch, long start, long stop)
        {
            Array times = null, data = null;
            Series(ch, start, stop, ref times, ref data);
            return ((float[])data).DefaultIfEmpty(0).ToArray();
        }

        double[] Levels(int ch)
        {
            var x = Frame(ch);
            var blocks = Enumerable.Range(0, 10).Select(b => Db10(x.Skip(b * N / 10).Take(N / 10).DefaultIfEmpty(0).Average(v => (double)v * v)) + Cal(ch)).OrderBy(l => l).ToArray();
            double leq = Db10(x.Average(v => (double)v * v)) + Cal(ch);
            return new[] { leq, leq, leq + 10 * Math.Log10((double)N / Rate), 20 * Math.Log10(Math.Max(x.Max(v => Math.Abs(v)), 1e-10)) + Cal(ch), blocks[9], blocks[0], blocks[8], (blocks[4] + blocks[5]) / 2, blocks[1] };
        }

        void Edit(long start, long stop, bool copy, bool remove, bool mute)
        {
            if (signal == null) return;
            start = Math.Max(0, Math.Min(start, Total));
            stop = Math.Max(start, Math.Min(stop, Total));
            if (copy) clipboard = signal.Select(s => s.Skip((int)start).Take((int)(stop - start)).ToArray()).ToArray();
            if (remove) signal = signal.Select(s => s.Take((int)start).Concat(s.Skip((int)stop)).ToArray()).ToArray();
            if (mute) foreach (var s in signal) Array.Clear(s, (int)start, (int)(stop - start));
        }

        void Paste(long at)
        {
            if (clipboard == null || signal == null) return;
            at = Math.Max(0, Math.Min(at, Total));
            signal = signal.Select((s, c) => s.Take((int)at).Concat(clipboard[Math.Min(c, clipboard.Length - 1)]).Concat(s.Skip((int)at)).ToArray()).ToArray();
        }

        string SpectrumText(int ch, bool peakHold)
        {
            var a = peakHold ? Held(ch) : Amp(ch);
            return string.Concat(a.Select((v, k) => string.Format(Inv, "{0}\t{1}\n", Hz(k), v)));
        }

        // run and record

        public void Run() { running = true; Analyse(); }
        public void Stop()
        {
            running = false;
            if (!recording) return;
            RecordPause();
            recording = false;
            int rate = Rate, n = (int)Math.Round(recordedSeconds * rate);
            signal = null;
            signal = Enumerable.Range(1, Channels).Select(c => Enumerable.Range(0, n).Select(i => Sample(Math.Min(c, MaxChannels), i)).ToArray()).ToArray();
            fileRate = rate;
            pos = 0;
        }
        public void Record() { recording = true; recordedSeconds = 0; recordStart = DateTime.Now; }
        public void RecordPause()
        {
            if (recordStart.HasValue) recordedSeconds += (DateTime.Now - recordStart.Value).TotalSeconds;
            recordStart = null;
        }
        public void RecordResume() { if (recording && !recordStart.HasValue) recordStart = DateTime.Now; }
        public void IsRunning(out int runStatus) => runStatus = running || recording ? 1 : 0;
        public void Play() => pos = Total;
        public void SetRunControl(int run_mode, int fft_limit, float time_limit_secs, float start_delay_secs) => Set("RunControl", run_mode, fft_limit, time_limit_secs, start_delay_secs);

        // acquisition and FFT settings

        public void SetMode(int mode) => Set("Mode", mode);
        public void SetNumChannels(int num_channels) => Set("NumChannels", num_channels);
        public void SetDualChannelProcessingMode(int proc_mode) => Set("DualChannelProcessingMode", proc_mode);
        public void SetSamplingRate(int rate) => Set("SamplingRate", rate);
        public void SetSamplingPrecision(int bits) => Set("SamplingPrecision", bits);
        public void SetFFTsize(int fft_size) => Set("FFTsize", fft_size);
        public void SetSmoothingWindow(int window) => Set("SmoothingWindow", window);
        public void SetAverageMode(int mode) => Set("AverageMode", mode);
        public void SetAverageType(int type) => Set("AverageType", type);
        public void SetAverageSize(int size) => Set("AverageSize", size);
        public void ResetAverage() => Set("AverageReset", fftCount);
        public void SetOverlapPercentage(int overlap_percent) => Set("OverlapPercentage", overlap_percent);
        public void SetDecimationRatio(int decimation_ratio) => Set("DecimationRatio", decimation_ratio);
        public void EnablePSD(int channel) => Set("PSD" + channel, 1);
        public void DisablePSD(int channel) => Set("PSD" + channel, 0);
        public void SetSpectrumWeighting(int channel, int weight) => Set("SpectrumWeighting" + channel, weight);
        public void SetTotalPowerWeighting(int channel, int weight) => Set("TotalPowerWeighting" + channel, weight);
        public void SetInputDevice(string device_name, int driver_mode) => Set("InputDevice", device_name, driver_mode);
        public void SetOutputDevice(string device_name, int driver_mode) => Set("OutputDevice", device_name, driver_mode);
        public void SetDAQInputGainAndIEPE(int gain, int iepe_left, int iepe_right) => Set("DAQInputGainAndIEPE", gain, iepe_left, iepe_right);
        public void SetCrossChannelDelay(float delay) => Set("CrossChannelDelay", delay);
        public void SetFilterFile(string flt_filename) => Set("FilterFile", flt_filename);
        public void SetFilterChannel(int filter_channel) => Set("FilterChannel", filter_channel);

        // files, position and navigation

        public void FileOpen(string wav_filename)
        {
            using (var reader = new WaveFileReader(wav_filename))
            {
                var frames = new List<float[]>();
                for (var f = reader.ReadNextSampleFrame(); f != null; f = reader.ReadNextSampleFrame())
                    frames.Add(f);
                signal = Enumerable.Range(0, reader.WaveFormat.Channels).Select(c => frames.Select(f => f[c]).ToArray()).ToArray();
                fileRate = reader.WaveFormat.SampleRate;
            }
            pos = 0;
            Array.Clear(cleared, 0, cleared.Length);
        }
        public void FileSave(string wav_filename)
        {
            using (var writer = new WaveFileWriter(wav_filename, new WaveFormat(Rate, 16, Channels)))
                for (long i = 0; i < Total; i++)
                    foreach (var s in signal) writer.WriteSample(s[i]);
        }
        public void FileClose() { signal = null; pos = 0; }
        public void FileRewind() => pos = 0;
        public void FileForward() => pos = Total;
        public void FileGoToTime(float seconds) => Go(ToSample(seconds));
        public void FileGoToSample(uint sample) => Go(sample);
        public void FileStep(int numFFTSteps)
        {
            for (int i = 0; i < Math.Abs(numFFTSteps); i++)
                Go(Math.Max(0, pos + Math.Sign(numFFTSteps) * N));
        }
        public void FilePlaySegmentTime(float start_seconds, float stop_seconds) => pos = ToSample(stop_seconds);
        public void FilePlaySegmentSample(uint start_sample, uint stop_sample) => pos = stop_sample;
        public void FileFilterSegmentTime(float start_seconds, float stop_seconds) => pos = ToSample(stop_seconds);
        public void FileFilterSegmentSample(uint start_sample, uint stop_sample) => pos = stop_sample;
        public void FileProcessSegmentTime(float start_seconds, float stop_seconds) => Process(ToSample(start_seconds), ToSample(stop_seconds));
        public void FileProcessSegmentSample(uint start_sample, uint stop_sample) => Process(start_sample, stop_sample);
        public void GetCurrentFileTime(out float seconds) => seconds = (float)((double)pos / Rate);
        public void GetTotalFileTime(out float seconds) => seconds = (float)((double)Total / Rate);
        public void GetCurrentFileSample(out uint sample) => sample = (uint)pos;
        public void GetTotalFileSamples(out uint samples) => samples = (uint)Total;
        public void ConvertTimeToSample(float time_seconds, out uint sample) => sample = ToSample(time_seconds);
        public void ConvertSampleToTime(uint sample, out float time_seconds) => time_seconds = (float)((double)sample / Rate);
        public void GetFFTCount(out int fftcount) => fftcount = fftCount;

        // file editing

        public void FileCutTime(float start_seconds, float stop_seconds) => Edit(ToSample(start_seconds), ToSample(stop_seconds), true, true, false);
        public void FileCutSamples(int start_sample, int stop_sample) => Edit(start_sample, stop_sample, true, true, false);
        public void FileCopyTime(float start_seconds, float stop_seconds) => Edit(ToSample(start_seconds), ToSample(stop_seconds), true, false, false);
        public void FileCopySamples(int start_sample, int stop_sample) => Edit(start_sample, stop_sample, true, false, false);
        public void FilePasteTime(float paste_position_seconds) => Paste(ToSample(paste_position_seconds));
        public void FilePasteSamples(int paste_position_sample) => Paste(paste_position_sample);
        public void FileMuteTime(float start_seconds, float stop_seconds) => Edit(ToSample(start_seconds), ToSample(stop_seconds), false, false, true);
        public void FileMuteSamples(int start_sample, int stop_sample) => Edit(start_sample, stop_sample, false, false, true);
        /// <summary>
        /// The Hilbert transform is only kept as a setting and the signal is left unchanged, unlike
        /// the real program, which transforms the given segment of the file.
        /// </summary>
        public void PerformHilbertTransform(int start_sample, int stop_sample) => Set("HilbertTransform", start_sample, stop_sample);

        // time series

        public void GetTimeSeriesValueFromTime(int channel, float time_seconds, out float value) => value = Sample(Ch(channel), ToSample(time_seconds));
        public void GetTimeSeriesValueFromSample(int channel, uint sample, out float value) => value = Sample(Ch(channel), sample);
        public void GetMaxTimeSeriesValueInSegment(int channel, uint startSample, uint stopSample, out float value) => value = Segment(channel, startSample, stopSample).Max();
        public void GetMinTimeSeriesValueInSegment(int channel, uint startSample, uint stopSample, out float value) => value = Segment(channel, startSample, stopSample).Min();
        public void GetTimeSeriesFromFile(int channel, ref Array psaTimes, ref Array psaData) => Series(channel, 0, Total, ref psaTimes, ref psaData);
        public void GetTimeSeriesFromFileSegmentSample(int channel, uint startSample, uint stopSample, ref Array psaTimes, ref Array psaData) => Series(channel, startSample, stopSample, ref psaTimes, ref psaData);
        public void GetTimeSeriesFromFileSegmentTime(int channel, float startSecs, float stopSecs, ref Array psaTimes, ref Array psaData) => Series(channel, ToSample(startSecs), ToSample(stopSecs), ref psaTimes, ref psaData);

        // spectrum data

        public void GetSpectrum(int channel, ref Array psaFrequencies, ref Array psaData) => Arrays(Amp(channel), (0, N / 2 - 1), ref psaFrequencies, ref psaData);
        public void GetSpectrumInSpan(int channel_ext, float startHz, float stopHz, ref Array psaFrequencies, ref Array psaData) => Arrays(Amp(channel_ext), Span(startHz, stopHz), ref psaFrequencies, ref psaData);
        public void GetSpectrumValue(int channel_ext, float freqHz, out float value) => value = (float)Amp(channel_ext)[Bin(freqHz)];
        public void GetSpectrumMinFrequency(int channel_ext, out float freq) => freq = 0;
        public void GetSpectrumMaxFrequency(int channel_ext, out float freq) => freq = (float)Hz(N / 2 - 1);
        public void GetComplexSpectrum(int channel_ext, ref Array psaFrequencies, ref Array psaDataR, ref Array psaDataI) => GetComplexSpectrumInSpan(channel_ext, 0, (float)Hz(N / 2 - 1), ref psaFrequencies, ref psaDataR, ref psaDataI);
        public void GetComplexSpectrumInSpan(int channel_ext, float startHz, float stopHz, ref Array psaFrequencies, ref Array psaDataR, ref Array psaDataI)
        {
            var x = Fft(channel_ext);
            Arrays(x.Select(c => c.Real).ToArray(), Span(startHz, stopHz), ref psaFrequencies, ref psaDataR);
            Arrays(x.Select(c => c.Imaginary).ToArray(), Span(startHz, stopHz), ref psaFrequencies, ref psaDataI);
        }
        double[] Phase(int ch) => Fft(ch).Select(c => c.Phase * 180 / Math.PI).ToArray();
        public void GetPhase(int channel, ref Array psaFrequencies, ref Array psaData) => Arrays(Phase(channel), (0, N / 2 - 1), ref psaFrequencies, ref psaData);
        public void GetPhaseInSpan(int channel, float startHz, float stopHz, ref Array psaFrequencies, ref Array psaData) => Arrays(Phase(channel), Span(startHz, stopHz), ref psaFrequencies, ref psaData);
        public void GetPhaseValue(int channel_ext, float freqHz, out float value) => value = (float)Phase(channel_ext)[Bin(freqHz)];
        public void ClearSpectrum(int channel_ext) => cleared[Ch(channel_ext)] = true;

        // peak hold

        public void SetPeakHold(int channel, int peak_hold_type) => Set("PeakHold" + channel, peak_hold_type);
        public void ResetPeakHold(int channel) => hold[Ch(channel)] = null;
        public void ClearPeakHoldSpectrum(int channel_ext) => hold[Ch(channel_ext)] = null;
        public void GetPeakHoldSpectrum(int channel, ref Array psaFrequencies, ref Array psaData) => Arrays(Held(channel), (0, N / 2 - 1), ref psaFrequencies, ref psaData);
        public void GetPeakHoldSpectrumInSpan(int channel_ext, float startHz, float stopHz, ref Array psaFrequencies, ref Array psaData) => Arrays(Held(channel_ext), Span(startHz, stopHz), ref psaFrequencies, ref psaData);
        public void GetPeakHoldSpectrumValue(int channel_ext, float freqHz, out float value) => value = (float)Held(channel_ext)[Bin(freqHz)];
        public void GetPeakHoldFrequency(int channel_ext, out float freq) => freq = (float)Hz(PeakBin(Held(channel_ext), 1, N / 2 - 1));
        public void GetPeakHoldAmplitude(int channel_ext, out float amplitude) => amplitude = (float)Held(channel_ext)[PeakBin(Held(channel_ext), 1, N / 2 - 1)];
        /// <summary>
        /// The weighting argument is ignored, so this is the unweighted sum of the held spectrum;
        /// the real call applies the chosen weighting.
        /// </summary>
        public void GetPeakHoldTotalPower(int channel_ext, int weighting, out float power) => power = (float)Db10(Sum(Held(channel_ext), (0, N / 2 - 1)));

        // measurements and markers

        public void GetPeakFrequency(int channel_ext, out float freq) => freq = (float)Hz(PeakBin(Amp(channel_ext), 1, N / 2 - 1));
        public void GetPeakAmplitude(int channel_ext, out float amplitude) => amplitude = (float)Amp(channel_ext).Skip(1).Max();
        public void GetPeakFrequencyNth(int channel_ext, int peak_number, out float freq) => GetPeakFrequencyNthSpan(channel_ext, peak_number, 0, (float)Hz(N / 2 - 1), out freq);
        public void GetPeakFrequencyNthSpan(int channel_ext, int peak_number, float startHz, float stopHz, out float freq)
        {
            var (lo, hi) = Span(startHz, stopHz);
            int k = NthPeakBin(Amp(channel_ext), peak_number, lo, hi);
            freq = k < 0 ? 0 : (float)Hz(k);
        }
        public void GetPeakAmplitudeNth(int channel_ext, int peak_number, out float amplitude) => GetPeakAmplitudeNthSpan(channel_ext, peak_number, 0, (float)Hz(N / 2 - 1), out amplitude);
        public void GetPeakAmplitudeNthSpan(int channel_ext, int peak_number, float startHz, float stopHz, out float amplitude)
        {
            var (lo, hi) = Span(startHz, stopHz);
            var a = Amp(channel_ext);
            int k = NthPeakBin(a, peak_number, lo, hi);
            amplitude = k < 0 ? (float)Floor : (float)a[k];
        }
        /// <summary>
        /// The weighting argument is ignored here as well, so both total-power calls sum the
        /// unweighted bins, unlike the real analyzer, which applies the requested weighting.
        /// </summary>
        public void GetTotalPower(int channel_ext, int weighting, out float power) => power = (float)Db10(Sum(Amp(channel_ext), (0, N / 2 - 1)));
        public void GetTotalPowerSpan(int channel_ext, int weighting, float startHz, float stopHz, out float power) => power = (float)Db10(Sum(Amp(channel_ext), Span(startHz, stopHz)));
        public void GetTHD(int channel_ext, out float thd) => thd = (float)Thd(channel_ext, (1, N / 2 - 1));
        public void GetTHDSpan(int channel_ext, float startHz, float stopHz, out float thd) => thd = (float)Thd(channel_ext, Span(startHz, stopHz));
        public void GetTHD_N(int channel_ext, out float thd_n) => thd_n = (float)ThdN(channel_ext, (1, N / 2 - 1));
        public void GetTHD_NSpan(int channel_ext, float startHz, float stopHz, out float thd_n) => thd_n = (float)ThdN(channel_ext, Span(startHz, stopHz));
        public void GetSNR(int channel_ext, out float snr) => snr = (float)Snr(channel_ext, (1, N / 2 - 1));
        public void GetSNRSpan(int channel_ext, float startHz, float stopHz, out float snr) => snr = (float)Snr(channel_ext, Span(startHz, stopHz));
        public void GetSINAD(int channel_ext, out float sinad) => sinad = (float)Sinad(channel_ext, (1, N / 2 - 1));
        public void GetSINADSpan(int channel_ext, float startHz, float stopHz, out float sinad) => sinad = (float)Sinad(channel_ext, Span(startHz, stopHz));
        public void GetIMD(int channel_ext, out float imd)
        {
            var a = Amp(channel_ext);
            int p1 = NthPeakBin(a, 1, 1, N / 2 - 1), p2 = NthPeakBin(a, 2, 1, N / 2 - 1);
            int f1 = Math.Min(p1, p2), f2 = Math.Max(p1, p2);
            imd = f1 < 1 ? 0 : (float)(100 * Math.Sqrt((Power(a[f2 - f1]) + (f2 + f1 < N / 2 ? Power(a[f2 + f1]) : 0)) / Power(a[f2])));
        }
        public void SetMarkerFreq(int channel, int marker, float freqHz) => Set("Marker" + Ch(channel) + "_" + marker, freqHz);
        public void GetMarkerFrequency(int channel_ext, int marker, out float freq) => freq = (float)Hz(Bin(Num("Marker" + Ch(channel_ext) + "_" + marker, 0)));
        public void GetMarkerAmplitude(int channel_ext, int marker, out float amplitude) => amplitude = (float)Amp(channel_ext)[Bin(Num("Marker" + Ch(channel_ext) + "_" + marker, 0))];

        // level meter

        public void GetLeqValues(int channel, out float LeqT, out float Leq, out float Lsel, out float Lpk, out float Lmax, out float Lmin, out float L10, out float L50, out float L90)
        {
            var l = Levels(channel).Select(v => (float)v).ToArray();
            LeqT = l[0]; Leq = l[1]; Lsel = l[2]; Lpk = l[3]; Lmax = l[4]; Lmin = l[5]; L10 = l[6]; L50 = l[7]; L90 = l[8];
        }
        public void GetCSEL(int channel_ext, out float csel) => csel = (float)(Db10(energy[Ch(channel_ext)]) + Cal(channel_ext));
        public void ResetCSEL() => Array.Clear(energy, 0, energy.Length);
        public void GetAlertState(int channel_ext, out int alert_state) => alert_state = Frame(channel_ext).Max(v => Math.Abs(v)) * 100 > Num("TriggerThreshold", 100) ? 1 : 0;
        public void GetOverloadCount(int channel, out int overloadcount) => overloadcount = overloads[Ch(channel)];
        public void ResetOverloadCount() => Array.Clear(overloads, 0, overloads.Length);
        public void GetDelayFinderValue(out float delay)
        {
            float[] x1 = Frame(1), x2 = Frame(2);
            int best = 0;
            double bestSum = double.MinValue;
            for (int lag = -N / 2; lag < N / 2; lag++)
            {
                double s = 0;
                for (int i = Math.Max(0, -lag); i < Math.Min(N, N - lag); i++) s += x1[i] * x2[i + lag];
                if (s > bestSum) { bestSum = s; best = lag; }
            }
            delay = (float)((double)best / Rate);
        }

        // signal generator

        public void OpenGenerator() => Set("GeneratorWindow", "open");
        public void CloseGenerator() => Set("GeneratorWindow", "closed");
        public void RunGenerator() => generatorOn = true;
        public void StopGenerator() => generatorOn = false;
        public void SetGeneratorSignalType(int channel_sig, int signal_type) { foreach (int c in Sig(channel_sig)) Set("GeneratorSignalType" + c, signal_type); }
        public void SetGeneratorLevel(int channel_sig, float levelDBFS) { foreach (int c in Sig(channel_sig)) Set("GeneratorLevel" + c, levelDBFS); }
        public void SetGeneratorFreq(int channel_sig, float freqHz) { foreach (int c in Sig(channel_sig)) Set("GeneratorFreq" + c, freqHz); }
        public void LoadGeneratorMultiToneFile(int channel_sig, string szTonesFilename) { foreach (int c in Sig(channel_sig)) Set("GeneratorMultiToneFile" + c, szTonesFilename); }

        // calibration and compensation

        public void CalibrateToExternalSource(int channel, float source_level) { calOffset[Ch(channel)] = source_level - Levels(channel)[1] + Cal(channel); calOn[Ch(channel)] = true; }
        public void CalibrateToZeroDBr(int channel, float freq) { calOffset[Ch(channel)] = -Amp(channel, false)[Bin(freq)]; calOn[Ch(channel)] = true; }
        public void EnableCalibration(int channel) => calOn[Ch(channel)] = true;
        public void DisableCalibration(int channel) => calOn[Ch(channel)] = false;
        public void SaveCalibrationFile(int channel, string cal_filename) => File.WriteAllText(cal_filename, calOffset[Ch(channel)].ToString("R", Inv));
        public void LoadCalibrationFile(int channel, string short_cal_filename) { calOffset[Ch(channel)] = double.Parse(File.ReadAllText(short_cal_filename).Trim(), Inv); calOn[Ch(channel)] = true; }
        public void SetCompensationFile(int channel, string mic_filename) => Set("CompensationFile" + channel, mic_filename);
        public void EnableCompensationFile(int channel) => Set("Compensation" + channel, 1);
        public void DisableCompensationFile(int channel) => Set("Compensation" + channel, 0);

        // configuration files and data logging

        public void SaveConfig(string cfg_filename) => File.WriteAllLines(cfg_filename, settings.Select(s => s.Key + "=" + s.Value));
        public void LoadConfig(string cfg_filename)
        {
            foreach (var line in File.ReadAllLines(cfg_filename).Where(l => l.Contains("=")))
                settings[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }
        public void SetDataLoggingFile(int channel, string log_filename) => Set("DataLoggingFile" + Ch(channel), log_filename);
        public void DataLoggingEnable() => logging = true;
        public void DataLoggingDisable() => logging = false;

        // plots and output files

        public void OpenPlot(int channel_ext, int plot_type) => Set("Plot" + channel_ext + "_" + plot_type, "open");
        public void ClosePlot(int channel_ext, int plot_type) => Set("Plot" + channel_ext + "_" + plot_type, "closed");
        public void SetAmplitudeScaleType(int channel, int type) => Set("AmplitudeScaleType" + channel, type);
        public void SetFrequencyScaleType(int channel, int type, int octave_number) => Set("FrequencyScaleType" + channel, type, octave_number);
        public void SetSpectrumPlotFrequencySpan(int channel_ext, float freq_start, float freq_stop) => Set("SpectrumPlotFrequencySpan" + channel_ext, freq_start, freq_stop);
        public void SetSpectrumPlotTop(int channel_ext, float plot_top) => Set("SpectrumPlotTop" + channel_ext, plot_top);
        public void SetSpectrumPlotRange(int channel_ext, float plot_range) => Set("SpectrumPlotRange" + channel_ext, plot_range);
        public void SetSpectrumPlotGraphType(int channel_ext, float graph_type) => Set("SpectrumPlotGraphType" + channel_ext, graph_type);
        public void SetTimeSeriesPlotTimeSpan(float start_seconds, float stop_seconds) => Set("TimeSeriesPlotTimeSpan", start_seconds, stop_seconds);
        public void FileBuildSpectrogramPlot(float start_seconds, float stop_seconds) => Set("SpectrogramPlot", start_seconds, stop_seconds);
        public void FileBuildSurfacePlot(float start_seconds, float stop_seconds) => Set("SurfacePlot", start_seconds, stop_seconds);
        public void PrintPlot(int channel_ext, int plot_type) => Set("PrintPlot", channel_ext, plot_type);
        public void WriteSpectrumToTextFile(int channel_ext, string txt_filename, int bCreateFromPeakHold) => File.WriteAllText(txt_filename, SpectrumText(channel_ext, bCreateFromPeakHold != 0));
        public void WritePlotToBitmapFile(int channel_ext, int plot_type, string bmp_filename)
        {
            // a blank 1x1 placeholder bitmap: there is no renderer here
            var bmp = new byte[58];
            new byte[] { 0x42, 0x4D, 58 }.CopyTo(bmp, 0);
            new byte[] { 54, 0, 0, 0, 40, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 24 }.CopyTo(bmp, 10);
            new byte[] { 0xFF, 0xFF, 0xFF }.CopyTo(bmp, 54);
            File.WriteAllBytes(bmp_filename, bmp);
        }

        // overlays

        public void SetOverlay(int channel_ext, int overlay_index, int create_from_peak_hold, string szLegend) => overlays[Ch(channel_ext) + "_" + overlay_index] = szLegend + "\n" + SpectrumText(channel_ext, create_from_peak_hold != 0);
        public void ShowOverlay(int channel_ext, int overlay_index) => Set("Overlay" + Ch(channel_ext) + "_" + overlay_index, "shown");
        public void HideOverlay(int channel_ext, int overlay_index) => Set("Overlay" + Ch(channel_ext) + "_" + overlay_index, "hidden");
        public void SaveOverlay(int channel_ext, int overlay_index, string ovl_filename) => File.WriteAllText(ovl_filename, overlays.ContainsKey(Ch(channel_ext) + "_" + overlay_index) ? overlays[Ch(channel_ext) + "_" + overlay_index] : string.Empty);
        public void LoadOverlay(int channel_ext, int overlay_index, string ovl_filename) => overlays[Ch(channel_ext) + "_" + overlay_index] = File.ReadAllText(ovl_filename);

        // application window, digital I/O, macros

        public void MinimizeApplication() => Set("Window", "minimized");
        public void MaximizeApplication() => Set("Window", "maximized");
        public void RestoreApplication() => Set("Window", "restored");
        public void HideApplication() => Set("Window", "hidden");
        public void ShowApplication() => Set("Window", "shown");
        public void SetDigitalOutputLineState(ushort wLineState) => lineState = wLineState;
        /// <summary>
        /// This returns the last value given to SetDigitalOutputLineState instead of reading any
        /// input lines, as the real call does from the digital I/O hardware.
        /// </summary>
        public void GetDigitalInputLineState(out ushort pwLineState) => pwLineState = lineState;
        public void OpenMacroFile(string macro_name) => Set("MacroFile", macro_name);
        public void RunMacro() => Set("Macro", "running");
        public void StopMacro() => Set("Macro", "stopped");

        // THD vs frequency

        public void OpenTHDvsFreq() => Set("THDvsFreqWindow", "open");
        public void CloseTHDvsFreq() => Set("THDvsFreqWindow", "closed");
        public void RunTHDvsFreq() => thdRows.Add(string.Format(Inv, "{0}\t{1}", Num("GeneratorFreq1", 1000), Thd(1, (1, N / 2 - 1))));
        public void SaveTHDvsFreq(string thd_filename) => File.WriteAllLines(thd_filename, thdRows);

        // triggers and metadata

        public void Trigger() { if (triggering) triggerCount++; }
        public void TriggerEnable() => triggering = true;
        public void TriggerDisable() => triggering = false;
        public void SetTriggerThreshold(float threshold_pct) => Set("TriggerThreshold", threshold_pct);
        public void GetTriggerCount(out uint trig_count) => trig_count = triggerCount;
        public void GetTriggerTimeSeries(int channel, ref Array psaTimes, ref Array psaData)
        {
            psaTimes = Enumerable.Range(0, N).Select(i => (float)((double)(pos + i) / Rate)).ToArray();
            psaData = Frame(channel);
        }
        public void GetMaxValueInTriggerSeries(int channel, out float value) => value = Frame(channel).Max();
        public void GetMinValueInTriggerSeries(int channel, out float value) => value = Frame(channel).Min();
        public void SetMetadata(string szMetadata) => metadata = szMetadata;
        public void GetMetadata(ref string szMetadata) => szMetadata = metadata;
    }
}
