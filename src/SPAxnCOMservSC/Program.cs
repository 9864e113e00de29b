/*
 * Runs a one-client TCP server on a localhost address. It turns tab-delimited text messages into
 * calls on a SpectraPLUS_SC automation object and sends results back over the same socket. Main
 * makes numbers use the invariant decimal point, then starts the server when it gets exactly one
 * integer port argument. StartServer accepts one connection and rebuilds messages that arrive
 * split across reads. It splits each message into a name and comma-separated parameters, which it
 * stores in a shared static list. It then either creates the analyzer and an optional logger for
 * an "Init" message, or looks the name up in a dispatch table. Handlers read their arguments from
 * that list, call the analyzer through a null-conditional and, for queries, reply with ASCII text
 * or length-prefixed float arrays, so Init has to come first for anything to reach an analyzer.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using SpectraPLUS_SCAutomationLib;

namespace SPAxnCOMservSC
{
    /// <summary>
    /// All server state lives in static fields, so a process serves one connection and drives one
    /// analyzer at a time. Handlers run one after another on the receive loop's thread, which is
    /// what lets them share the parameters list without locking.
    /// </summary>
    class Program
    {

        /// <summary>
        /// Maps message names to handlers. The dictionary uses the default ordinal, case-sensitive
        /// comparer, so "run" does not match "Run". "Init" is not a key, because StartServer tests
        /// for it before it consults this table. Keys must be unique: the collection initializer
        /// calls Add, so a repeated name throws when the class is first used. A new command needs
        /// an entry here and a handler below.
        /// </summary>
        private static Dictionary<string, Action> apiFunctions = new Dictionary<string, Action>{
            { "Run",  () => Run() },
            { "Stop", () => Stop() },
            { "Record", () => Record() },
            { "RecordPause", () => RecordPause() },
            { "RecordResume", () => RecordResume() },
            { "SetMode", () => SetMode() },
            { "SetNumChannels", () => SetNumChannels() },
            { "SetDualChannelProcessingMode", () => SetDualChannelProcessingMode() },
            { "FileOpen", () => FileOpen() },
            { "FileSave", () => FileSave() },
            { "FileClose", () => FileClose() },
            { "FileRewind", () => FileRewind() },
            { "FileForward", () => FileForward() },
            { "FileGoToTime", () => FileGoToTime() },
            { "FileGoToSample", () => FileGoToSample() },
            { "FilePlaySegmentTime", () => FilePlaySegmentTime() },
            { "FilePlaySegmentSample", () => FilePlaySegmentSample() },
            { "FileFilterSegmentTime", () => FileFilterSegmentTime() },
            { "FileFilterSegmentSample", () => FileFilterSegmentSample() },
            { "FileProcessSegmentTime", () => FileProcessSegmentTime() },
            { "FileProcessSegmentSample", () => FileProcessSegmentSample() },
            { "FileStep", () => FileStep() },
            { "ResetOverloadCount", () => ResetOverloadCount() },
            { "SetAverageSize", () => SetAverageSize() },
            { "ResetAverage", () => ResetAverage() },
            { "SetPeakHold", () => SetPeakHold() },
            { "ResetPeakHold", () => ResetPeakHold() },
            { "SetOverlapPercentage", () => SetOverlapPercentage() },
            { "SetCompensationFile", () => SetCompensationFile() },
            { "SetMarkerFreq", () => SetMarkerFreq() },
            { "RunGenerator", () => RunGenerator() },
            { "StopGenerator", () => StopGenerator() },
            { "SetGeneratorSignalType", () => SetGeneratorSignalType() },
            { "SetGeneratorLevel", () => SetGeneratorLevel() },
            { "LoadConfig", () => LoadConfig() },
            { "SaveConfig", () => SaveConfig() },
            { "DataLoggingEnable", () => DataLoggingEnable() },
            { "DataLoggingDisable", () => DataLoggingDisable() },
            { "LoadCalibrationFile", () => LoadCalibrationFile() },
            { "SaveCalibrationFile", () => SaveCalibrationFile() },
            { "CalibrateToExternalSource", () => CalibrateToExternalSource() },
            { "GetCurrentFileTime", () => GetCurrentFileTime() },
            { "GetTotalFileTime", () => GetTotalFileTime() },
            { "GetCurrentFileSample", () => GetCurrentFileSample() },
            { "GetTotalFileSamples", () => GetTotalFileSamples() },
            { "GetFFTCount", () => GetFFTCount() },
            { "GetOverloadCount", () => GetOverloadCount() },
            { "GetPeakFrequency", () => GetPeakFrequency() },
            { "GetPeakFrequencyNth", () => GetPeakFrequencyNth() },
            { "GetPeakFrequencyNthSpan", () => GetPeakFrequencyNthSpan() },
            { "GetPeakAmplitude", () => GetPeakAmplitude() },
            { "GetPeakAmplitudeNth", () => GetPeakAmplitudeNth() },
            { "GetPeakAmplitudeNthSpan", () => GetPeakAmplitudeNthSpan() },
            { "GetTotalPower", () => GetTotalPower() },
            { "GetTotalPowerSpan", () => GetTotalPowerSpan() },
            { "GetTHD", () => GetTHD() },
            { "GetTHDSpan", () => GetTHDSpan() },
            { "GetTHD_N", () => GetTHD_N() },
            { "GetTHD_NSpan", () => GetTHD_NSpan() },
            { "GetIMD", () => GetIMD() },
            { "GetSNR", () => GetSNR() },
            { "GetSNRSpan", () => GetSNRSpan() },
            { "GetSINAD", () => GetSINAD() },
            { "GetSINADSpan", () => GetSINADSpan() },
            { "GetMarkerFrequency", () => GetMarkerFrequency() },
            { "GetMarkerAmplitude", () => GetMarkerAmplitude() },
            { "ConvertTimeToSample", () => ConvertTimeToSample() },
            { "ConvertSampleToTime", () => ConvertSampleToTime() },
            { "GetTimeSeriesValueFromTime", () => GetTimeSeriesValueFromTime() },
            { "GetTimeSeriesValueFromSample", () => GetTimeSeriesValueFromSample() },
            { "GetMaxTimeSeriesValueInSegment", () => GetMaxTimeSeriesValueInSegment() },
            { "GetMinTimeSeriesValueInSegment", () => GetMinTimeSeriesValueInSegment() },
            { "GetTimeSeriesFromFile", () => GetTimeSeriesFromFile() },
            { "GetTimeSeriesFromFileSegmentSample", () => GetTimeSeriesFromFileSegmentSample() },
            { "GetTimeSeriesFromFileSegmentTime", () => GetTimeSeriesFromFileSegmentTime() },
            { "GetSpectrumMinFrequency", () => GetSpectrumMinFrequency() },
            { "GetSpectrumMaxFrequency", () => GetSpectrumMaxFrequency() },
            { "GetSpectrumValue", () => GetSpectrumValue() },
            { "GetSpectrum", () => GetSpectrum() },
            { "GetSpectrumInSpan", () => GetSpectrumInSpan() },
            { "GetPeakHoldSpectrumValue", () => GetPeakHoldSpectrumValue() },
            { "GetPeakHoldSpectrum", () => GetPeakHoldSpectrum() },
            { "GetPeakHoldSpectrumInSpan", () => GetPeakHoldSpectrumInSpan() },
            { "GetPhaseValue", () => GetPhaseValue() },
            { "GetPhase", () => GetPhase() },
            { "GetPhaseInSpan", () => GetPhaseInSpan() },
            { "GetLeqValues", () => GetLeqValues() },
            { "IsRunning", () => IsRunning() },
            { "Play", () => Play() },
            { "SetSamplingRate", () => SetSamplingRate() },
            { "SetSamplingPrecision", () => SetSamplingPrecision() },
            { "SetFFTsize", () => SetFFTsize() },
            { "SetSmoothingWindow", () => SetSmoothingWindow() },
            { "SetAverageMode", () => SetAverageMode() },
            { "SetAverageType", () => SetAverageType() },
            { "EnablePSD", () => EnablePSD() },
            { "DisablePSD", () => DisablePSD() },
            { "SetSpectrumWeighting", () => SetSpectrumWeighting() },
            { "SetTotalPowerWeighting", () => SetTotalPowerWeighting() },
            { "ClearSpectrum", () => ClearSpectrum() },
            { "ClearPeakHoldSpectrum", () => ClearPeakHoldSpectrum() },
            { "SetAmplitudeScaleType", () => SetAmplitudeScaleType() },
            { "SetFrequencyScaleType", () => SetFrequencyScaleType() },
            { "SetSpectrumPlotFrequencySpan", () => SetSpectrumPlotFrequencySpan() },
            { "SetSpectrumPlotTop", () => SetSpectrumPlotTop() },
            { "SetSpectrumPlotRange", () => SetSpectrumPlotRange() },
            { "SetSpectrumPlotGraphType", () => SetSpectrumPlotGraphType() },
            { "Trigger", () => Trigger() },
            { "TriggerEnable", () => TriggerEnable() },
            { "TriggerDisable", () => TriggerDisable() },
            { "OpenPlot", () => OpenPlot() },
            { "ClosePlot", () => ClosePlot() },
            { "MinimizeApplication", () => MinimizeApplication() },
            { "MaximizeApplication", () => MaximizeApplication() },
            { "RestoreApplication", () => RestoreApplication() },
            { "HideApplication", () => HideApplication() },
            { "ShowApplication", () => ShowApplication() },
            { "OpenGenerator", () => OpenGenerator() },
            { "CloseGenerator", () => CloseGenerator() },
            { "SetFilterFile", () => SetFilterFile() },
            { "SetFilterChannel", () => SetFilterChannel() },
            { "SetRunControl", () => SetRunControl() },
            { "FileCutTime", () => FileCutTime() },
            { "FileCutSamples", () => FileCutSamples() },
            { "FileCopyTime", () => FileCopyTime() },
            { "FileCopySamples", () => FileCopySamples() },
            { "FilePasteTime", () => FilePasteTime() },
            { "FilePasteSamples", () => FilePasteSamples() },
            { "FileMuteTime", () => FileMuteTime() },
            { "FileMuteSamples", () => FileMuteSamples() },
            { "EnableCompensationFile", () => EnableCompensationFile() },
            { "DisableCompensationFile", () => DisableCompensationFile() },
            { "SetGeneratorFreq", () => SetGeneratorFreq() },
            { "SetDataLoggingFile", () => SetDataLoggingFile() },
            { "EnableCalibration", () => EnableCalibration() },
            { "DisableCalibration", () => DisableCalibration() },
            { "GetComplexSpectrum", () => GetComplexSpectrum() },
            { "GetComplexSpectrumInSpan", () => GetComplexSpectrumInSpan() },
            { "SetTriggerThreshold", () => SetTriggerThreshold() },
            { "CalibrateToZeroDBr", () => CalibrateToZeroDBr() },
            { "WritePlotToBitmapFile", () => WritePlotToBitmapFile() },
            { "SetOverlay", () => SetOverlay() },
            { "ShowOverlay", () => ShowOverlay() },
            { "HideOverlay", () => HideOverlay() },
            { "SaveOverlay", () => SaveOverlay() },
            { "LoadOverlay", () => LoadOverlay() },
            { "GetDigitalInputLineState", () => GetDigitalInputLineState() },
            { "SetDigitalOutputLineState", () => SetDigitalOutputLineState() },
            { "FileBuildSpectrogramPlot", () => FileBuildSpectrogramPlot() },
            { "FileBuildSurfacePlot", () => FileBuildSurfacePlot() },
            { "SetTimeSeriesPlotTimeSpan", () => SetTimeSeriesPlotTimeSpan() },
            { "SetInputDevice", () => SetInputDevice() },
            { "SetOutputDevice", () => SetOutputDevice() },
            { "SetDAQInputGainAndIEPE", () => SetDAQInputGainAndIEPE() },
            { "OpenMacroFile", () => OpenMacroFile() },
            { "RunMacro", () => RunMacro() },
            { "StopMacro", () => StopMacro() },
            { "PrintPlot", () => PrintPlot() },
            { "WriteSpectrumToTextFile", () => WriteSpectrumToTextFile() },
            { "OpenTHDvsFreq", () => OpenTHDvsFreq() },
            { "RunTHDvsFreq", () => RunTHDvsFreq() },
            { "SaveTHDvsFreq", () => SaveTHDvsFreq() },
            { "CloseTHDvsFreq", () => CloseTHDvsFreq() },
            { "GetDelayFinderValue", () => GetDelayFinderValue() },
            { "SetCrossChannelDelay", () => SetCrossChannelDelay() },
            { "LoadGeneratorMultiToneFile", () => LoadGeneratorMultiToneFile() },
            { "SetDecimationRatio", () => SetDecimationRatio() },
            { "PerformHilbertTransform", () => PerformHilbertTransform() },
            { "SetMetadata", () => SetMetadata() },
            { "GetMetadata", () => GetMetadata() },
            { "GetTriggerCount", () => GetTriggerCount() },
            { "GetMaxValueInTriggerSeries", () => GetMaxValueInTriggerSeries() },
            { "GetMinValueInTriggerSeries", () => GetMinValueInTriggerSeries() },
            { "GetTriggerTimeSeries", () => GetTriggerTimeSeries() },
            { "GetPeakHoldFrequency", () => GetPeakHoldFrequency() },
            { "GetPeakHoldAmplitude", () => GetPeakHoldAmplitude() },
            { "GetPeakHoldTotalPower", () => GetPeakHoldTotalPower() },
            { "GetCSEL", () => GetCSEL() },
            { "ResetCSEL", () => ResetCSEL() },
            { "GetAlertState", () => GetAlertState() }
        };
        /// <summary>
        /// Bound listening socket. Accept is called on it once, so later connection attempts wait
        /// in the backlog and are never served.
        /// </summary>
        private static Socket listener;
        /// <summary>
        /// The accepted client connection. It carries incoming messages and every reply, and it is
        /// null until Accept returns, so handlers can only work after a client has connected.
        /// </summary>
        private static Socket sender;
        /// <summary>
        /// Filled by int.TryParse in Main. When parsing fails it is left at 0, but StartServer is
        /// not called in that case.
        /// </summary>
        private static int portNumber;
        /// <summary>
        /// Null until the first Init message. Every handler calls it through ?., so a command sent
        /// before Init does nothing and a scalar query replies with its default of 0.
        /// </summary>
        private static ISpectraPLUS_SC analyzer = null;
        /// <summary>
        /// A new list is assigned for every message, so a handler only sees its own message's
        /// arguments. Reading an index beyond the count that was sent throws
        /// ArgumentOutOfRangeException, and the dispatcher catches it.
        /// </summary>
        private static List<string> parameters = new List<string>(); // this list will contain the provided parameters from the socket message
        /// <summary>
        /// Stays null unless Init supplies a non-empty second parameter. Every log call uses ?., so
        /// the server works the same way without a logger.
        /// </summary>
        private static SPAxnCOMwrapSC.Logger logger = null;

        /// <summary>
        /// Takes the port as its only argument and hands control to StartServer, which blocks until
        /// the client disconnects or a fatal error occurs.
        /// </summary>
        static void Main(string[] args)
        {
            // The current culture can be read-only, and assigning NumberFormat to a read-only
            // culture throws, so the code works on a writable clone.
            var culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            culture.NumberFormat = CultureInfo.InvariantCulture.NumberFormat; // numbers in messages and replies are written with a dot, in any locale
            // Only the number format changes; other culture settings stay as they were. This
            // thread later runs the receive loop, so every int.Parse and float.Parse and every
            // $"{retValue}" reply uses this format. For example, "1000.5" parses as 1000.5 even on
            // a system that uses a decimal comma.
            CultureInfo.CurrentCulture = culture;
            // With no arguments, more than one, or a non-integer argument, the program ends at
            // once without printing anything. An argument of "5000" serves on port 5000.
            if (args.Length == 1 && int.TryParse(args[0], out portNumber)) StartServer();
        }

        /// <summary>
        /// Serves exactly one client. It returns when that client closes the connection or when an
        /// exception escapes the message loop, and Main then ends.
        /// </summary>
        public static void StartServer()
        {
            // Takes whichever address the resolver lists first for "localhost", which may be IPv4
            // or IPv6. The socket listens only on that address and uses its family, so a client
            // has to connect with the same family.
            IPHostEntry ipHostInfo = Dns.GetHostEntry("localhost");
            IPAddress ipAddress = ipHostInfo.AddressList[0];
            IPEndPoint localEndPoint = new IPEndPoint(ipAddress, portNumber);

            try {

                listener = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                listener.Bind(localEndPoint);
                // Allows up to 10 pending connections to queue, although only the first one is
                // ever accepted.
                listener.Listen(10);

                Console.WriteLine($"Waiting for a connection on port {portNumber}...");
                // Blocks until a client connects. This single socket is then used for all reads
                // and replies.
                sender = listener.Accept();

                byte[] bytes = null;
                // A Decoder keeps state between calls. A multi-byte UTF-8 character whose bytes
                // are split across two reads is therefore decoded whole on the second read instead
                // of becoming replacement characters.
                Decoder utf8 = Encoding.UTF8.GetDecoder();
                string rest = string.Empty; // the start of a message whose tab has not arrived yet

                while (true)
                {

                    // A new 1024-byte buffer is used for each read. One read may hold part of a
                    // message, several messages, or both.
                    bytes = new byte[1024];
                    int bytesRec = sender.Receive(bytes);
                    // Receive returns 0 only when the peer has shut down the connection. Leaving
                    // the loop then exits StartServer normally.
                    if (bytesRec == 0) break; // the client closed the connection
                    // GetCharCount includes bytes held over from the previous read and does not
                    // change the decoder's state, so it has to run before GetChars. That way the
                    // array is sized for exactly the characters GetChars will produce.
                    char[] chars = new char[utf8.GetCharCount(bytes, 0, bytesRec)];
                    // The newly decoded text is appended to the held-back remainder, so a message
                    // split across reads is whole again before it is split on tabs.
                    string data = rest + new string(chars, 0, utf8.GetChars(bytes, 0, bytesRec, chars, 0));
                    // Everything after the last tab is kept for the next read. With no tab at all,
                    // LastIndexOf returns -1, so rest becomes the whole text and nothing is
                    // dispatched yet. Example: "Run\tSetMode*2\tGetF" keeps "GetF" and dispatches
                    // "Run" and "SetMode*2".
                    rest = data.Substring(data.LastIndexOf('\t') + 1);

                    // Only the text up to and including the last tab is split. RemoveEmptyEntries
                    // drops the empty pieces that doubled or leading tabs produce, so "\t\tRun\t"
                    // yields just "Run".
                    string[] messages = data.Substring(0, data.Length - rest.Length).Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string msg in messages) {

                        // Echoes each complete message to the console before it is handled,
                        // whether or not the name is known.
                        Console.WriteLine(msg);

                        // With a limit of 2 the message is split only at the first '*', so any
                        // later '*' stays inside the parameter text. "SetMarkerFreq*0,1,1000.5"
                        // gives the name "SetMarkerFreq" and the parameter text "0,1,1000.5".
                        string[] splitMessage_ = msg.Split(new char[] { '*' }, 2);

                        if (splitMessage_.Length > 1)
                        {
                            // Commas always separate parameters and there is no escaping, except
                            // where a handler decodes its argument itself. "X*" gives one empty
                            // parameter, and "X*a,,b" gives three parameters with an empty middle
                            // one.
                            parameters = splitMessage_[1].Split(new char[] { ',' }).ToList();
                        }
                        else
                        {
                            // A message without '*' gets a fresh empty list, so its handler never
                            // sees the previous message's arguments.
                            parameters = new List<string>();
                        }

                        // StartsWith means any name that begins with "Init" is treated as Init,
                        // and this test runs before the table lookup. Init reads its parameters
                        // before it creates the analyzer. A message with fewer than two parameters
                        // throws at parameters[1], outside the inner try, and the outer catch then
                        // ends the server.
                        if (splitMessage_[0].StartsWith("Init"))
                        {

                            // initialize logger object if required
                            if (!string.IsNullOrEmpty(parameters[1]))
                            {
                                // The first parameter is the log level. A non-numeric level throws
                                // here and ends the server in the same way. The cast accepts any
                                // integer, including values that LogLevel does not define.
                                // "Init*0," skips logging because its second parameter is empty.
                                var level = int.Parse(parameters[0]);
                                logger = new SPAxnCOMwrapSC.Logger("SPAxnCOMservSC", parameters[1], (SPAxnCOMwrapSC.LogLevel)level);
                            }

                            // Every Init creates a new analyzer and replaces the previous
                            // reference. A repeated Init replaces the logger only when it supplies
                            // a non-empty second parameter; otherwise the earlier logger is kept.
                            analyzer = new SpectraPLUS_SCClassClass(); // instantiate analyzer object
                            logger?.Info("Created SpectraPLUS_SCClass object");

                        }
                        else
                        {

                            // invoke the right API method
                            try {
                                // An unknown name does nothing here, but the log line below still
                                // runs, so unknown names also show up in the log with their
                                // parameters.
                                if(apiFunctions.ContainsKey(splitMessage_[0])) apiFunctions[splitMessage_[0]]();
                                logger?.Info($"{splitMessage_[0]}({string.Join(",", parameters)})");
                            } catch(Exception ex) {
                                // Parse errors, missing parameters, send failures and exceptions
                                // thrown by the analyzer all end up here, and the loop moves on to
                                // the next message. A handler that fails before its Send leaves
                                // the client with no reply for that request.
                                logger?.Error(ex.Message, ex.StackTrace);
                            }

                        }

                    }

                }

            }
            catch (Exception ex) {
                // Reached on socket errors and on a failing Init. The error goes to standard error
                // and, if a logger exists, to the log. StartServer then returns and Main ends.
                Console.Error.WriteLine(ex.Message);
                logger?.Error(ex.Message, "");
            }

        }

        /// <summary>
        /// Sends a 4-byte length, produced by BitConverter in the machine's byte order, followed by
        /// the raw element bytes. The length counts bytes, not elements: a 3-element array sends 12
        /// and then 12 bytes. The size is computed with sizeof(float), so elements are taken as 4
        /// bytes wide. A null array throws at arr.Length before anything is sent.
        /// </summary>
        private static void SendArrayOfFloat(Array arr)
        {
            byte[] byteArray_ = new byte[arr.Length * sizeof(float)];
            byte[] dataLength = BitConverter.GetBytes(byteArray_.Length);

            sender.Send(dataLength);
            // Buffer.BlockCopy counts in bytes and requires an array of a primitive type. It
            // copies the analyzer's values bit for bit into the byte buffer.
            Buffer.BlockCopy(arr, 0, byteArray_, 0, byteArray_.Length);
            sender.Send(byteArray_);
        }

        // Methods that call public methods of the SpectraPLUS_SC automation interface

        private static void Run()
        {
            // Takes no parameters and sends no reply; command handlers like this one never write
            // to the socket, so the client must not wait for an answer.
            analyzer?.Run();
        }

        private static void Stop()
        {
            analyzer?.Stop();
        }

        private static void Record()
        {
            analyzer?.Record();
        }

        private static void RecordPause()
        {
            analyzer?.RecordPause();
        }

        private static void RecordResume()
        {
            analyzer?.RecordResume();
        }

        private static void SetMode()
        {
           // Parses its one integer argument in the invariant format, as in "SetMode*2". A missing
           // argument throws ArgumentOutOfRangeException, which the dispatcher logs.
           analyzer?.SetMode(int.Parse(parameters[0]));
        }

        private static void SetNumChannels()
        {
            analyzer?.SetNumChannels(int.Parse(parameters[0]));
        }

        private static void SetDualChannelProcessingMode()
        {
           analyzer?.SetDualChannelProcessingMode(int.Parse(parameters[0]));
        }

        private static void FileOpen()
        {
           // The path is the raw parameter text. A path containing a comma is cut at that comma
           // and only the part before it is passed, and a tab would end the message.
           analyzer?.FileOpen(parameters[0]);
        }

        private static void FileSave()
        {
            analyzer?.FileSave(parameters[0]);
        }

        private static void FileClose()
        {
           analyzer?.FileClose();
        }

        private static void FileRewind()
        {
          analyzer?.FileRewind();
        }

        private static void FileForward()
        {
           analyzer?.FileForward();
        }

        private static void FileGoToTime()
        {
          // "1.5" parses to 1.5, while "1,5" becomes two parameters and only "1" is used.
          analyzer?.FileGoToTime(float.Parse(parameters[0]));
        }

        private static void FileGoToSample()
        {
           // uint.Parse rejects a negative value such as "-1" with an OverflowException, so the
           // call is skipped and only the log records it.
           analyzer?.FileGoToSample(uint.Parse(parameters[0]));
        }

        private static void FilePlaySegmentTime()
        {
            // Passes the first and second parameters in that order. With only one parameter,
            // parameters[1] throws and nothing reaches the analyzer.
            analyzer?.FilePlaySegmentTime(float.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void FilePlaySegmentSample()
        {
            analyzer?.FilePlaySegmentSample(uint.Parse(parameters[0]), uint.Parse(parameters[1]));
        }

        private static void FileFilterSegmentTime()
        {
            analyzer?.FileFilterSegmentTime(float.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void FileFilterSegmentSample()
        {
           analyzer?.FileFilterSegmentSample(uint.Parse(parameters[0]), uint.Parse(parameters[1]));
        }

        private static void FileProcessSegmentTime()
        {
           analyzer?.FileProcessSegmentTime(float.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void FileProcessSegmentSample()
        {
             analyzer?.FileProcessSegmentSample(uint.Parse(parameters[0]), uint.Parse(parameters[1]));
        }

        private static void FileStep()
        {
            // Parsed as a signed int, so the step count may carry a minus sign.
            analyzer?.FileStep(int.Parse(parameters[0]));
        }

        private static void ResetOverloadCount()
        {
           analyzer?.ResetOverloadCount();
        }

        private static void SetAverageSize()
        {
           analyzer?.SetAverageSize(int.Parse(parameters[0]));
        }

        private static void ResetAverage()
        {
            analyzer?.ResetAverage();
        }

        private static void SetPeakHold()
        {
             // Both arguments are integers. A value like "1.0" fails int.Parse and the call is
             // skipped.
             analyzer?.SetPeakHold(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void ResetPeakHold()
        {
           analyzer?.ResetPeakHold(int.Parse(parameters[0]));
        }

        private static void SetOverlapPercentage()
        {
           analyzer?.SetOverlapPercentage(int.Parse(parameters[0]));
        }

        private static void SetCompensationFile()
        {
           // The first parameter is an integer and the second is passed as raw text, with the same
           // comma limit as the other file paths.
           analyzer?.SetCompensationFile(int.Parse(parameters[0]), parameters[1]);
        }

        private static void SetMarkerFreq()
        {
          // Takes three parameters: two integers and a float, as in "SetMarkerFreq*0,1,1000.5".
          analyzer?.SetMarkerFreq(int.Parse(parameters[0]), int.Parse(parameters[1]), float.Parse(parameters[2]));
        }

        private static void RunGenerator()
        {
            analyzer?.RunGenerator();
        }

        private static void StopGenerator()
        {
       analyzer?.StopGenerator();
        }

        private static void SetGeneratorSignalType()
        {
         analyzer?.SetGeneratorSignalType(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void SetGeneratorLevel()
        {
            // An integer followed by a float, for example "SetGeneratorLevel*0,-6.5".
            analyzer?.SetGeneratorLevel(int.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void LoadConfig()
        {
          analyzer?.LoadConfig(parameters[0]);
        }

        private static void SaveConfig()
        {
           analyzer?.SaveConfig(parameters[0]);
        }

        private static void DataLoggingEnable()
        {
            analyzer?.DataLoggingEnable();
        }

        private static void DataLoggingDisable()
        {
            analyzer?.DataLoggingDisable();
        }

        private static void LoadCalibrationFile()
        {
         analyzer?.LoadCalibrationFile(int.Parse(parameters[0]), parameters[1]);
        }

        private static void SaveCalibrationFile()
        {
           analyzer?.SaveCalibrationFile(int.Parse(parameters[0]), parameters[1]);
        }

        private static void CalibrateToExternalSource()
        {
           // An integer followed by a float. Both parameters must be present, or the call is
           // skipped.
           analyzer?.CalibrateToExternalSource(int.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void GetCurrentFileTime()
        {
            // Starts at 0 so it is definitely assigned. Before Init the ?. skips the call, and the
            // client gets "0" with nothing to tell it from a real zero.
            float retValue = 0;
            analyzer?.GetCurrentFileTime( out retValue );
            // The reply is the number as ASCII text with no terminator and no length prefix. A
            // value of 12.25 goes out as the five bytes "12.25", so the client has to read one
            // reply before it sends the next query.
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTotalFileTime()
        {
            float retValue = 0;
            analyzer?.GetTotalFileTime(out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetCurrentFileSample()
        {
            uint retValue = 0;
            analyzer?.GetCurrentFileSample(out retValue);
            // Sample positions come back as unsigned integer text, for example "48000".
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTotalFileSamples()
        {
            uint retValue = 0;
            analyzer?.GetTotalFileSamples(out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetFFTCount()
        {
            int retValue = 0;
            analyzer?.GetFFTCount(out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetOverloadCount()
        {
            int retValue = 0;
            // Takes one integer parameter and replies with the integer result as text.
            analyzer?.GetOverloadCount(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPeakFrequency()
        {
            float retValue = 0;
            analyzer?.GetPeakFrequency(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPeakFrequencyNth()
        {
            float retValue = 0;
            analyzer?.GetPeakFrequencyNth(int.Parse(parameters[0]), int.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPeakFrequencyNthSpan()
        {
            float retValue = 0;
            // Takes four parameters in order: two integers, then two floats.
            analyzer?.GetPeakFrequencyNthSpan(int.Parse(parameters[0]), int.Parse(parameters[1]), float.Parse(parameters[2]), float.Parse(parameters[3]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPeakAmplitude()
        {
            float retValue = 0;
            analyzer?.GetPeakAmplitude(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPeakAmplitudeNth()
        {
            float retValue = 0;
            analyzer?.GetPeakAmplitudeNth(int.Parse(parameters[0]), int.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPeakAmplitudeNthSpan()
        {
            float retValue = 0;
            analyzer?.GetPeakAmplitudeNthSpan(int.Parse(parameters[0]), int.Parse(parameters[1]), float.Parse(parameters[2]), float.Parse(parameters[3]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTotalPower()
        {
            float retValue = 0;
            // Takes two integer parameters and replies with the float result as text.
            analyzer?.GetTotalPower(int.Parse(parameters[0]), int.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
         }

        private static void GetTotalPowerSpan()
        {
            float retValue = 0;
            analyzer?.GetTotalPowerSpan(int.Parse(parameters[0]), int.Parse(parameters[1]), float.Parse(parameters[2]), float.Parse(parameters[3]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTHD()
        {
            float retValue = 0;
            analyzer?.GetTHD(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTHDSpan()
        {
            float retValue = 0;
            // Takes an integer and then two floats. With fewer than three parameters, nothing is
            // sent back.
            analyzer?.GetTHDSpan(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTHD_N()
        {
            float retValue = 0;
            analyzer?.GetTHD_N(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTHD_NSpan()
        {
            float retValue = 0;
            analyzer?.GetTHD_NSpan(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetIMD()
        {
            float retValue = 0;
            analyzer?.GetIMD(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetSNR()
        {
            float retValue = 0;
            analyzer?.GetSNR(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetSNRSpan()
        {
            float retValue = 0;
            analyzer?.GetSNRSpan(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetSINAD()
        {
            float retValue = 0;
            analyzer?.GetSINAD(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetSINADSpan()
        {
            float retValue = 0;
            analyzer?.GetSINADSpan(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetMarkerFrequency()
        {
            float retValue = 0;
            analyzer?.GetMarkerFrequency(int.Parse(parameters[0]), int.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetMarkerAmplitude()
        {
            float retValue = 0;
            analyzer?.GetMarkerAmplitude(int.Parse(parameters[0]), int.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void ConvertTimeToSample()
        {
            uint retValue = 0;
            analyzer?.ConvertTimeToSample(float.Parse(parameters[0]), out retValue);
            // Parses a float and replies with an unsigned integer, the reverse of
            // ConvertSampleToTime below.
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void ConvertSampleToTime()
        {
            float retValue = 0;
            // The parameter must be a non-negative integer; the reply is float text.
            analyzer?.ConvertSampleToTime(uint.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTimeSeriesValueFromTime()
        {
            float retValue = 0;
            analyzer?.GetTimeSeriesValueFromTime(int.Parse(parameters[0]), float.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTimeSeriesValueFromSample()
        {
            float retValue = 0;
            analyzer?.GetTimeSeriesValueFromSample(int.Parse(parameters[0]), uint.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetMaxTimeSeriesValueInSegment()
        {
            float retValue = 0;
            // Takes an integer and then two unsigned integers, so negative segment bounds are
            // rejected before the call.
            analyzer?.GetMaxTimeSeriesValueInSegment(int.Parse(parameters[0]), uint.Parse(parameters[1]), uint.Parse(parameters[2]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetMinTimeSeriesValueInSegment()
        {
            float retValue = 0;
            analyzer?.GetMinTimeSeriesValueInSegment(int.Parse(parameters[0]), uint.Parse(parameters[1]), uint.Parse(parameters[2]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTimeSeriesFromFile()
        {
            // The reply is two length-prefixed blocks from SendArrayOfFloat, times first and
            // values second. Before Init both arrays stay null, the first SendArrayOfFloat throws,
            // and the client receives nothing.
            Array retTimes = null, retValues = null;
            // Both arrays are passed by ref as null, so what gets sent depends on the analyzer
            // assigning them.
            analyzer?.GetTimeSeriesFromFile(int.Parse(parameters[0]), ref retTimes, ref retValues);
            SendArrayOfFloat(retTimes);
            SendArrayOfFloat(retValues);
        }

        private static void GetTimeSeriesFromFileSegmentSample()
        {
            Array retTimes = null, retValues = null;
            analyzer?.GetTimeSeriesFromFileSegmentSample(int.Parse(parameters[0]), uint.Parse(parameters[1]), uint.Parse(parameters[2]), ref retTimes, ref retValues);
            SendArrayOfFloat(retTimes);
            SendArrayOfFloat(retValues);
        }

        private static void GetTimeSeriesFromFileSegmentTime()
        {
            Array retTimes = null, retValues = null;
            analyzer?.GetTimeSeriesFromFileSegmentTime(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]), ref retTimes, ref retValues);
            // Same two-block reply as GetTimeSeriesFromFile, with the segment given as two floats
            // instead of sample numbers.
            SendArrayOfFloat(retTimes);
            SendArrayOfFloat(retValues);
        }

        private static void GetSpectrumMinFrequency()
        {
            float retValue = 0;
            analyzer?.GetSpectrumMinFrequency(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetSpectrumMaxFrequency()
        {
            float retValue = 0;
            analyzer?.GetSpectrumMaxFrequency(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetSpectrumValue()
        {
            float retValue = 0;
            analyzer?.GetSpectrumValue(int.Parse(parameters[0]), float.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetSpectrum()
        {
            Array retFrequencies = null, retValues = null;
            analyzer?.GetSpectrum(int.Parse(parameters[0]), ref retFrequencies, ref retValues);
            // Frequencies are sent before values. Each block carries its own byte count, so the
            // client reads a 4-byte length and then that many bytes, twice.
            SendArrayOfFloat(retFrequencies);
            SendArrayOfFloat(retValues);
        }

        private static void GetSpectrumInSpan()
        {
            Array retFrequencies = null, retValues = null;
            // An integer followed by two float bounds, for example "GetSpectrumInSpan*0,100,1000".
            analyzer?.GetSpectrumInSpan(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]), ref retFrequencies, ref retValues);
            SendArrayOfFloat(retFrequencies);
            SendArrayOfFloat(retValues);
        }

        private static void GetPeakHoldSpectrumValue()
        {
            float retValue = 0;
            analyzer?.GetPeakHoldSpectrumValue(int.Parse(parameters[0]), float.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPeakHoldSpectrum()
        {
            Array retFrequencies = null, retValues = null;
            analyzer?.GetPeakHoldSpectrum(int.Parse(parameters[0]), ref retFrequencies, ref retValues);
            SendArrayOfFloat(retFrequencies);
            SendArrayOfFloat(retValues);
        }

        private static void GetPeakHoldSpectrumInSpan()
        {
            Array retFrequencies = null, retValues = null;
            analyzer?.GetPeakHoldSpectrumInSpan(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]), ref retFrequencies, ref retValues);
            SendArrayOfFloat(retFrequencies);
            SendArrayOfFloat(retValues);
        }

        private static void GetPhaseValue()
        {
            float retValue = 0;
            // Single-value counterpart of GetPhase: an integer and a float in, float text out.
            analyzer?.GetPhaseValue(int.Parse(parameters[0]), float.Parse(parameters[1]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPhase()
        {
            Array retFrequencies = null, retValues = null;
            analyzer?.GetPhase(int.Parse(parameters[0]), ref retFrequencies, ref retValues);
            SendArrayOfFloat(retFrequencies);
            SendArrayOfFloat(retValues);
        }

        private static void GetPhaseInSpan()
        {
            Array retFrequencies = null, retValues = null;
            analyzer?.GetPhaseInSpan(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]), ref retFrequencies, ref retValues);
            SendArrayOfFloat(retFrequencies);
            SendArrayOfFloat(retValues);
        }

        private static void GetLeqValues()
        {
            float retValue_0 = 0, retValue_1 = 0, retValue_2 = 0, retValue_3 = 0, retValue_4 = 0, retValue_5 = 0, retValue_6 = 0, retValue_7 = 0, retValue_8 = 0;
            analyzer?.GetLeqValues(int.Parse(parameters[0]), out retValue_0, out retValue_1, out retValue_2, out retValue_3, out retValue_4, out retValue_5, out retValue_6, out retValue_7, out retValue_8);
            // All nine values go out in one reply, separated by commas and in out-parameter order.
            // The invariant format uses '.' for decimals, so the commas are unambiguous:
            // "1.5,2,3.25,…".
            sender.Send(Encoding.ASCII.GetBytes($"{retValue_0},{retValue_1},{retValue_2},{retValue_3},{retValue_4},{retValue_5},{retValue_6},{retValue_7},{retValue_8}"));
        }

        private static void IsRunning()
        {
            int retValue = 0;
            // Replies with the integer state as text. Before Init this is "0".
            analyzer?.IsRunning( out retValue );
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void Play()
        {
        analyzer?.Play();
        }

        private static void SetSamplingRate()
        {
          // One integer argument, parsed in the invariant format.
          analyzer?.SetSamplingRate(int.Parse(parameters[0]));
        }

        private static void SetSamplingPrecision()
        {
           analyzer?.SetSamplingPrecision(int.Parse(parameters[0]));
        }

        private static void SetFFTsize()
        {
           // One integer argument. A value such as "4096.0" fails to parse and is only logged.
           analyzer?.SetFFTsize(int.Parse(parameters[0]));
        }

        private static void SetSmoothingWindow()
        {
           analyzer?.SetSmoothingWindow(int.Parse(parameters[0]));
        }

        private static void SetAverageMode()
        {
        analyzer?.SetAverageMode(int.Parse(parameters[0]));
        }

        private static void SetAverageType()
        {
         analyzer?.SetAverageType(int.Parse(parameters[0]));
        }

        private static void EnablePSD()
        {
            analyzer?.EnablePSD(int.Parse(parameters[0]));
        }

        private static void DisablePSD()
        {
        analyzer?.DisablePSD(int.Parse(parameters[0]));
        }

        private static void SetSpectrumWeighting()
        {
            // Takes two integer parameters, in the order they were sent.
            analyzer?.SetSpectrumWeighting(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void SetTotalPowerWeighting()
        {
            analyzer?.SetTotalPowerWeighting(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void ClearSpectrum()
        {
         analyzer?.ClearSpectrum(int.Parse(parameters[0]));
        }

        private static void ClearPeakHoldSpectrum()
        {
          analyzer?.ClearPeakHoldSpectrum(int.Parse(parameters[0]));
        }

        private static void SetAmplitudeScaleType()
        {
          analyzer?.SetAmplitudeScaleType(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void SetFrequencyScaleType()
        {
          // Takes three integer parameters, and all three must be present.
          analyzer?.SetFrequencyScaleType(int.Parse(parameters[0]), int.Parse(parameters[1]), int.Parse(parameters[2]));
        }

        private static void SetSpectrumPlotFrequencySpan()
        {
          analyzer?.SetSpectrumPlotFrequencySpan(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]));
        }

        private static void SetSpectrumPlotTop()
        {
         analyzer?.SetSpectrumPlotTop(int.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void SetSpectrumPlotRange()
        {
           analyzer?.SetSpectrumPlotRange(int.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void SetSpectrumPlotGraphType()
        {
           // The second parameter is parsed as a float here, unlike the integer type settings
           // above.
           analyzer?.SetSpectrumPlotGraphType(int.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void Trigger()
        {
            // No parameters and no reply.
            analyzer?.Trigger();
        }

        private static void TriggerEnable()
        {
           analyzer?.TriggerEnable();
        }

        private static void TriggerDisable()
        {
          analyzer?.TriggerDisable();
        }

        private static void OpenPlot()
        {
           // Takes two integer parameters.
           analyzer?.OpenPlot(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void ClosePlot()
        {
           analyzer?.ClosePlot(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void MinimizeApplication()
        {
        analyzer?.MinimizeApplication();
        }

        private static void MaximizeApplication()
        {
            analyzer?.MaximizeApplication();
        }

        private static void RestoreApplication()
        {
        analyzer?.RestoreApplication();
        }

        private static void HideApplication()
        {
            analyzer?.HideApplication();
        }

        private static void ShowApplication()
        {
           analyzer?.ShowApplication();
        }

        private static void OpenGenerator()
        {
           analyzer?.OpenGenerator();
        }

        private static void CloseGenerator()
        {
            analyzer?.CloseGenerator();
        }

        private static void SetFilterFile()
        {
            // The whole first parameter is passed as the file path, with the same comma and tab
            // limits as the other paths.
            analyzer?.SetFilterFile( parameters[0] );
        }

        private static void SetFilterChannel()
        {
            analyzer?.SetFilterChannel(int.Parse(parameters[0])); 
        }

        private static void SetRunControl()
        {
            // Takes four parameters in order: two integers, then two floats.
            analyzer?.SetRunControl(int.Parse(parameters[0]), int.Parse(parameters[1]), float.Parse(parameters[2]), float.Parse(parameters[3]));
        }

        private static void FileCutTime()
        {
            analyzer?.FileCutTime(float.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void FileCutSamples()
        {
            // Sample positions here are parsed as int, so they accept a leading minus sign that
            // the uint-based sample handlers reject.
            analyzer?.FileCutSamples(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void FileCopyTime()
        {
            analyzer?.FileCopyTime(float.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void FileCopySamples()
        {
            analyzer?.FileCopySamples(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void FilePasteTime()
        {
            // Takes a single float position.
            analyzer?.FilePasteTime(float.Parse(parameters[0]));
        }

        private static void FilePasteSamples()
        {
            analyzer?.FilePasteSamples(int.Parse(parameters[0]));
        }

        private static void FileMuteTime()
        {
            analyzer?.FileMuteTime(float.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void FileMuteSamples()
        {
            analyzer?.FileMuteSamples(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void EnableCompensationFile()
        {
            analyzer?.EnableCompensationFile(int.Parse(parameters[0]));
        }

        private static void DisableCompensationFile()
        {
            analyzer?.DisableCompensationFile(int.Parse(parameters[0]));
        }

        private static void SetGeneratorFreq()
        {
            analyzer?.SetGeneratorFreq(int.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void SetDataLoggingFile()
        {
            // An integer followed by raw text.
            analyzer?.SetDataLoggingFile(int.Parse(parameters[0]), parameters[1]);
        }

        private static void EnableCalibration()
        {
            analyzer?.EnableCalibration(int.Parse(parameters[0]));
        }

        private static void DisableCalibration()
        {
            analyzer?.DisableCalibration(int.Parse(parameters[0]));
        }

        private static void GetComplexSpectrum()
        {
            // Three arrays are passed as null by ref and sent as three length-prefixed blocks:
            // frequencies, values, then retValuesImag.
            Array retFrequencies = null, retValues = null, retValuesImag = null;
            analyzer?.GetComplexSpectrum(int.Parse(parameters[0]), ref retFrequencies, ref retValues, ref retValuesImag);
            SendArrayOfFloat(retFrequencies);
            SendArrayOfFloat(retValues);
            SendArrayOfFloat(retValuesImag);
        }

        private static void GetComplexSpectrumInSpan()
        {
            Array retFrequencies = null, retValues = null, retValuesImag = null;
            // Same three-block reply, limited to the span given by the two float parameters.
            analyzer?.GetComplexSpectrumInSpan(int.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]), ref retFrequencies, ref retValues, ref retValuesImag);
            SendArrayOfFloat(retFrequencies);
            SendArrayOfFloat(retValues);
            SendArrayOfFloat(retValuesImag);
        }

        private static void SetTriggerThreshold()
        {
            analyzer?.SetTriggerThreshold(float.Parse(parameters[0]));
        }

        private static void CalibrateToZeroDBr()
        {
            analyzer?.CalibrateToZeroDBr(int.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void WritePlotToBitmapFile()
        {
            // Two integers followed by a raw-text path as the third parameter.
            analyzer?.WritePlotToBitmapFile(int.Parse(parameters[0]), int.Parse(parameters[1]), parameters[2] );
        }

        private static void SetOverlay() {
            // The fourth parameter is raw text, and anything after another comma is dropped from
            // it.
            analyzer?.SetOverlay(int.Parse(parameters[0]), int.Parse(parameters[1]), int.Parse(parameters[2]), parameters[3] );
        }

        private static void ShowOverlay() {
            analyzer?.ShowOverlay(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void HideOverlay()
        {
            analyzer?.HideOverlay(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void SaveOverlay()
        {
            analyzer?.SaveOverlay(int.Parse(parameters[0]), int.Parse(parameters[1]), parameters[2]);
        }

        private static void LoadOverlay()
        {
            analyzer?.LoadOverlay(int.Parse(parameters[0]), int.Parse(parameters[1]), parameters[2]);
        }

        private static void GetDigitalInputLineState()
        {
            // Replies with the ushort value as decimal text.
            ushort retValue = 0;
            analyzer?.GetDigitalInputLineState(out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void SetDigitalOutputLineState()
        {
            // ushort.Parse accepts 0 to 65535. "70000" throws OverflowException and no line state
            // is set.
            analyzer?.SetDigitalOutputLineState(ushort.Parse(parameters[0]));
        }

        private static void FileBuildSpectrogramPlot()
        {
            analyzer?.FileBuildSpectrogramPlot(float.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void FileBuildSurfacePlot() {
            analyzer?.FileBuildSurfacePlot(float.Parse(parameters[0]), float.Parse(parameters[1]));
        }

        private static void SetTimeSeriesPlotTimeSpan()
        {
            analyzer?.SetTimeSeriesPlotTimeSpan( float.Parse(parameters[0]), float.Parse(parameters[1]) );
        }

        private static void SetInputDevice() {
            // The device name comes first as raw text, so it cannot contain a comma; an integer
            // follows.
            analyzer?.SetInputDevice( parameters[0], int.Parse(parameters[1]) );
        }

        private static void SetOutputDevice()
        {
            analyzer?.SetOutputDevice(parameters[0], int.Parse(parameters[1]));
        }

        private static void SetDAQInputGainAndIEPE()
        {
            analyzer?.SetDAQInputGainAndIEPE(int.Parse(parameters[0]), int.Parse(parameters[1]), int.Parse(parameters[2]));
        }

        private static void OpenMacroFile()
        {
            analyzer?.OpenMacroFile(parameters[0]);
        }

        private static void RunMacro()
        {
            analyzer?.RunMacro();
        }

        private static void StopMacro()
        {
            analyzer?.StopMacro();
        }

        private static void PrintPlot()
        {
            analyzer?.PrintPlot(int.Parse(parameters[0]), int.Parse(parameters[1]));
        }

        private static void WriteSpectrumToTextFile() {
            // The parameters alternate types: an integer, raw text, then an integer.
            analyzer?.WriteSpectrumToTextFile( int.Parse(parameters[0]), parameters[1], int.Parse(parameters[2]) );
        }

        private static void OpenTHDvsFreq()
        {
            analyzer?.OpenTHDvsFreq();
        }

        private static void RunTHDvsFreq()
        {
            analyzer?.RunTHDvsFreq();
        }

        private static void SaveTHDvsFreq()
        {
            analyzer?.SaveTHDvsFreq( parameters[0] );
        }

        private static void CloseTHDvsFreq()
        {
            analyzer?.CloseTHDvsFreq();
        }

        private static void GetDelayFinderValue()
        {
            float retValue = 0;
            // Takes no parameters and replies with float text.
            analyzer?.GetDelayFinderValue(out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void SetCrossChannelDelay() {
            analyzer?.SetCrossChannelDelay( float.Parse(parameters[0]) );
        }

        private static void LoadGeneratorMultiToneFile()
        {
            analyzer?.LoadGeneratorMultiToneFile( int.Parse(parameters[0]), parameters[1] );
        }

        private static void SetDecimationRatio()
        {
            analyzer?.SetDecimationRatio( int.Parse(parameters[0]) );
        }

        private static void PerformHilbertTransform()
        {
            analyzer?.PerformHilbertTransform( int.Parse(parameters[0]), int.Parse(parameters[1]) );
        }

        private static void SetMetadata()
        {
            // The text is URL-decoded so the client can send characters that would otherwise split
            // the message. "%2C" becomes a comma and "%09" a tab. '+' decodes to a space, so
            // "a%2Cb+c" becomes "a,b c" and a literal plus must be sent as "%2B".
            analyzer?.SetMetadata( WebUtility.UrlDecode(parameters[0]) );
        }

        private static void GetMetadata()
        {
            // Unlike the other scalar queries, this reply is binary. BinaryWriter writes the
            // length as a 7-bit variable-length integer: one byte below 128, more above, so 200
            // bytes becomes 0xC8 0x01. Before Init the empty string goes out as a single zero
            // byte.
            string retValue = string.Empty;
            analyzer?.GetMetadata( ref retValue );
            new BinaryWriter(new NetworkStream(sender)).Write(retValue); // its UTF-8 length, then the text, which may be longer than one read
        }

        private static void GetTriggerCount()
        {
            uint retValue = 0;
            // Replies with the unsigned count as text.
            analyzer?.GetTriggerCount( out retValue );
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetMaxValueInTriggerSeries()
        {
            float retValue = 0;
            analyzer?.GetMaxValueInTriggerSeries( int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetMinValueInTriggerSeries()
        {
            float retValue = 0;
            analyzer?.GetMinValueInTriggerSeries( int.Parse(parameters[0]), out retValue );
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetTriggerTimeSeries()
        {
            Array retTimes = null, retValues = null;
            // Two length-prefixed blocks, times then values, in the same format as
            // GetTimeSeriesFromFile.
            analyzer?.GetTriggerTimeSeries(int.Parse(parameters[0]), ref retTimes, ref retValues);
            SendArrayOfFloat(retTimes);
            SendArrayOfFloat(retValues);
        }

        private static void GetPeakHoldFrequency()
        {
            float retValue = 0;
            analyzer?.GetPeakHoldFrequency( int.Parse(parameters[0]), out retValue );
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPeakHoldAmplitude()
        {
            float retValue = 0;
            analyzer?.GetPeakHoldAmplitude( int.Parse(parameters[0]), out retValue );
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetPeakHoldTotalPower()
        {
            float retValue = 0;
            // Takes two integer parameters and replies with float text.
            analyzer?.GetPeakHoldTotalPower(int.Parse(parameters[0]), int.Parse(parameters[1]), out retValue );
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void GetCSEL()
        {
            float retValue = 0;
            // One integer parameter, float text reply.
            analyzer?.GetCSEL(int.Parse(parameters[0]), out retValue );
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }

        private static void ResetCSEL()
        {
            analyzer?.ResetCSEL();
        }

        private static void GetAlertState()
        {
            int retValue = 0;
            // One integer parameter. The integer result is sent as text, and before Init that is
            // "0".
            analyzer?.GetAlertState(int.Parse(parameters[0]), out retValue);
            sender.Send(Encoding.ASCII.GetBytes($"{retValue}"));
        }


    }
}
