/*
 * Drives each analyzer feature end to end through one shared AnalyzerSC client, which sends each
 * call over its socket to the server process started by the fixture. Every test first calls
 * fixture.Fresh() so that it starts from a stopped generator, no open file, 48 kHz, a 1024-point
 * FFT and two channels, whatever the test before left behind. Most tests write a float WAV into
 * the fixture's temporary folder, open it and check the values the analyzer reports against
 * figures worked out from the signal. Tests that read the shared log or files written by the
 * server first make a call that returns a value, so that the server has handled the calls before
 * it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using SPAxnCOMwrapSC;
using Xunit;
using static SPAxnCOM.Tests.AnalyzerFixture;

namespace SPAxnCOM.Tests
{
    // One test a job of JOBS.md, each through IAnalyzerSC -> Init() -> socket -> SPAxnCOMservSC -> the analyzer.
    [Collection("analyzer")]
    public class JobTests
    {
        /// <summary>
        /// Shared by every test class in the "analyzer" collection; xUnit runs the tests of one
        /// collection one after another, so the single analyzer and its server are never used by
        /// two tests at once.
        /// </summary>
        readonly AnalyzerFixture fixture;

        /// <summary>
        /// xUnit passes in the one collection fixture; creating it already ran Init(), so no test
        /// here calls Init() itself.
        /// </summary>
        public JobTests(AnalyzerFixture fixture)
        {
            this.fixture = fixture;
        }

        // 1500 Hz and its harmonics fall on bins of a 1024-point FFT at 48 kHz (46.875 Hz apart)
        string SineWav(int count = 4096, double amplitude = 0.5) => fixture.Wav("sine.wav", count, (c, i) => Sine(1500, amplitude, i));

        [Fact]
        public void Connect()
        {
            // Fresh() stops nothing twice harmfully here: it only closes any file and stops the
            // generator before restoring the default sizes.
            var a = fixture.Fresh();
            a.FileOpen(SineWav(4800));
            a.GetTotalFileSamples(out uint total);
            Assert.Equal(4800u, total);
            // The reply to GetTotalFileSamples is what lets the log be read now, since the server
            // has then logged the connection and object creation that came before it.
            string log = fixture.Log();
            // Both the wrapper and the server write to the same log file, so lines from each side
            // are expected in what this run appended.
            Assert.Contains("SPAxnCOMwrapSC\t", log);
            Assert.Contains("Connected to remote end point (SPAxnCOMservSC)", log);
            Assert.Contains("SPAxnCOMservSC\t", log);
            Assert.Contains("Created SpectraPLUS_SCClass object", log);
        }

        [Fact]
        public void RunAndRecord()
        {
            var a = fixture.Fresh();
            a.RunGenerator();
            // The run control is set before Run so that Run starts immediately and IsRunning reads
            // 1 right after.
            a.SetRunControl(0, 0, 0, 0);
            a.Run();
            a.IsRunning(out int running);
            Assert.Equal(1, running);
            a.Stop();
            a.IsRunning(out running);
            Assert.Equal(0, running);

            // About 600 ms recorded, 600 ms paused and 300 ms recorded again give roughly 0.9 s;
            // the pause must not count, and the 0.7 to 1.3 s range leaves room for timing slack.
            a.Record();
            Thread.Sleep(600);
            a.RecordPause();
            Thread.Sleep(600);
            a.RecordResume();
            Thread.Sleep(300);
            a.Stop();
            a.GetTotalFileTime(out float seconds);
            Assert.InRange(seconds, 0.7f, 1.3f);
            // Play returns with the position at the file's end, which is why the current sample
            // equals the total.
            a.Play();
            a.GetCurrentFileSample(out uint position);
            a.GetTotalFileSamples(out uint total);
            Assert.Equal(total, position);
        }

        [Fact]
        public void AcquisitionAndFFTSettings()
        {
            var a = fixture.Fresh();
            // These setters are only checked for not failing; the spectrum assertions below depend
            // on the sampling rate, FFT size and generator alone.
            a.SetMode(0);
            a.SetDualChannelProcessingMode(0);
            a.SetSamplingPrecision(16);
            a.SetSmoothingWindow(0);
            a.SetAverageMode(0);
            a.SetAverageType(0);
            a.SetAverageSize(4);
            a.ResetAverage();
            a.SetOverlapPercentage(50);
            a.SetDecimationRatio(1);
            a.EnablePSD(1);
            a.DisablePSD(1);
            a.SetSpectrumWeighting(1, 0);
            a.SetTotalPowerWeighting(1, 0);
            a.SetInputDevice("in", 0);
            a.SetOutputDevice("out", 0);
            a.SetDAQInputGainAndIEPE(0, 0, 0);
            a.SetCrossChannelDelay(0);
            a.SetFilterFile("none.flt");
            a.SetFilterChannel(1);

            // At 32 kHz a 2048-point FFT gives 1024 bins 15.625 Hz apart (32000 / 2048), and 1000
            // Hz falls exactly on bin 64, so the peak reads 1000 with no rounding.
            a.SetSamplingRate(32000);
            a.SetFFTsize(2048);
            a.SetGeneratorFreq(1, 1000);
            a.RunGenerator();
            float[] freqs = null, data = null;
            a.GetSpectrum(1, ref freqs, ref data);
            Assert.Equal(1024, data.Length);
            Assert.Equal(15.625f, freqs[1]);
            a.GetPeakFrequency(1, out float peak);
            Assert.Equal(1000f, peak);
        }

        /// <summary>
        /// Runs in a comma-decimal locale, so the float arguments 0.05, 0.01 and 0.1 must still
        /// reach the server with a dot for these positions to come out right.
        /// </summary>
        [Fact, CommaDecimals]
        public void FileOpenSaveAndNavigation()
        {
            var a = fixture.Fresh();
            a.FileOpen(SineWav(9600));
            a.GetTotalFileSamples(out uint total);
            a.GetTotalFileTime(out float totalTime);
            Assert.Equal(9600u, total);
            // 9600 samples at 48 kHz are 0.2 s.
            Assert.Equal(0.2f, totalTime, 4);

            // Taken before the navigation so that only the frames processed below are counted.
            a.GetFFTCount(out int count0);
            a.FileGoToSample(4800);
            a.GetCurrentFileTime(out float time);
            Assert.Equal(0.1f, time, 4);
            a.FileGoToTime(0.05f);
            // FileGoToTime(0.05) lands on sample 2400 and each step advances one 1024-sample
            // frame, so two steps reach 4448.
            a.FileStep(2);
            a.GetCurrentFileSample(out uint position);
            Assert.Equal(2400u + 2048u, position);
            a.FileProcessSegmentSample(0, 4096);
            a.FileProcessSegmentTime(0, 0.01f);
            a.GetFFTCount(out int count);
            // One frame each for the two go-to calls, two for the steps, four for 4096 samples
            // (4096 / 1024) and one for 0.01 s (480 samples).
            Assert.Equal(count0 + 1 + 1 + 2 + 4 + 1, count);

            a.FileRewind();
            a.GetCurrentFileSample(out position);
            Assert.Equal(0u, position);
            a.FileForward();
            a.GetCurrentFileSample(out position);
            Assert.Equal(9600u, position);
            // Playing a segment leaves the position at the segment's end sample.
            a.FilePlaySegmentSample(100, 200);
            a.GetCurrentFileSample(out position);
            Assert.Equal(200u, position);
            a.FilePlaySegmentTime(0, 0.02f);
            a.FileFilterSegmentSample(0, 300);
            a.FileFilterSegmentTime(0, 0.01f);
            a.GetCurrentFileSample(out position);
            // The last call filtered 0 to 0.01 s, which ends at sample 480 (0.01 × 48000).
            Assert.Equal(480u, position);
            a.ConvertTimeToSample(0.1f, out uint sample);
            a.ConvertSampleToTime(2400, out float seconds);
            Assert.Equal(4800u, sample);
            Assert.Equal(0.05f, seconds, 4);

            string saved = Path.Combine(fixture.Dir, "saved.wav");
            // The file is saved, closed and reopened; a closed file reports zero samples, and the
            // reopened one has all 9600 again.
            a.FileSave(saved);
            a.FileClose();
            a.GetTotalFileSamples(out total);
            Assert.Equal(0u, total);
            a.FileOpen(saved);
            a.GetTotalFileSamples(out total);
            Assert.Equal(9600u, total);
        }

        [Fact]
        public void FileEditing()
        {
            var a = fixture.Fresh();
            // Each sample holds i / 10000, so a value read back tells which original sample now
            // sits at that index.
            a.FileOpen(fixture.Wav("ramp.wav", 1000, (c, i) => i / 10000f));
            a.FileCutSamples(100, 200);
            a.GetTotalFileSamples(out uint total);
            a.GetTimeSeriesValueFromSample(1, 100, out float value);
            Assert.Equal(900u, total);
            // Cutting 100 to 200 removes 100 samples, leaving 900, and index 100 now holds
            // original sample 200, value 0.02.
            Assert.Equal(0.02f, value);
            a.FilePasteSamples(0);
            a.GetTimeSeriesValueFromSample(1, 0, out value);
            // Pasting the cut block at 0 puts original sample 100, value 0.01, first.
            Assert.Equal(0.01f, value);
            a.FileCopySamples(0, 50);
            a.FilePasteSamples(1000);
            a.FileMuteSamples(10, 20);
            a.GetTotalFileSamples(out total);
            a.GetTimeSeriesValueFromSample(1, 15, out value);
            // Copying 50 samples and pasting them at 1000 grows the file from 1000 to 1050; muting
            // 10 to 20 zeroes sample 15.
            Assert.Equal(1050u, total);
            Assert.Equal(0f, value);

            a.FileCutTime(0, 0.001f);
            a.FileCopyTime(0, 0.0005f);
            a.FilePasteTime(0);
            a.FileMuteTime(0, 0.0001f);
            a.PerformHilbertTransform(0, 100);
            a.GetTotalFileSamples(out total);
            a.GetTimeSeriesValueFromSample(1, 4, out value);
            // At 48 kHz 0.001 s is 48 samples cut and 0.0005 s is 24 samples pasted back, giving
            // 1050 − 48 + 24.
            Assert.Equal(1050u - 48u + 24u, total);
            Assert.Equal(0f, value);
        }

        [Fact]
        public void TimeSeries()
        {
            var a = fixture.Fresh();
            // 1 s at 48 kHz: an array larger than one socket read (issue: large arrays)
            a.FileOpen(fixture.Wav("second.wav", 48000, (c, i) => Sine(1000, 0.5, i)));
            float[] times = null, data = null;
            a.GetTimeSeriesFromFile(1, ref times, ref data);
            Assert.Equal(48000, data.Length);
            // Times are sample index over the rate, so the last of 48000 samples sits at 47999 /
            // 48000 s.
            Assert.Equal(47999 / 48000.0, times[47999], 1e-7);
            Assert.Equal(Sine(1000, 0.5, 47990), data[47990]);

            a.GetTimeSeriesFromFileSegmentSample(1, 100, 200, ref times, ref data);
            // The segment 100 to 200 yields 100 samples starting with sample 100, so the end
            // sample is excluded.
            Assert.Equal(100, data.Length);
            Assert.Equal(Sine(1000, 0.5, 100), data[0]);
            a.GetTimeSeriesFromFileSegmentTime(1, 0.5f, 0.6f, ref times, ref data);
            // 0.5 to 0.6 s is 4800 samples, and the first time reported is the segment's start.
            Assert.Equal(4800, data.Length);
            Assert.Equal(0.5f, times[0]);

            a.GetTimeSeriesValueFromSample(1, 12, out float value);
            // A 1000 Hz sine at 48 kHz has a 48-sample period, so sample 12 is the quarter-period
            // crest, 0.5.
            Assert.Equal(0.5f, value);
            a.GetTimeSeriesValueFromTime(1, 0.0001f, out value);
            // 0.0001 s is 4.8 samples; the expected value is sample 5's, so the time is rounded to
            // the nearest sample.
            Assert.Equal(Sine(1000, 0.5, 5), value, 6);
            // Samples 0 to 48 cover one whole period, so the extremes are the full ±0.5.
            a.GetMaxTimeSeriesValueInSegment(1, 0, 48, out float max);
            a.GetMinTimeSeriesValueInSegment(1, 0, 48, out float min);
            Assert.Equal(0.5f, max);
            Assert.Equal(-0.5f, min);
        }

        [Fact]
        public void SpectrumData()
        {
            var a = fixture.Fresh();
            a.FileOpen(SineWav());
            float[] freqs = null, data = null, real = null, imag = null;
            a.GetSpectrum(1, ref freqs, ref data);
            // A 1024-point FFT yields 512 bins.
            Assert.Equal(512, data.Length);
            Assert.Equal(1500f, freqs[Array.IndexOf(data, data.Max())]);
            // A sine of amplitude 0.5 reads 20·log10(0.5) ≈ −6.02 dB, so the spectrum is scaled to
            // the sine's peak amplitude.
            Assert.Equal(-6.02f, data.Max(), 2);
            a.GetSpectrumInSpan(1, 1000, 2000, ref freqs, ref data);
            Assert.All(freqs, f => Assert.InRange(f, 1000f, 2000f));
            // Bins 22 to 42 (1031.25 to 1968.75 Hz) lie inside 1000 to 2000 Hz; 1500 Hz is bin 32
            // among them.
            Assert.Contains(1500f, freqs);
            a.GetSpectrumValue(1, 1500, out float value);
            Assert.Equal(-6.02f, value, 2);
            a.GetSpectrumMinFrequency(1, out float minHz);
            a.GetSpectrumMaxFrequency(1, out float maxHz);
            Assert.Equal(0f, minHz);
            // The highest of the 512 bins is 511 × 46.875 Hz.
            Assert.Equal(511 * 46.875, maxHz, 1);

            a.GetComplexSpectrum(1, ref freqs, ref real, ref imag);
            // Bin 32 is 1500 Hz; its complex magnitude is the sine's amplitude, 0.5.
            Assert.Equal(0.5, Math.Sqrt(real[32] * real[32] + imag[32] * imag[32]), 3);
            a.GetComplexSpectrumInSpan(1, 1000, 2000, ref freqs, ref real, ref imag);
            Assert.Equal(freqs.Length, imag.Length);
            a.GetPhaseValue(1, 1500, out float phase);
            // A sine starting at zero phase reads −90 degrees.
            Assert.Equal(-90f, phase, 1);
            a.GetPhase(1, ref freqs, ref data);
            Assert.Equal(512, data.Length);
            // the span, not the whole phase spectrum (issue: wrong message names)
            a.GetPhaseInSpan(1, 1000, 2000, ref freqs, ref data);
            // 21 bins, 22 through 42, matching the span worked out for GetSpectrumInSpan above.
            Assert.Equal(21, data.Length);
            Assert.Equal(-90f, data[Array.IndexOf(freqs, 1500f)], 1);

            a.ClearSpectrum(1);
            a.GetPeakAmplitude(1, out float cleared);
            // A cleared spectrum reads −200 dB, the same floor seen elsewhere after clearing or
            // closing.
            Assert.Equal(-200f, cleared);
        }

        [Fact]
        public void PeakHold()
        {
            var a = fixture.Fresh();
            // 1500 Hz at -20 dB in the first frame, 3000 Hz at -6 dB in the second
            a.FileOpen(fixture.Wav("hold.wav", 2048, (c, i) => i < 1024 ? Sine(1500, 0.1, i) : Sine(3000, 0.5, i)));
            a.SetPeakHold(1, 1);
            a.FileGoToSample(0);
            // The reset after the first go-to empties the hold, so only the two frames processed
            // afterwards are held.
            a.ResetPeakHold(1);
            a.FileGoToSample(0);
            a.FileGoToSample(1024);
            a.GetPeakHoldSpectrumValue(1, 1500, out float held1500);
            a.GetSpectrumValue(1, 1500, out float now1500);
            Assert.Equal(-20f, held1500, 2);
            // The current frame holds only 3000 Hz, so 1500 Hz is far below the −20 dB still held.
            Assert.True(now1500 < -100);
            a.GetPeakHoldFrequency(1, out float freq);
            a.GetPeakHoldAmplitude(1, out float amplitude);
            a.GetPeakHoldTotalPower(1, 0, out float power);
            Assert.Equal(3000f, freq);
            Assert.Equal(-6.02f, amplitude, 2);
            // The held total power adds the squared amplitudes of both held tones, 0.1² + 0.5².
            Assert.Equal(10 * Math.Log10(0.01 + 0.25), power, 2);
            float[] freqs = null, data = null;
            a.GetPeakHoldSpectrum(1, ref freqs, ref data);
            Assert.Equal(-6.02f, data.Max(), 2);
            a.GetPeakHoldSpectrumInSpan(1, 1000, 2000, ref freqs, ref data);
            // The 1000 to 2000 Hz span excludes 3000 Hz, so only the −20 dB tone remains.
            Assert.Equal(-20f, data.Max(), 2);

            a.ClearPeakHoldSpectrum(1);
            a.GetPeakHoldAmplitude(1, out amplitude);
            Assert.Equal(-200f, amplitude);
        }

        // 1500 Hz at 0.5, harmonics 3000 Hz at 0.05 and 4500 Hz at 0.025, a tone at 7031.25 Hz at 0.01
        string DistortedWav() => fixture.Wav("distorted.wav", 1024, (c, i) => Sine(1500, 0.5, i) + Sine(3000, 0.05, i) + Sine(4500, 0.025, i) + Sine(7031.25, 0.01, i));

        [Fact]
        public void MeasurementsAndMarkers()
        {
            var a = fixture.Fresh();
            a.FileOpen(DistortedWav());
            // Squared amplitudes: the fundamental 0.25, the two harmonics together, and the
            // 7031.25 Hz tone counted as noise.
            double harmonics = 0.05 * 0.05 + 0.025 * 0.025, noise = 0.01 * 0.01, peak = 0.25;
            a.GetPeakFrequency(1, out float f);
            a.GetPeakAmplitude(1, out float amplitude);
            Assert.Equal(1500f, f);
            Assert.Equal(-6.02f, amplitude, 2);
            a.GetPeakFrequencyNth(1, 2, out f);
            a.GetPeakAmplitudeNth(1, 2, out amplitude);
            Assert.Equal(3000f, f);
            // The second largest peak is the 3000 Hz harmonic, 20·log10(0.05) ≈ −26.02 dB.
            Assert.Equal(-26.02f, amplitude, 2);
            a.GetPeakFrequencyNthSpan(1, 1, 4000, 8000, out f);
            a.GetPeakAmplitudeNthSpan(1, 2, 4000, 8000, out amplitude);
            Assert.Equal(4500f, f);
            // Within 4000 to 8000 Hz the largest peak is 4500 Hz and the second is the 0.01 tone
            // at 7031.25 Hz, 20·log10(0.01) = −40 dB.
            Assert.Equal(-40f, amplitude, 2);

            a.GetTotalPower(1, 0, out float power);
            Assert.Equal(10 * Math.Log10(peak + harmonics + noise), power, 2);
            a.GetTotalPowerSpan(1, 0, 2000, 8000, out power);
            // The span from 2000 Hz leaves out the fundamental, so only harmonics and noise add
            // up.
            Assert.Equal(10 * Math.Log10(harmonics + noise), power, 2);
            a.GetTHD(1, out float thd);
            // THD is 100·√(harmonic power / fundamental power); the span result matches because
            // 1000 to 8000 Hz holds every tone.
            Assert.Equal(100 * Math.Sqrt(harmonics / peak), thd, 2);
            a.GetTHDSpan(1, 1000, 8000, out thd);
            Assert.Equal(100 * Math.Sqrt(harmonics / peak), thd, 2);
            a.GetTHD_N(1, out float thdN);
            a.GetTHD_NSpan(1, 1000, 8000, out float thdNSpan);
            Assert.Equal(100 * Math.Sqrt((harmonics + noise) / peak), thdN, 2);
            Assert.Equal(thdN, thdNSpan, 2);
            a.GetSNR(1, out float snr);
            a.GetSNRSpan(1, 1000, 8000, out float snrSpan);
            Assert.Equal(10 * Math.Log10(peak / noise), snr, 1);
            Assert.Equal(snr, snrSpan, 1);
            a.GetSINAD(1, out float sinad);
            a.GetSINADSpan(1, 1000, 8000, out float sinadSpan);
            Assert.Equal(10 * Math.Log10((peak + harmonics + noise) / (harmonics + noise)), sinad, 1);
            Assert.Equal(sinad, sinadSpan, 1);
            // the two largest peaks: 1500 and 3000 Hz; products at 1500 and 4500 Hz
            a.GetIMD(1, out float imd);
            // Rounded to whole percent with zero digits of precision, as expected from the
            // products named above over the 3000 Hz peak's power.
            Assert.Equal(100 * Math.Sqrt((peak + 0.025 * 0.025) / (0.05 * 0.05)), imd, 0);

            // 3010 Hz lies nearest bin 64, so the marker snaps to 3000 Hz and reads that bin's
            // −26.02 dB.
            a.SetMarkerFreq(1, 1, 3010);
            a.GetMarkerFrequency(1, 1, out f);
            a.GetMarkerAmplitude(1, 1, out amplitude);
            Assert.Equal(3000f, f);
            Assert.Equal(-26.02f, amplitude, 2);
        }

        [Fact]
        public void LevelMeter()
        {
            var a = fixture.Fresh();
            // channel 2: channel 1 ten samples later, and one full-scale sample at 2000
            a.FileOpen(fixture.Wav("levels.wav", 4096, (c, i) => c == 0 ? Sine(1500, 0.5, i) : i == 2000 ? 1f : i < 10 ? 0f : Sine(1500, 0.5, i - 10), 2));
            a.ResetCSEL();
            a.FileGoToSample(0);
            // nine values in one reply (issue: GetLeqValues)
            a.GetLeqValues(1, out float leqT, out float leq, out float lsel, out float lpk, out float lmax, out float lmin, out float l10, out float l50, out float l90);
            // The RMS of a 0.5 sine is 0.5/√2, about −9.03 dB; the frame is steady, so Leq over
            // time and Leq agree.
            double expected = 20 * Math.Log10(0.5 / Math.Sqrt(2));
            Assert.Equal(expected, leqT, 2);
            Assert.Equal(expected, leq, 2);
            // The exposure level adds 10·log10 of the one frame's duration, 1024 / 48000 s.
            Assert.Equal(expected + 10 * Math.Log10(1024 / 48000.0), lsel, 2);
            Assert.Equal(-6.02f, lpk, 2);
            Assert.True(lmin <= l90 && l90 <= l50 && l50 <= l10 && l10 <= lmax);
            Assert.InRange(lmax - lmin, 0f, 1f);
            a.GetCSEL(1, out float csel);
            // Mean square 0.125 over 1024 samples at 48 kHz gives the exposure energy 1024 × 0.125
            // / 48000.
            Assert.Equal(10 * Math.Log10(1024 * 0.125 / 48000), csel, 2);
            a.GetDelayFinderValue(out float delay);
            // The delay finder reports channel 2's lag, 10 samples, as seconds.
            Assert.Equal(10 / 48000.0, delay, 1e-9);

            // The alert state flips between these two thresholds, 1 at 40 and 0 at 60.
            a.SetTriggerThreshold(40);
            a.GetAlertState(1, out int alert);
            Assert.Equal(1, alert);
            a.SetTriggerThreshold(60);
            a.GetAlertState(1, out alert);
            Assert.Equal(0, alert);

            a.ResetOverloadCount();
            // The frame from 1500 covers sample 2000, where only channel 2 reaches full scale, so
            // only its overload count rises.
            a.FileGoToSample(1500);
            a.GetOverloadCount(1, out int overloads1);
            a.GetOverloadCount(2, out int overloads2);
            Assert.Equal(0, overloads1);
            Assert.Equal(1, overloads2);
            a.ResetOverloadCount();
            a.GetOverloadCount(2, out overloads2);
            Assert.Equal(0, overloads2);
            a.ResetCSEL();
            a.GetCSEL(1, out csel);
            // After the reset the exposure level is back at the −200 dB floor.
            Assert.Equal(-200f, csel);
        }

        [Fact]
        public void SignalGenerator()
        {
            var a = fixture.Fresh();
            a.OpenGenerator();
            a.SetGeneratorSignalType(3, 0);
            a.LoadGeneratorMultiToneFile(3, "tones.txt");
            // Channel 1 at 3000 Hz and −12 dB and channel 2 at 1500 Hz are read back as each
            // channel's peak.
            a.SetGeneratorFreq(1, 3000);
            a.SetGeneratorLevel(1, -12);
            a.SetGeneratorFreq(2, 1500);
            a.RunGenerator();
            a.GetPeakFrequency(1, out float f1);
            a.GetPeakAmplitude(1, out float amplitude);
            a.GetPeakFrequency(2, out float f2);
            Assert.Equal(3000f, f1);
            Assert.Equal(-12f, amplitude, 2);
            Assert.Equal(1500f, f2);
            a.StopGenerator();
            a.CloseGenerator();
            a.GetPeakAmplitude(1, out amplitude);
            // With the generator closed channel 1 has no signal and reads the −200 dB floor.
            Assert.Equal(-200f, amplitude);
        }

        [Fact]
        public void CalibrationAndCompensation()
        {
            var a = fixture.Fresh();
            a.FileOpen(SineWav());
            a.SetCompensationFile(1, "mic.txt");
            a.EnableCompensationFile(1);
            a.DisableCompensationFile(1);
            // After calibrating to 94 the uncalibrated −9.03 dB reading of the 0.5 sine maps to
            // 94, and disabling then enabling switches between the two.
            a.CalibrateToExternalSource(1, 94);
            Assert.Equal(94f, Leq(a), 2);
            a.DisableCalibration(1);
            Assert.Equal(-9.03f, Leq(a), 2);
            a.EnableCalibration(1);
            Assert.Equal(94f, Leq(a), 2);

            string file = Path.Combine(fixture.Dir, "cal.txt");
            // The 94 calibration is saved first so that loading it after the 0 dBr calibration
            // proves the file restores it.
            a.SaveCalibrationFile(1, file);
            a.CalibrateToZeroDBr(1, 1500);
            a.GetSpectrumValue(1, 1500, out float value);
            Assert.Equal(0f, value, 2);
            a.LoadCalibrationFile(1, file);
            Assert.Equal(94f, Leq(a), 2);
        }

        /// <summary>
        /// Returns only the second of the nine values from GetLeqValues, the Leq.
        /// </summary>
        static float Leq(IAnalyzerSC a)
        {
            a.GetLeqValues(1, out _, out float leq, out _, out _, out _, out _, out _, out _, out _);
            return leq;
        }

        [Fact]
        public void ConfigurationFiles()
        {
            var a = fixture.Fresh();
            string file = Path.Combine(fixture.Dir, "analyzer.cfg");
            // 2048 is saved, then 512 gives 256 bins; loading the file brings back 2048 and its
            // 1024 bins.
            a.SetFFTsize(2048);
            a.SaveConfig(file);
            a.SetFFTsize(512);
            float[] freqs = null, data = null;
            a.GetSpectrum(1, ref freqs, ref data);
            Assert.Equal(256, data.Length);
            a.LoadConfig(file);
            a.GetSpectrum(1, ref freqs, ref data);
            Assert.Equal(1024, data.Length);
        }

        [Fact]
        public void DataLogging()
        {
            var a = fixture.Fresh();
            string file = Path.Combine(fixture.Dir, "datalog.txt");
            a.FileOpen(SineWav());
            a.SetDataLoggingFile(1, file);
            a.DataLoggingEnable();
            // Only the two frames processed while logging was on write lines; the frame at 2048
            // comes after DataLoggingDisable.
            a.FileGoToSample(0);
            a.FileGoToSample(1024);
            a.DataLoggingDisable();
            a.FileGoToSample(2048);
            // A call with a reply, so that the server has finished the calls above before the file
            // is read.
            a.GetFFTCount(out _);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            // The first line's first two fields are 0 and 1500, the frame at sample 0 and the
            // tone's frequency.
            Assert.Equal(new[] { "0", "1500" }, lines[0].Split('\t').Take(2));
        }

        [Fact]
        public void PlotsAndOutputFiles()
        {
            var a = fixture.Fresh();
            a.FileOpen(SineWav());
            a.OpenPlot(1, 0);
            a.SetAmplitudeScaleType(1, 0);
            a.SetFrequencyScaleType(1, 0, 3);
            a.SetSpectrumPlotFrequencySpan(1, 0, 20000);
            a.SetSpectrumPlotTop(1, 0);
            a.SetSpectrumPlotRange(1, 120);
            a.SetSpectrumPlotGraphType(1, 0);
            a.SetTimeSeriesPlotTimeSpan(0, 0.1f);
            a.FileBuildSpectrogramPlot(0, 0.05f);
            a.FileBuildSurfacePlot(0, 0.05f);
            a.PrintPlot(1, 0);
            a.ClosePlot(1, 0);

            string text = Path.Combine(fixture.Dir, "spectrum.txt"), bitmap = Path.Combine(fixture.Dir, "plot.bmp");
            a.WriteSpectrumToTextFile(1, text, 0);
            a.WritePlotToBitmapFile(1, 0, bitmap);
            // A call with a reply, so that both output files are complete before they are read.
            a.GetFFTCount(out _);
            // Parsed in the test's own locale; no comma locale is set here.
            var rows = File.ReadAllLines(text).Select(l => l.Split('\t').Select(double.Parse).ToArray()).ToArray();
            Assert.Equal(512, rows.Length);
            // The row with the highest amplitude is the 1500 Hz tone.
            Assert.Equal(1500, rows.OrderByDescending(r => r[1]).First()[0]);
            // Every BMP file starts with the two bytes "BM".
            Assert.Equal("BM", new string(File.ReadAllBytes(bitmap).Take(2).Select(b => (char)b).ToArray()));
        }

        [Fact]
        public void Overlays()
        {
            var a = fixture.Fresh();
            a.FileOpen(SineWav());
            string saved = Path.Combine(fixture.Dir, "a.ovl"), again = Path.Combine(fixture.Dir, "b.ovl");
            a.SetOverlay(1, 0, 0, "reference");
            a.ShowOverlay(1, 0);
            a.HideOverlay(1, 0);
            a.SaveOverlay(1, 0, saved);
            a.FileClose();
            // The overlay saved from slot 0 is loaded into slot 1 with no file open, and saved
            // again to prove the name line and the 1500 Hz, −6.02 dB row survive the round trip.
            a.LoadOverlay(1, 1, saved);
            a.SaveOverlay(1, 1, again);
            a.GetFFTCount(out _);
            string overlay = File.ReadAllText(again);
            Assert.StartsWith("reference\n", overlay);
            Assert.Contains("\n1500\t-6.02", overlay);
        }

        [Fact]
        public void ApplicationWindow()
        {
            var a = fixture.Fresh();
            a.MinimizeApplication();
            a.MaximizeApplication();
            a.RestoreApplication();
            a.HideApplication();
            a.ShowApplication();
            // A call with a reply, so that the window calls before it are already in the log.
            a.GetFFTCount(out _);
            string log = fixture.Log();
            foreach (var call in new[] { "Minimize", "Maximize", "Restore", "Hide", "Show" })
                Assert.Contains(string.Format("[INF] {0}Application(", call), log);
        }

        [Fact]
        public void DigitalIO()
        {
            var a = fixture.Fresh();
            // The value written to the output lines is expected back on the input lines.
            a.SetDigitalOutputLineState(0x5A);
            a.GetDigitalInputLineState(out ushort state);
            Assert.Equal(0x5A, state);
        }

        [Fact]
        public void Macros()
        {
            var a = fixture.Fresh();
            a.OpenMacroFile("test.mac");
            a.RunMacro();
            a.StopMacro();
            // A call with a reply, so that the macro calls are logged before the log is read.
            a.GetFFTCount(out _);
            string log = fixture.Log();
            Assert.Contains("[INF] OpenMacroFile(test.mac)", log);
            Assert.Contains("[INF] RunMacro(", log);
            Assert.Contains("[INF] StopMacro(", log);
        }

        [Fact]
        public void THDvsFrequency()
        {
            var a = fixture.Fresh();
            string file = Path.Combine(fixture.Dir, "thd.txt");
            a.FileOpen(DistortedWav());
            a.SetGeneratorFreq(1, 1500);
            a.OpenTHDvsFreq();
            a.RunTHDvsFreq();
            a.SaveTHDvsFreq(file);
            a.CloseTHDvsFreq();
            a.GetTHD(1, out float thd);
            // The last row of the saved sweep has the generator frequency first and its THD
            // second, matching GetTHD on the open file.
            var row = File.ReadAllLines(file).Last().Split('\t').Select(double.Parse).ToArray();
            Assert.Equal(1500, row[0]);
            Assert.Equal(thd, row[1], 3);
        }

        [Fact]
        public void Triggers()
        {
            var a = fixture.Fresh();
            a.FileOpen(SineWav());
            a.SetTriggerThreshold(50);
            // Taken first because the count is not reset; only the two triggers while enabled add
            // to it.
            a.GetTriggerCount(out uint count0);
            a.TriggerEnable();
            a.Trigger();
            a.Trigger();
            a.TriggerDisable();
            a.Trigger();
            a.GetTriggerCount(out uint count);
            Assert.Equal(count0 + 2, count);

            a.FileGoToSample(0);
            float[] times = null, data = null;
            a.GetTriggerTimeSeries(1, ref times, ref data);
            // One 1024-sample frame from sample 0, with times at index / 48000 s.
            Assert.Equal(1024, data.Length);
            Assert.Equal(Sine(1500, 0.5, 3), data[3]);
            Assert.Equal(3 / 48000.0, times[3], 1e-9);
            a.GetMaxValueInTriggerSeries(1, out float max);
            a.GetMinValueInTriggerSeries(1, out float min);
            Assert.Equal(0.5f, max);
            Assert.Equal(-0.5f, min);
        }

        [Fact]
        public void Metadata()
        {
            var a = fixture.Fresh();
            a.SetMetadata("<take id='7'>room A</take>");
            a.GetMetadata(out string text);
            Assert.Equal("<take id='7'>room A</take>", text);
            // tab-indented, with commas, and longer than one socket read (issue: metadata cut short)
            string xml = "<takes>\n" + string.Concat(Enumerable.Range(1, 40).Select(i => string.Format("\t<take id='{0}'>room A, mic 2 * 3</take>\n", i))) + "</takes>";
            // Besides tabs and commas the text holds "*", which also separates a message name from
            // its arguments in the server's message format.
            a.SetMetadata(xml);
            a.GetMetadata(out text);
            Assert.Equal(xml, text);
        }
    }
}
