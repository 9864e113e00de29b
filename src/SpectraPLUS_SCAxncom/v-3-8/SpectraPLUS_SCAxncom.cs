#pragma warning disable 1591

namespace SpectraPLUS_SCAutomationLib
{
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("74EF3806-4A7C-4CDB-8243-D583010F0875")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
#if !INTEROP_ASSEMBLY
	[System.Runtime.InteropServices.TypeIdentifier()]
#endif
	public interface ISpectraPLUS_SC
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Run();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Stop();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Record();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RecordPause();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RecordResume();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetMode([System.Runtime.InteropServices.In()] int mode);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetNumChannels([System.Runtime.InteropServices.In()] int num_channels);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetDualChannelProcessingMode([System.Runtime.InteropServices.In()] int proc_mode);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileOpen([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string wav_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileSave([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string wav_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileClose();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileRewind();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileForward();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileGoToTime([System.Runtime.InteropServices.In()] float seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileGoToSample([System.Runtime.InteropServices.In()] uint sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FilePlaySegmentTime([System.Runtime.InteropServices.In()] float start_seconds, [System.Runtime.InteropServices.In()] float stop_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FilePlaySegmentSample([System.Runtime.InteropServices.In()] uint start_sample, [System.Runtime.InteropServices.In()] uint stop_sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileFilterSegmentTime([System.Runtime.InteropServices.In()] float start_seconds, [System.Runtime.InteropServices.In()] float stop_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileFilterSegmentSample([System.Runtime.InteropServices.In()] uint start_sample, [System.Runtime.InteropServices.In()] uint stop_sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileProcessSegmentTime([System.Runtime.InteropServices.In()] float start_seconds, [System.Runtime.InteropServices.In()] float stop_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileProcessSegmentSample([System.Runtime.InteropServices.In()] uint start_sample, [System.Runtime.InteropServices.In()] uint stop_sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileStep([System.Runtime.InteropServices.In()] int numFFTSteps);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ResetOverloadCount();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetAverageSize([System.Runtime.InteropServices.In()] int size);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ResetAverage();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetPeakHold([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] int peak_hold_type);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ResetPeakHold([System.Runtime.InteropServices.In()] int channel);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetOverlapPercentage([System.Runtime.InteropServices.In()] int overlap_percent);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetCompensationFile([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string mic_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetMarkerFreq([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] int marker, [System.Runtime.InteropServices.In()] float freqHz);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RunGenerator();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void StopGenerator();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetGeneratorSignalType([System.Runtime.InteropServices.In()] int channel_sig, [System.Runtime.InteropServices.In()] int signal_type);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetGeneratorLevel([System.Runtime.InteropServices.In()] int channel_sig, [System.Runtime.InteropServices.In()] float levelDBFS);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void LoadConfig([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cfg_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SaveConfig([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cfg_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DataLoggingEnable();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DataLoggingDisable();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void LoadCalibrationFile([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string short_cal_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SaveCalibrationFile([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cal_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void CalibrateToExternalSource([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] float source_level);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetCurrentFileTime(out float seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTotalFileTime(out float seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetCurrentFileSample(out uint sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTotalFileSamples(out uint samples);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetFFTCount(out int fftcount);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetOverloadCount([System.Runtime.InteropServices.In()] int channel, out int overloadcount);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakFrequency([System.Runtime.InteropServices.In()] int channel_ext, out float freq);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakFrequencyNth([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int peak_number, out float freq);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakFrequencyNthSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int peak_number, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, out float freq);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakAmplitude([System.Runtime.InteropServices.In()] int channel_ext, out float amplitude);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakAmplitudeNth([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int peak_number, out float amplitude);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakAmplitudeNthSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int peak_number, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, out float amplitude);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTotalPower([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int weighting, out float power);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTotalPowerSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int weighting, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, out float power);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTHD([System.Runtime.InteropServices.In()] int channel_ext, out float thd);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTHDSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, out float thd);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTHD_N([System.Runtime.InteropServices.In()] int channel_ext, out float thd_n);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTHD_NSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, out float thd_n);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetIMD([System.Runtime.InteropServices.In()] int channel_ext, out float imd);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetSNR([System.Runtime.InteropServices.In()] int channel_ext, out float snr);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetSNRSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, out float snr);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetSINAD([System.Runtime.InteropServices.In()] int channel_ext, out float sinad);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetSINADSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, out float sinad);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetMarkerFrequency([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int marker, out float freq);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetMarkerAmplitude([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int marker, out float amplitude);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ConvertTimeToSample([System.Runtime.InteropServices.In()] float time_seconds, out uint sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ConvertSampleToTime([System.Runtime.InteropServices.In()] uint sample, out float time_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTimeSeriesValueFromTime([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] float time_seconds, out float value);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTimeSeriesValueFromSample([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] uint sample, out float value);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetMaxTimeSeriesValueInSegment([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] uint startSample, [System.Runtime.InteropServices.In()] uint stopSample, out float value);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetMinTimeSeriesValueInSegment([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] uint startSample, [System.Runtime.InteropServices.In()] uint stopSample, out float value);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTimeSeriesFromFile([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaTimes, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTimeSeriesFromFileSegmentSample([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] uint startSample, [System.Runtime.InteropServices.In()] uint stopSample, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaTimes, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTimeSeriesFromFileSegmentTime([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] float startSecs, [System.Runtime.InteropServices.In()] float stopSecs, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaTimes, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetSpectrumMinFrequency([System.Runtime.InteropServices.In()] int channel_ext, out float freq);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetSpectrumMaxFrequency([System.Runtime.InteropServices.In()] int channel_ext, out float freq);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetSpectrumValue([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float freqHz, out float value);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetSpectrum([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaFrequencies, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetSpectrumInSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaFrequencies, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakHoldSpectrumValue([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float freqHz, out float value);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakHoldSpectrum([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaFrequencies, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakHoldSpectrumInSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaFrequencies, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPhaseValue([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float freqHz, out float value);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPhase([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaFrequencies, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPhaseInSpan([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaFrequencies, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetLeqValues([System.Runtime.InteropServices.In()] int channel, out float LeqT, out float Leq, out float Lsel, out float Lpk, out float Lmax, out float Lmin, out float L10, out float L50, out float L90);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void IsRunning(out int runStatus);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Play();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetSamplingRate([System.Runtime.InteropServices.In()] int rate);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetSamplingPrecision([System.Runtime.InteropServices.In()] int bits);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetFFTsize([System.Runtime.InteropServices.In()] int fft_size);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetSmoothingWindow([System.Runtime.InteropServices.In()] int window);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetAverageMode([System.Runtime.InteropServices.In()] int mode);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetAverageType([System.Runtime.InteropServices.In()] int type);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void EnablePSD([System.Runtime.InteropServices.In()] int channel);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DisablePSD([System.Runtime.InteropServices.In()] int channel);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetSpectrumWeighting([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] int weight);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetTotalPowerWeighting([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] int weight);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ClearSpectrum([System.Runtime.InteropServices.In()] int channel_ext);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ClearPeakHoldSpectrum([System.Runtime.InteropServices.In()] int channel_ext);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetAmplitudeScaleType([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] int type);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetFrequencyScaleType([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] int type, [System.Runtime.InteropServices.In()] int octave_number);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetSpectrumPlotFrequencySpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float freq_start, [System.Runtime.InteropServices.In()] float freq_stop);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetSpectrumPlotTop([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float plot_top);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetSpectrumPlotRange([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float plot_range);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetSpectrumPlotGraphType([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float graph_type);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Trigger();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void TriggerEnable();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void TriggerDisable();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void OpenPlot([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int plot_type);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ClosePlot([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int plot_type);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MinimizeApplication();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MaximizeApplication();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RestoreApplication();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void HideApplication();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShowApplication();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void OpenGenerator();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void CloseGenerator();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetFilterFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string flt_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetFilterChannel([System.Runtime.InteropServices.In()] int filter_channel);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetRunControl(int run_mode, int fft_limit, float time_limit_secs, float start_delay_secs);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileCutTime(float start_seconds, float stop_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileCutSamples(int start_sample, int stop_sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileCopyTime(float start_seconds, float stop_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileCopySamples(int start_sample, int stop_sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FilePasteTime(float paste_position_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FilePasteSamples(int paste_position_sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileMuteTime(float start_seconds, float stop_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileMuteSamples(int start_sample, int stop_sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void EnableCompensationFile(int channel);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DisableCompensationFile(int channel);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetGeneratorFreq([System.Runtime.InteropServices.In()] int channel_sig, [System.Runtime.InteropServices.In()] float freqHz);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetDataLoggingFile(int channel, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string log_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void EnableCalibration(int channel);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DisableCalibration(int channel);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetComplexSpectrum([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaFrequencies, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaDataR, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaDataI);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetComplexSpectrumInSpan([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] float startHz, [System.Runtime.InteropServices.In()] float stopHz, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaFrequencies, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaDataR, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaDataI);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetTriggerThreshold([System.Runtime.InteropServices.In()] float threshold_pct);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void CalibrateToZeroDBr([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] float freq);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void WritePlotToBitmapFile([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int plot_type, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bmp_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetOverlay([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int overlay_index, [System.Runtime.InteropServices.In()] int create_from_peak_hold, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szLegend);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShowOverlay([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int overlay_index);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void HideOverlay([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int overlay_index);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SaveOverlay([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int overlay_index, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ovl_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void LoadOverlay([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int overlay_index, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ovl_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetDigitalInputLineState(out ushort pwLineState);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetDigitalOutputLineState([System.Runtime.InteropServices.In()] ushort wLineState);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileBuildSpectrogramPlot([System.Runtime.InteropServices.In()] float start_seconds, [System.Runtime.InteropServices.In()] float stop_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void FileBuildSurfacePlot([System.Runtime.InteropServices.In()] float start_seconds, [System.Runtime.InteropServices.In()] float stop_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetTimeSeriesPlotTimeSpan([System.Runtime.InteropServices.In()] float start_seconds, [System.Runtime.InteropServices.In()] float stop_seconds);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetInputDevice([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string device_name, [System.Runtime.InteropServices.In()] int driver_mode);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetOutputDevice([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string device_name, [System.Runtime.InteropServices.In()] int driver_mode);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetDAQInputGainAndIEPE([System.Runtime.InteropServices.In()] int gain, [System.Runtime.InteropServices.In()] int iepe_left, [System.Runtime.InteropServices.In()] int iepe_right);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void OpenMacroFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string macro_name);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RunMacro();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void StopMacro();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PrintPlot([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int plot_type);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void WriteSpectrumToTextFile([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string txt_filename, [System.Runtime.InteropServices.In()] int bCreateFromPeakHold);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void OpenTHDvsFreq();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RunTHDvsFreq();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SaveTHDvsFreq([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string thd_filename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void CloseTHDvsFreq();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetDelayFinderValue(out float delay);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetCrossChannelDelay([System.Runtime.InteropServices.In()] float delay);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void LoadGeneratorMultiToneFile([System.Runtime.InteropServices.In()] int channel_sig, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szTonesFilename);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetDecimationRatio([System.Runtime.InteropServices.In()] int decimation_ratio);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PerformHilbertTransform([System.Runtime.InteropServices.In()] int start_sample, [System.Runtime.InteropServices.In()] int stop_sample);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetMetadata([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szMetadata);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetMetadata([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string szMetadata);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTriggerCount(out uint trig_count);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetMaxValueInTriggerSeries([System.Runtime.InteropServices.In()] int channel, out float value);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetMinValueInTriggerSeries([System.Runtime.InteropServices.In()] int channel, out float value);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTriggerTimeSeries([System.Runtime.InteropServices.In()] int channel, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaTimes, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array psaData);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakHoldFrequency([System.Runtime.InteropServices.In()] int channel_ext, out float freq);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakHoldAmplitude([System.Runtime.InteropServices.In()] int channel_ext, out float amplitude);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetPeakHoldTotalPower([System.Runtime.InteropServices.In()] int channel_ext, [System.Runtime.InteropServices.In()] int weighting, out float power);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetCSEL([System.Runtime.InteropServices.In()] int channel_ext, out float csel);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ResetCSEL();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetAlertState([System.Runtime.InteropServices.In()] int channel_ext, out int alert_state);
	}

	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("74EF3806-4A7C-4CDB-8243-D583010F0875")]
#if !INTEROP_ASSEMBLY
	[System.Runtime.InteropServices.TypeIdentifier()]
#endif
	public interface SpectraPLUS_SCClass : ISpectraPLUS_SC
	{
	}
}

#pragma warning restore 1591
