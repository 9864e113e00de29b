/*
 * Exposes the analyzer's automation calls to COM clients through one class that reaches the
 * analyzer in one of two ways. Init first tries to create the analyzer's COM object in-process,
 * but only in a 32-bit process. If that fails, or the process is 64-bit, Init starts a host
 * executable on a free local TCP port, connects one socket to it and forwards an Init message.
 * Each wrapped method then checks the two shared fields in the same order: a live COM object gets
 * a direct call, otherwise a connected socket gets a text message built by SendCall, and with
 * neither the call does nothing. Socket replies are either one short ASCII string parsed into a
 * number, or length-prefixed binary arrays read by ReceiveArrayOfFloat, so each request's reply
 * must be read before the next request is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Net;
using SpectraPLUS_SCAutomationLib;

using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;



namespace SPAxnCOMwrapSC
{
    /// <summary>
    /// COM sees this class under the GUID below, and Init looks up that same GUID in the registry
    /// to find where this assembly is installed. With ClassInterfaceType.None, COM clients reach
    /// the class only through the IAnalyzerSC interface it implements.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("17C32AD1-604B-451A-8904-073B245358F6")]
    public class AnalyzerSC : IAnalyzerSC
    {

        /// <summary>
        /// Socket to the host process. Only Init sets it, on the fallback path, and Init resets it
        /// to null if any step of that path throws. A non-null value routes calls over TCP whenever
        /// analyzer is null. Replies on this one stream are matched to requests only by their
        /// order, so a reply left unread would be taken as the answer to the next call.
        /// </summary>
        Socket sender;
        /// <summary>
        /// In-process COM object. When it is non-null it takes precedence over the socket in each
        /// wrapped method. It stays null in a 64-bit process, and when creating or casting the
        /// object throws.
        /// </summary>
        SpectraPLUS_SCAutomationLib.ISpectraPLUS_SC analyzer = null;
        /// <summary>
        /// Created at the start of Init, before any log call in the shown code. The
        /// null-conditional calls only matter if logging is reached before that assignment.
        /// </summary>
        Logger logger = null;
        /// <summary>
        /// Snapshot of the analyzer processes taken just before the Init message goes out, so the
        /// background task in Init can tell a process that appears afterwards from ones already
        /// running.
        /// </summary>
        List<Process> oldProcesses = new List<Process>();
        /// <summary>
        /// Assigned by the background task about two seconds after the Init message, so it is null
        /// until then, and stays null if no new process turns up.
        /// </summary>
        Process ourProcess = null;


        /// <summary>
        /// Does no work. Until Init runs, both analyzer and sender are null, so every wrapped
        /// method is a no-op and each getter returns its zero or empty default.
        /// </summary>
        public AnalyzerSC()
        {
        }

        /// <summary>
        /// Picks the transport and has to run before any other call has an effect. It tries the
        /// direct COM object first, then, if none exists, launches the host executable found next
        /// to this assembly and connects to it. Exceptions in either stage are caught and logged
        /// rather than thrown, so after a failed Init the object does nothing and the caller gets
        /// no exception.
        /// </summary>
        public void Init()
        {
            // The same log level goes to the local logger and, inside the Init message, to the
            // host, so both sides receive one setting.
            int loglevel = 0;
            // The error log path is built under the user's Personal folder; the same full path is
            // later sent to the host as the second Init argument.
            string UserDocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string logfolder = Path.Combine(UserDocs, @"SpectraPLUS_SC\Log");
            string Errorlog = Path.Combine(logfolder, @"COM_API_ErrorLog.txt");
            logger = new Logger("SPAxnCOMwrapSC", Errorlog, (LogLevel)loglevel);

            try //tries to start SPAx SC 
            {            
                // The in-process attempt is made only while analyzer is still null and the process
                // is 32-bit. In a 64-bit process this block is skipped, and the host path below is
                // taken every time.
                if (analyzer == null && Environment.Is64BitProcess == false)
                {
                    // Resolves the registered class by its CLSID and creates it. The explicit cast
                    // to the concrete class throws InvalidCastException if the object is of
                    // another type, and the catch below treats that exactly like a failed
                    // creation.
                    Type analyzerType = Type.GetTypeFromCLSID(new Guid("E361B520-0C66-4D6C-8530-D576089E09D5"));
                    analyzer = (SpectraPLUS_SCAutomationLib.SpectraPLUS_SCClass)Activator.CreateInstance(analyzerType);                    
                    logger?.Info("Created SpectraPLUS_SCClass object");
                }
            }
            catch
            {
                // Reset here so that the null test below selects the host path whenever any step
                // of the attempt threw, including the log call made after the assignment.
                analyzer = null;
                logger?.Error("Can't create SpectraPLUS_SCClass object", "");
            }

            // On this path the host executable listens on the chosen port, and each later call
            // becomes a tab-terminated text message over the one TCP connection made below.
            if (analyzer == null) //if doesn't work, launches SPAx SC through a separate host process
            {
                // Declared outside the try, so that the catch can still reach and kill a host that
                // was started before a later step failed.
                Process SPAserv = null;
                try
                {
                    // Scans 11000 through 11099 and stops at the first port that no local TCP
                    // listener uses. If every port in that range has a listener, the loop runs out
                    // with port at 11100, and that value is used.
                    int port = 11000;

                    for (port = 11000; port < 11100; port++)
                    {
                        if (IsPortAvailable(port)) break;
                    }
                    // Read the registry for the location of the dll (HKEY_CLASSES_ROOT\CLSID\{17C32AD1-604B-451A-8904-073B245358F6})
                    // to construct the path to SPAxnCOMservSC.exe
                    var key = Registry.ClassesRoot.OpenSubKey(@"CLSID\{17C32AD1-604B-451A-8904-073B245358F6}\InprocServer32");
                    string dllPath = new Uri((string)key.GetValue("CodeBase")).LocalPath;
                    // Logs the resolved host executable path through the Error method before the
                    // process is started.
                    logger?.Error(Path.Combine(Path.GetDirectoryName(dllPath), "SPAxnCOMservSC.exe"), "");


                    //launches SPAxnCOMserv, a C++ runtime project that provides an API at the port above
                    SPAserv = Process.Start(Path.Combine(Path.GetDirectoryName(dllPath), "SPAxnCOMservSC.exe"), string.Format("{0}", port));
                    // Gives the host half a second to start listening before Connect. If it is not
                    // listening yet, Connect throws and the catch kills the host.
                    Thread.Sleep(500);
                    // Process.Start may return null without throwing, so this test only skips the
                    // log line; the connection attempt below runs either way.
                    if (SPAserv != null)
                        logger?.Info("Started host process");

                    // Takes the first address that localhost resolves to, which may be IPv6 or
                    // IPv4. The socket below is created with that address's family so that Connect
                    // can use it.
                    IPHostEntry ipHostInfo = Dns.GetHostEntry("localhost");
                    IPAddress ipAddress = ipHostInfo.AddressList[0];

                    IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);

                    // This single stream socket carries every request and reply for the lifetime
                    // of the object.
                    sender = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                    //5 second timeout to receive function calls
                    sender.ReceiveTimeout = 5000;

                    // Blocks until the host accepts the connection or the attempt fails. A failure
                    // throws SocketException into the catch, which then cleans up.
                    sender.Connect(remoteEP);
                    logger?.Info(string.Format("Connected to remote end point (SPAxnCOMservSC) on port {0}", port));


                    // Taken before the Init message, so any process started in response to that
                    // message is absent from the snapshot and shows up in the comparison two
                    // seconds later.
                    oldProcesses = Process.GetProcessesByName("Specplus").ToList();

                    // Forwards the log level and the error log path; with level 0 and a path
                    // C:\Docs\COM_API_ErrorLog.txt the host gets
                    // Init*0,C:\Docs\COM_API_ErrorLog.txt followed by a tab. No reply is read for
                    // it.
                    SendCall(string.Format("Init {0},{1}", loglevel, Errorlog));


                    logger?.Info(string.Format("Init({0},{1})", loglevel, Errorlog));


                    // Runs on a pool thread so Init returns at once. After two seconds it lists
                    // the processes again and keeps the first one that is not in the snapshot.
                    // Init does not wait for it.
                    Task.Factory.StartNew(() =>
                        {
                            Thread.Sleep(2000); // sleep for 2 seconds
                            List<Process> newProcesses = Process.GetProcessesByName("Specplus").ToList();

                            // Except drops entries of the new list that equal snapshot entries
                            // under default equality, and FirstOrDefault yields null when nothing
                            // is left.
                            ourProcess = newProcesses.Except(oldProcesses).FirstOrDefault();
                            if (ourProcess == null)
                                logger?.Error("Can't find Specplus.exe process", "");
                            else
                                logger?.Info(string.Format("Found Specplus.exe process, handle {0}", ourProcess.Handle));

                        }
                        );
                }

                catch (Exception e)
                {
                    // Tears the connection down so that every wrapped method finds sender null and
                    // does nothing, instead of writing to a socket whose setup did not finish.
                    sender?.Close();
                    sender = null;
                    if (SPAserv != null && !SPAserv.HasExited)
                        SPAserv.Kill(); // it would wait for a connection that never comes
                    // The exception is logged and not rethrown, so the caller learns of the
                    // failure only from the log, or from getters returning their zero defaults.
                    logger?.Error(e.Message ?? "", e.StackTrace);
                }
            }

        }

        
        /// <summary>
        /// Reports whether any active TCP listener on this machine uses the port; connections in
        /// other states are not consulted. A listener on any local address counts, so a port held
        /// on one address is treated as taken.
        /// </summary>
        private bool IsPortAvailable(int port)
        {
            var isAvailable = true;
            var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            var ipEndPoints = ipGlobalProperties.GetActiveTcpListeners();

            foreach (var endPoint in ipEndPoints)
            {
                if (endPoint.Port == port)
                {
                    isAvailable = false;
                    break;
                }
            }

            return isAvailable;
        }
        
        //sends wrapped function call with call name preceding * or call name with arguments, 
        //then call*arguments return result with tab as end character
        private void SendCall(string message)
        {
            // Only the first space separates the call name from its arguments, so spaces inside
            // later arguments survive: FileOpen C:\a b.wav becomes FileOpen*C:\a b.wav, and Run
            // becomes Run*. A message that starts with a space gives pos 0 and is sent as it is,
            // with a star added at the end.
            int pos = message.IndexOf(' ');
            if (pos > 0)
                message = message.Remove(pos) + "*" + message.Substring(pos + 1);
            else
                message += "*";

            // The tab marks the end of the message, so a tab inside an argument would end it
            // early. Outgoing bytes are UTF-8, while scalar replies are decoded as ASCII. Send
            // throws on a closed socket, and no wrapped method catches that, so it reaches the
            // caller.
            sender.Send(Encoding.UTF8.GetBytes(message + '\t'));
        }

        //whenever there is a return type float[], they're converted into bytes then sent, then re-converted into floats
        private float[] ReceiveArrayOfFloat()
        {
            byte[] bytes = new byte[16];
            // Reads the 4-byte length header into the start of the buffer. A zero return means the
            // host closed the connection. A wait longer than the five-second ReceiveTimeout throws
            // SocketException instead.
            if (sender.Receive(bytes, 4, SocketFlags.None) == 0)
                throw new SocketException((int)SocketError.ConnectionReset); // the host process closed the connection

            // The header gives the payload size in bytes, not in floats, and BitConverter reads it
            // in the machine's byte order; a header of 12 announces 12 bytes, that is three
            // floats.
            int length = System.BitConverter.ToInt32(bytes, 0);

            bytes = new byte[length];

            int received = 0;
            // Loops until the whole payload has arrived, because one Receive may return only part
            // of it; each pass asks only for the bytes still missing. A length of 0 skips the loop
            // and yields an empty array.
            while (received < length)
            {
                int count = sender.Receive(bytes, received, length - received, SocketFlags.None);
                if (count == 0)
                    throw new SocketException((int)SocketError.ConnectionReset); // the host process closed the connection
                received += count;
            }

            var floats = new float[bytes.Length / sizeof(float)];

            // BlockCopy reinterprets the raw bytes as floats in machine byte order. With a 12-byte
            // payload, the array above has 12 / 4 = 3 elements and all 12 bytes are copied into
            // it.
            Buffer.BlockCopy(bytes, 0, floats, 0, bytes.Length);
            return floats;
        }




        /// <summary>
        /// Starts the analyzer. On the socket path it sends Run* and reads no reply; like every
        /// void call here, it cannot tell the caller whether the host acted on it.
        /// </summary>
        public void Run()
        {
            if (analyzer != null)
                analyzer.Run();
            else if (sender != null)
                SendCall("Run");
        }

        /// <summary>
        /// Sends Stop* with no arguments; the tab that SendCall adds is the only boundary between
        /// this message and the next one.
        /// </summary>
        public void Stop()
        {
            if (analyzer != null)
                analyzer.Stop();
            else if (sender != null)
                SendCall("Stop");
        }

        /// <summary>
        /// Sends Record*. A socket failure surfaces to the caller as a SocketException, because
        /// nothing here catches it.
        /// </summary>
        public void Record()
        {
            if (analyzer != null)
                analyzer.Record();
            else if (sender != null)
                SendCall("Record");
        }

        /// <summary>
        /// On the wire the method's own name is the call name before the star: RecordPause*.
        /// </summary>
        public void RecordPause()
        {
            if (analyzer != null)
                analyzer.RecordPause();
            else if (sender != null)
                SendCall("RecordPause");
        }

        /// <summary>
        /// Mirrors RecordPause; the socket message is RecordResume* and no reply is awaited.
        /// </summary>
        public void RecordResume()
        {
            if (analyzer != null)
                analyzer.RecordResume();
            else if (sender != null)
                SendCall("RecordResume");
        }

        /// <summary>
        /// Integer arguments are formatted with the current culture; mode 3 gives SetMode*3.
        /// </summary>
        public void SetMode(int mode)
        {
            if (analyzer != null)
                analyzer.SetMode(mode);
            else if (sender != null)
                SendCall(string.Format("SetMode {0}", mode));
        }

        /// <summary>
        /// With 2 channels the host receives SetNumChannels*2 followed by a tab.
        /// </summary>
        public void SetNumChannels(int num_channels)
        {
            if (analyzer != null)
                analyzer.SetNumChannels(num_channels);
            else if (sender != null)
                SendCall(string.Format("SetNumChannels {0}", num_channels));
        }


        /// <summary>
        /// One integer argument, so no comma appears; proc_mode 1 gives
        /// SetDualChannelProcessingMode*1.
        /// </summary>
        public void SetDualChannelProcessingMode(int proc_mode)
        {
            if (analyzer != null)
                analyzer.SetDualChannelProcessingMode(proc_mode);
            else if (sender != null)
                SendCall(string.Format("SetDualChannelProcessingMode {0}", proc_mode));
        }

        /// <summary>
        /// The filename is appended with no quoting. A name with spaces stays one argument, because
        /// SendCall splits only at the first space, but a tab in the name would end the message.
        /// </summary>
        public void FileOpen(string wav_filename)
        {
            if (analyzer != null)
                analyzer.FileOpen(wav_filename);
            else if (sender != null)
                SendCall("FileOpen " + wav_filename);
        }

        /// <summary>
        /// Same framing as FileOpen: FileSave out.wav is sent as FileSave*out.wav.
        /// </summary>
        public void FileSave(string wav_filename)
        {
            if (analyzer != null)
                analyzer.FileSave(wav_filename);
            else if (sender != null)
                SendCall("FileSave " + wav_filename);
        }

        /// <summary>
        /// A bare call: FileClose* with no reply.
        /// </summary>
        public void FileClose()
        {
            if (analyzer != null)
                analyzer.FileClose();
            else if (sender != null)
                SendCall("FileClose");
        }

        /// <summary>
        /// Sends FileRewind*; the position change happens in the analyzer, and nothing is returned
        /// here.
        /// </summary>
        public void FileRewind()
        {
            if (analyzer != null)
                analyzer.FileRewind();
            else if (sender != null)
                SendCall("FileRewind");
        }

        /// <summary>
        /// Sends FileForward* in the same way as FileRewind.
        /// </summary>
        public void FileForward()
        {
            if (analyzer != null)
                analyzer.FileForward();
            else if (sender != null)
                SendCall("FileForward");
        }

        /// <summary>
        /// Floats use the invariant culture, so the decimal separator is a period and cannot be
        /// mistaken for the comma between arguments; 2.5 seconds is sent as FileGoToTime*2.5.
        /// </summary>
        public void FileGoToTime(float seconds)
        {
            if (analyzer != null)
                analyzer.FileGoToTime(seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FileGoToTime {0}", seconds));
        }

        /// <summary>
        /// An unsigned sample index formatted as digits, for example FileGoToSample*48000.
        /// </summary>
        public void FileGoToSample(uint sample)
        {
            if (analyzer != null)
                analyzer.FileGoToSample(sample);
            else if (sender != null)
                SendCall(string.Format("FileGoToSample {0}", sample));
        }

        /// <summary>
        /// Two floats joined by a comma: start 1.5 and stop 3 give FilePlaySegmentTime*1.5,3. In a
        /// decimal-comma culture, formatting without the invariant culture would have produced
        /// 1,5,3 with three pieces.
        /// </summary>
        public void FilePlaySegmentTime(float start_seconds, float stop_seconds)
        {
            if (analyzer != null)
                analyzer.FilePlaySegmentTime(start_seconds, stop_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FilePlaySegmentTime {0},{1}", start_seconds, stop_seconds));
        }

        /// <summary>
        /// Sample bounds are uints and cannot be negative; 0 and 96000 give
        /// FilePlaySegmentSample*0,96000.
        /// </summary>
        public void FilePlaySegmentSample(uint start_sample, uint stop_sample)
        {
            if (analyzer != null)
                analyzer.FilePlaySegmentSample(start_sample, stop_sample);
            else if (sender != null)
                SendCall(string.Format("FilePlaySegmentSample {0},{1}", start_sample, stop_sample));
        }

        /// <summary>
        /// Same two-float layout as FilePlaySegmentTime, under the call name FileFilterSegmentTime.
        /// </summary>
        public void FileFilterSegmentTime(float start_seconds, float stop_seconds)
        {
            if (analyzer != null)
                analyzer.FileFilterSegmentTime(start_seconds, stop_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FileFilterSegmentTime {0},{1}", start_seconds, stop_seconds));
        }

        /// <summary>
        /// Unsigned start and stop samples joined by a comma, for example
        /// FileFilterSegmentSample*100,200.
        /// </summary>
        public void FileFilterSegmentSample(uint start_sample, uint stop_sample)
        {
            if (analyzer != null)
                analyzer.FileFilterSegmentSample(start_sample, stop_sample);
            else if (sender != null)
                SendCall(string.Format("FileFilterSegmentSample {0},{1}", start_sample, stop_sample));
        }

        /// <summary>
        /// Two invariant-culture floats: 0.25 and 1 give FileProcessSegmentTime*0.25,1.
        /// </summary>
        public void FileProcessSegmentTime(float start_seconds, float stop_seconds)
        {
            if (analyzer != null)
                analyzer.FileProcessSegmentTime(start_seconds, stop_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FileProcessSegmentTime {0},{1}", start_seconds, stop_seconds));
        }

        /// <summary>
        /// Sample-based form of FileProcessSegmentTime, with uint bounds formatted as plain digits.
        /// </summary>
        public void FileProcessSegmentSample(uint start_sample, uint stop_sample)
        {
            if (analyzer != null)
                analyzer.FileProcessSegmentSample(start_sample, stop_sample);
            else if (sender != null)
                SendCall(string.Format("FileProcessSegmentSample {0},{1}", start_sample, stop_sample));
        }

        /// <summary>
        /// The step count is a signed int passed through without checks, so a negative value goes
        /// out as written, for example FileStep*-2.
        /// </summary>
        public void FileStep(int numFFTSteps)
        {
            if (analyzer != null)
                analyzer.FileStep(numFFTSteps);
            else if (sender != null)
                SendCall(string.Format("FileStep {0}", numFFTSteps));
        }

        /// <summary>
        /// Sends ResetOverloadCount*; afterwards GetOverloadCount reads the count back through its
        /// own request and reply.
        /// </summary>
        public void ResetOverloadCount()
        {
            if (analyzer != null)
                analyzer.ResetOverloadCount();
            else if (sender != null)
                SendCall("ResetOverloadCount");
        }

        /// <summary>
        /// Sends SetAverageSize* followed by the size, for example SetAverageSize*10.
        /// </summary>
        public void SetAverageSize(int size)
        {
            if (analyzer != null)
                analyzer.SetAverageSize(size);
            else if (sender != null)
                SendCall(string.Format("SetAverageSize {0}", size));
        }

        /// <summary>
        /// Sends ResetAverage* with no reply.
        /// </summary>
        public void ResetAverage()
        {
            if (analyzer != null)
                analyzer.ResetAverage();
            else if (sender != null)
                SendCall("ResetAverage");
        }

        /// <summary>
        /// Arguments go out in parameter order, channel first: channel 1 with type 2 becomes
        /// SetPeakHold*1,2.
        /// </summary>
        public void SetPeakHold(int channel, int peak_hold_type)
        {
            if (analyzer != null)
                analyzer.SetPeakHold(channel, peak_hold_type);
            else if (sender != null)
                SendCall(string.Format("SetPeakHold {0},{1}", channel, peak_hold_type));
        }

        /// <summary>
        /// One integer, for example ResetPeakHold*1.
        /// </summary>
        public void ResetPeakHold(int channel)
        {
            if (analyzer != null)
                analyzer.ResetPeakHold(channel);
            else if (sender != null)
                SendCall(string.Format("ResetPeakHold {0}", channel));
        }

        /// <summary>
        /// The percentage is an int, so it has no decimal part; 50 gives SetOverlapPercentage*50.
        /// </summary>
        public void SetOverlapPercentage(int overlap_percent)
        {
            if (analyzer != null)
                analyzer.SetOverlapPercentage(overlap_percent);
            else if (sender != null)
                SendCall(string.Format("SetOverlapPercentage {0}", overlap_percent));
        }

        /// <summary>
        /// The filename follows the channel after a comma, without escaping, so a comma inside the
        /// filename adds a further comma-separated piece to the message.
        /// </summary>
        public void SetCompensationFile(int channel, string mic_filename)
        {
            if (analyzer != null)
                analyzer.SetCompensationFile(channel, mic_filename);
            else if (sender != null)
                SendCall(string.Format("SetCompensationFile {0},{1}", channel, mic_filename));
        }

        /// <summary>
        /// Only the float needs the invariant culture, but the whole format uses it: channel 1,
        /// marker 2 and 1000.5 Hz give SetMarkerFreq*1,2,1000.5.
        /// </summary>
        public void SetMarkerFreq(int channel, int marker, float freqHz)
        {
            if (analyzer != null)
                analyzer.SetMarkerFreq(channel, marker, freqHz);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetMarkerFreq {0},{1},{2}", channel, marker, freqHz));
        }

        /// <summary>
        /// Sends RunGenerator*; this is separate from Run, which starts the analyzer itself.
        /// </summary>
        public void RunGenerator()
        {
            if (analyzer != null)
                analyzer.RunGenerator();
            else if (sender != null)
                SendCall("RunGenerator");
        }

        /// <summary>
        /// Sends StopGenerator*, the counterpart of RunGenerator.
        /// </summary>
        public void StopGenerator()
        {
            if (analyzer != null)
                analyzer.StopGenerator();
            else if (sender != null)
                SendCall("StopGenerator");
        }

        /// <summary>
        /// Two integers: generator channel 1 with type 3 gives SetGeneratorSignalType*1,3.
        /// </summary>
        public void SetGeneratorSignalType(int channel_sig, int signal_type)
        {
            if (analyzer != null)
                analyzer.SetGeneratorSignalType(channel_sig, signal_type);
            else if (sender != null)
                SendCall(string.Format("SetGeneratorSignalType {0},{1}", channel_sig, signal_type));
        }

        /// <summary>
        /// A negative level keeps its minus sign: -6.5 dBFS on channel 1 gives
        /// SetGeneratorLevel*1,-6.5.
        /// </summary>
        public void SetGeneratorLevel(int channel_sig, float levelDBFS)
        {
            if (analyzer != null)
                analyzer.SetGeneratorLevel(channel_sig, levelDBFS);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetGeneratorLevel {0},{1}", channel_sig, levelDBFS));
        }

        /// <summary>
        /// The configuration filename is appended as the single argument, for example
        /// LoadConfig*setup.cfg.
        /// </summary>
        public void LoadConfig(string cfg_filename)
        {
            if (analyzer != null)
                analyzer.LoadConfig(cfg_filename);
            else if (sender != null)
                SendCall("LoadConfig " + cfg_filename);
        }

        /// <summary>
        /// Same framing as LoadConfig under the name SaveConfig.
        /// </summary>
        public void SaveConfig(string cfg_filename)
        {
            if (analyzer != null)
                analyzer.SaveConfig(cfg_filename);
            else if (sender != null)
                SendCall("SaveConfig " + cfg_filename);
        }

        /// <summary>
        /// Sends DataLoggingEnable*; the log target is chosen separately through
        /// SetDataLoggingFile.
        /// </summary>
        public void DataLoggingEnable()
        {
            if (analyzer != null)
                analyzer.DataLoggingEnable();
            else if (sender != null)
                SendCall("DataLoggingEnable");
        }

        /// <summary>
        /// Sends DataLoggingDisable*.
        /// </summary>
        public void DataLoggingDisable()
        {
            if (analyzer != null)
                analyzer.DataLoggingDisable();
            else if (sender != null)
                SendCall("DataLoggingDisable");
        }

        /// <summary>
        /// Channel first, then the filename as given: LoadCalibrationFile*1,mic.cal.
        /// </summary>
        public void LoadCalibrationFile(int channel, string short_cal_filename)
        {
            if (analyzer != null)
                analyzer.LoadCalibrationFile(channel, short_cal_filename);
            else if (sender != null)
                SendCall(string.Format("LoadCalibrationFile {0},{1}", channel, short_cal_filename));
        }

        /// <summary>
        /// Same layout as LoadCalibrationFile under the name SaveCalibrationFile.
        /// </summary>
        public void SaveCalibrationFile(int channel, string cal_filename)
        {
            if (analyzer != null)
                analyzer.SaveCalibrationFile(channel, cal_filename);
            else if (sender != null)
                SendCall(string.Format("SaveCalibrationFile {0},{1}", channel, cal_filename));
        }

        /// <summary>
        /// The float level is formatted with the invariant culture, for example
        /// CalibrateToExternalSource*1,94.
        /// </summary>
        public void CalibrateToExternalSource(int channel, float source_level)
        {
            if (analyzer != null)
                analyzer.CalibrateToExternalSource(channel, source_level);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "CalibrateToExternalSource {0},{1}", channel, source_level));
        }

        /// <summary>
        /// Get the Current File Time in Seconds
        /// </summary>
        /// <param name="seconds"></param> 
        public void GetCurrentFileTime(out float seconds)
        {
            // Each scalar getter has this shape: a zero default; a direct COM out call; or, on the
            // socket path, a request followed by one Receive of up to 1024 bytes whose ASCII text
            // is parsed. The reply has to arrive in that single read and hold only the number.
            // With neither transport, the default 0 is returned.
            float topass = 0.0F;          

            if (analyzer != null)
                analyzer.GetCurrentFileTime(out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall("GetCurrentFileTime");
                // Blocks for up to the five-second ReceiveTimeout set in Init, then throws
                // SocketException, which is not caught here.
                int length = sender.Receive(bytes);
                // Parsed with the invariant culture, so a period is read as the decimal separator
                // in any locale; a reply of 3.25 gives 3.25. Non-numeric text throws
                // FormatException to the caller.
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }
            seconds = topass;
        }


        /// <summary>
        /// Get the Total File Time in Seconds
        /// </summary>
        /// <param name="seconds"></param> 
        public void GetTotalFileTime(out float seconds)
        {
            float topass = 0.0F;

            // Same request-then-read pattern as GetCurrentFileTime. The reply is consumed here so
            // that it cannot be taken for the answer to a later call.
            if (analyzer != null)
                analyzer.GetTotalFileTime(out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall("GetTotalFileTime");
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            seconds = topass;
        }

        /// <summary>
        /// Get the Current File Sample (0-based)
        /// </summary>
        /// <param name="sample"></param> 
        public void GetCurrentFileSample(out uint sample)
        {
            uint topass = 0;

            // Sends GetCurrentFileSample* and reads back a whole number.
            if (analyzer != null)
                analyzer.GetCurrentFileSample(out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall("GetCurrentFileSample");
                int length = sender.Receive(bytes);
                // uint.Parse uses the current culture and accepts only 0 through 4294967295; a
                // reply of 44100 gives 44100, while a minus sign or a decimal point throws.
                topass = uint.Parse(Encoding.ASCII.GetString(bytes, 0, length));
            }

            sample = topass;
        }

        /// <summary>
        /// Get the Total File Samples
        /// </summary>
        /// <param name="samples"></param> 
        public void GetTotalFileSamples(out uint samples)
        {
            uint topass = 0;

            // Sends GetTotalFileSamples*; the reply is parsed as a uint, like
            // GetCurrentFileSample.
            if (analyzer != null)
                analyzer.GetTotalFileSamples(out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall("GetTotalFileSamples");
                int length = sender.Receive(bytes);
                topass = uint.Parse(Encoding.ASCII.GetString(bytes, 0, length));
            }

            samples = topass;
        }

        /// <summary>
        /// Get FFT count
        /// </summary>
        /// <param name="fftcount"></param> 
        public void GetFFTCount(out int fftcount)
        {
            int topass = 0;

            // The count is parsed as a signed int with the current culture, so a reply of 12 gives
            // 12.
            if (analyzer != null)
                analyzer.GetFFTCount(out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall("GetFFTCount");
                int length = sender.Receive(bytes);
                topass = int.Parse(Encoding.ASCII.GetString(bytes, 0, length));
            }

            fftcount = topass;
        }


        /// <summary>
        /// Get Overload Count
        /// </summary>
        /// <param name="channel"></param> INPUT Channel (1 or 2)
        /// <param name="overloadcount"></param> 
        public void GetOverloadCount(int channel, out int overloadcount)
        {
            int topass = 0;

            // The channel goes out as the only argument, for example GetOverloadCount*2, and the
            // reply is an integer count.
            if (analyzer != null)
                analyzer.GetOverloadCount(channel, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetOverloadCount {0}", channel));
                int length = sender.Receive(bytes);
                topass = int.Parse(Encoding.ASCII.GetString(bytes, 0, length));
            }

            overloadcount = topass;
        }

        /// <summary>
        /// Get Peak Frequency
        /// </summary>
        /// <param name="channel_ext"></param> addChannels(2 + extChannels);
        /// <param name="freq"></param> in Hz (units depend upon weighting)
        public void GetPeakFrequency(int channel_ext, out float freq)
        {
            float topass = 0.0F;

            // One integer argument out and one float back, for example GetPeakFrequency*1 answered
            // by 1000.
            if (analyzer != null)
                analyzer.GetPeakFrequency(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetPeakFrequency {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            freq = topass;
        }

        /// <summary>
        /// Get Nth Peak Frequency
        /// </summary>
        /// <param name="channel_ext"></param> addChannels(2 + extChannels);
        /// <param name="peak_number"></param> 
        /// <param name="freq"></param> 
        public void GetPeakFrequencyNth(int channel_ext, int peak_number, out float freq)
        {
            float topass = 0.0F;

            // Channel and peak number joined by a comma: GetPeakFrequencyNth*1,3 asks for the
            // third peak on channel 1.
            if (analyzer != null)
                analyzer.GetPeakFrequencyNth(channel_ext, peak_number, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetPeakFrequencyNth {0},{1}", channel_ext, peak_number));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            freq = topass;
        }

        /// <summary>
        /// Get Nth Peak Frequency Within Span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="peak_number"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="freq"></param> 
        public void GetPeakFrequencyNthSpan(int channel_ext, int peak_number, float startHz, float stopHz, out float freq)
        {
            float topass = 0.0F;

            // Four arguments, the last two floats in invariant format: channel 1, peak 2, 20 to
            // 20000 Hz give GetPeakFrequencyNthSpan*1,2,20,20000.
            if (analyzer != null)
                analyzer.GetPeakFrequencyNthSpan(channel_ext, peak_number, startHz, stopHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetPeakFrequencyNthSpan {0},{1},{2},{3}", channel_ext, peak_number, startHz, stopHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            freq = topass;
        }

        /// <summary>
        /// Get Peak Amplitude
        /// </summary>
        /// <param name="channel_ext"></param>
        /// <param name="amplitude"></param> in units depending upon weighting
        public void GetPeakAmplitude(int channel_ext, out float amplitude)
        {
            float topass = 0.0F;

            // Same exchange as GetPeakFrequency, but the number that comes back is the peak's
            // amplitude.
            if (analyzer != null)
                analyzer.GetPeakAmplitude(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetPeakAmplitude {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            amplitude = topass;
        }

        /// <summary>
        /// Get Nth Peak Amplitude
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="peak_number"></param> 
        /// <param name="amplitude"></param> 
        public void GetPeakAmplitudeNth(int channel_ext, int peak_number, out float amplitude)
        {
            float topass = 0.0F;

            // Nth-peak amplitude; the argument layout matches GetPeakFrequencyNth.
            if (analyzer != null)
                analyzer.GetPeakAmplitudeNth(channel_ext, peak_number, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetPeakAmplitudeNth {0},{1}", channel_ext, peak_number));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            amplitude = topass;
        }

        /// <summary>
        /// Get Nth Peak Amplitude Within Span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="peak_number"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="amplitude"></param> 
        public void GetPeakAmplitudeNthSpan(int channel_ext, int peak_number, float startHz, float stopHz, out float amplitude)
        {
            float topass = 0.0F;

            // Same four-argument layout as GetPeakFrequencyNthSpan, returning an amplitude instead
            // of a frequency.
            if (analyzer != null)
                analyzer.GetPeakAmplitudeNthSpan(channel_ext, peak_number, startHz, stopHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetPeakAmplitudeNthSpan {0},{1},{2},{3}", channel_ext, peak_number, startHz, stopHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            amplitude = topass;
        }

        /// <summary>
        /// Get Total Power
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="weighting"></param> 
        /// <param name="power"></param> 
        public void GetTotalPower(int channel_ext, int weighting, out float power)
        {
            float topass = 0.0F;

            // The weighting is sent as an integer code right after the channel: GetTotalPower*1,0.
            if (analyzer != null)
                analyzer.GetTotalPower(channel_ext, weighting, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetTotalPower {0},{1}", channel_ext, weighting));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            power = topass;
        }


        /// <summary>
        /// Get Total Power Within Span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="weighting"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="power"></param> 
        public void GetTotalPowerSpan(int channel_ext, int weighting, float startHz, float stopHz, out float power)
        {
            float topass = 0.0F;

            // Channel, weighting, then the span in Hz as invariant floats, for example
            // GetTotalPowerSpan*1,0,100,1000.
            if (analyzer != null)
                analyzer.GetTotalPowerSpan(channel_ext, weighting, startHz, stopHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetTotalPowerSpan {0},{1},{2},{3}", channel_ext, weighting, startHz, stopHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            power = topass;
        }

        /// <summary>
        /// Get THD (Total Harmonic Distortion)
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="thd"></param> 
        public void GetTHD(int channel_ext, out float thd)
        {
            float topass = 0.0F;

            // Single-channel request GetTHD*1; the float reply is parsed with the invariant
            // culture.
            if (analyzer != null)
                analyzer.GetTHD(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetTHD {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            thd = topass;
        }

        /// <summary>
        /// Get THD within a span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="thd"></param> 
        public void GetTHDSpan(int channel_ext, float startHz, float stopHz, out float thd)
        {
            float topass = 0.0F;

            // Three arguments, with the span bounds as floats: GetTHDSpan*1,20,20000.
            if (analyzer != null)
                analyzer.GetTHDSpan(channel_ext, startHz, stopHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetTHDSpan {0},{1},{2}", channel_ext, startHz, stopHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            thd = topass;
        }

        /// <summary>
        /// Get THD+N (Total Harmonic Distortion + Noise)
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="thd_n"></param> 
        public void GetTHD_N(int channel_ext, out float thd_n)
        {
            float topass = 0.0F;

            // Same exchange as GetTHD, under the call name GetTHD_N.
            if (analyzer != null)
                analyzer.GetTHD_N(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetTHD_N {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            thd_n = topass;
        }

        /// <summary>
        /// Get THD+N within a span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="thd_n"></param> 
        public void GetTHD_NSpan(int channel_ext, float startHz, float stopHz, out float thd_n)
        {
            float topass = 0.0F;

            // Same layout as GetTHDSpan, under the call name GetTHD_NSpan.
            if (analyzer != null)
                analyzer.GetTHD_NSpan(channel_ext, startHz, stopHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetTHD_NSpan {0},{1},{2}", channel_ext, startHz, stopHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            thd_n = topass;
        }

        /// <summary>
        /// Get IMD (Intermodulation Distortion)
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="imd"></param> 
        public void GetIMD(int channel_ext, out float imd)
        {
            float topass = 0.0F;

            // Single-channel request; the reply is one float.
            if (analyzer != null)
                analyzer.GetIMD(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetIMD {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            imd = topass;
        }

        /// <summary>
        /// Get SNR (Signal to Noise Ratio)
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="snr"></param> 
        public void GetSNR(int channel_ext, out float snr)
        {
            float topass = 0.0F;

            // Single-channel request GetSNR*1, answered with one float.
            if (analyzer != null)
                analyzer.GetSNR(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetSNR {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            snr = topass;
        }

        /// <summary>
        /// Get SNR within a span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="snr"></param> 
        public void GetSNRSpan(int channel_ext, float startHz, float stopHz, out float snr)
        {
            float topass = 0.0F;

            // Same three-argument layout as GetTHDSpan, under the call name GetSNRSpan.
            if (analyzer != null)
                analyzer.GetSNRSpan(channel_ext, startHz, stopHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetSNRSpan {0},{1},{2}", channel_ext, startHz, stopHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            snr = topass;
        }

        /// <summary>
        /// Get SINAD (Signal to Noise and Distortion Ratio)
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="sinad"></param> 
        public void GetSINAD(int channel_ext, out float sinad)
        {
            float topass = 0.0F;

            // Single-channel request GetSINAD*1, answered with one float.
            if (analyzer != null)
                analyzer.GetSINAD(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetSINAD {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            sinad = topass;
        }

        /// <summary>
        /// Get SINAD within a span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="sinad"></param> 
        public void GetSINADSpan(int channel_ext, float startHz, float stopHz, out float sinad)
        {
            float topass = 0.0F;

            // Span form of GetSINAD, with the two float bounds in invariant format.
            if (analyzer != null)
                analyzer.GetSINADSpan(channel_ext, startHz, stopHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetSINADSpan {0},{1},{2}", channel_ext, startHz, stopHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            sinad = topass;
        }

        /// <summary>
        /// Get Marker Frequency
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="marker"></param> 
        /// <param name="freq"></param> 
        public void GetMarkerFrequency(int channel_ext, int marker, out float freq)
        {
            float topass = 0.0F;

            // Channel and marker index as integers, for example GetMarkerFrequency*1,2; this reads
            // back the frequency that SetMarkerFreq placed.
            if (analyzer != null)
                analyzer.GetMarkerFrequency(channel_ext, marker, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetMarkerFrequency {0},{1}", channel_ext, marker));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            freq = topass;
        }

        /// <summary>
        /// Get Marker Amplitude
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="marker"></param> 
        /// <param name="amplitude"></param> 
        public void GetMarkerAmplitude(int channel_ext, int marker, out float amplitude)
        {
            float topass = 0.0F;

            // Same arguments as GetMarkerFrequency; the float reply is the amplitude at that
            // marker.
            if (analyzer != null)
                analyzer.GetMarkerAmplitude(channel_ext, marker, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetMarkerAmplitude {0},{1}", channel_ext, marker));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            amplitude = topass;
        }

        /// <summary>
        /// Convert Time to Sample for Current File
        /// </summary>
        /// <param name="time_seconds"></param> 
        /// <param name="sample"></param> 
        public void ConvertTimeToSample(float time_seconds, out uint sample)
        {
            uint topass = 0;

            // Float in and uint out: 1.5 seconds is sent as ConvertTimeToSample*1.5, and the reply
            // is parsed with uint.Parse.
            if (analyzer != null)
                analyzer.ConvertTimeToSample(time_seconds, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "ConvertTimeToSample {0}", time_seconds));
                int length = sender.Receive(bytes);
                topass = uint.Parse(Encoding.ASCII.GetString(bytes, 0, length));
            }

            sample = topass;
        }

        /// <summary>
        /// Convert Sample to Time for Current File
        /// </summary>
        /// <param name="sample"></param> 
        /// <param name="time_seconds"></param> 
        public void ConvertSampleToTime(uint sample, out float time_seconds)
        {
            float topass = 0.0F;

            // The reverse direction: a uint sample goes out as digits, and the reply is parsed as
            // an invariant float.
            if (analyzer != null)
                analyzer.ConvertSampleToTime(sample, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("ConvertSampleToTime {0}", sample));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            time_seconds = topass;
        }

        /// <summary>
        /// Get Time Series Value for Current File
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="time_seconds"></param> 
        /// <param name="value"></param> 
        public void GetTimeSeriesValueFromTime(int channel, float time_seconds, out float value)
        {
            float topass = 0.0F;

            // Channel first, then the time as an invariant float:
            // GetTimeSeriesValueFromTime*1,0.5.
            if (analyzer != null)
                analyzer.GetTimeSeriesValueFromTime(channel, time_seconds, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetTimeSeriesValueFromTime {0},{1}", channel, time_seconds));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            value = topass;
        }

        /// <summary>
        /// Get Time Series Value for Current File
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="sample"></param> 
        /// <param name="value"></param> 
        public void GetTimeSeriesValueFromSample(int channel, uint sample, out float value)
        {
            float topass = 0.0F;

            // Sample-based form: GetTimeSeriesValueFromSample*1,24000.
            if (analyzer != null)
                analyzer.GetTimeSeriesValueFromSample(channel, sample, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetTimeSeriesValueFromSample {0},{1}", channel, sample));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            value = topass;
        }

        /// <summary>
        /// Get MAX Time Series Value for Current File In Sample Segment
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="startSample"></param> 
        /// <param name="stopSample"></param> 
        /// <param name="value"></param> 
        public void GetMaxTimeSeriesValueInSegment(int channel, uint startSample, uint stopSample, out float value)
        {
            float topass = 0.0F;

            // Channel and an inclusive-looking pair of uint bounds are sent as
            // GetMaxTimeSeriesValueInSegment*1,0,1000; the reply is one float.
            if (analyzer != null)
                analyzer.GetMaxTimeSeriesValueInSegment(channel, startSample, stopSample, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetMaxTimeSeriesValueInSegment {0},{1},{2}", channel, startSample, stopSample));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            value = topass;
        }

        /// <summary>
        /// Get Min Time Series Value for Current File In Sample Segment
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="startSample"></param> 
        /// <param name="stopSample"></param> 
        /// <param name="value"></param> 
        public void GetMinTimeSeriesValueInSegment(int channel, uint startSample, uint stopSample, out float value)
        {
            float topass = 0.0F;

            // Same layout as GetMaxTimeSeriesValueInSegment, under the call name
            // GetMinTimeSeriesValueInSegment.
            if (analyzer != null)
                analyzer.GetMinTimeSeriesValueInSegment(channel, startSample, stopSample, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetMinTimeSeriesValueInSegment {0},{1},{2}", channel, startSample, stopSample));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            value = topass;
        }


        /// <summary>
        /// Get the full Time Series for Current File
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="psaTimes"></param> 
        /// <param name="psaData"></param> 
        public void GetTimeSeriesFromFile(int channel, ref float[] psaTimes, ref float[] psaData)
        {
            // The COM method fills System.Array references, so both results start as empty float
            // arrays and are copied into new float[] of matching length afterwards. The incoming
            // psaTimes and psaData are never read, only replaced. With neither transport, both
            // come back as empty arrays rather than null.
            Array arrayTimes = new float[0], arrayData = new float[0];
            if (analyzer != null)
                analyzer.GetTimeSeriesFromFile(channel, ref arrayTimes, ref arrayData);
            else if (sender != null)
            {
                
                SendCall(string.Format("GetTimeSeriesFromFile {0}", channel));
                // The host's reply is two length-prefixed arrays back to back, times first and
                // then data; reading them in the other order would swap the two outputs.
                arrayTimes = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaTimes = new float[arrayTimes.Length];
            // Array.Copy accepts the untyped Array from either path and fills a plain float[] of
            // the same length; a three-element result gives a new three-element array.
            Array.Copy(arrayTimes, psaTimes, arrayTimes.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);
            
            
        }

        /// <summary>
        /// Get Time Series from File Segment in Samples
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="startSample"></param> 
        /// <param name="stopSample"></param> 
        /// <param name="psaTimes"></param> 
        /// <param name="psaData"></param> 
        public void GetTimeSeriesFromFileSegmentSample(int channel, uint startSample, uint stopSample, ref float[] psaTimes, ref float[] psaData)
        {
            // Same pattern as GetTimeSeriesFromFile, limited to the sample range sent as
            // GetTimeSeriesFromFileSegmentSample*1,0,1000.
            Array arrayTimes = new float[0], arrayData = new float[0];
            if (analyzer != null)
                analyzer.GetTimeSeriesFromFileSegmentSample(channel, startSample, stopSample, ref arrayTimes, ref arrayData);
            else if (sender != null)
            {
                SendCall(string.Format("GetTimeSeriesFromFileSegmentSample {0},{1},{2}", channel, startSample, stopSample));
                // Times are read first, then data, each with its own length header.
                arrayTimes = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaTimes = new float[arrayTimes.Length];
            Array.Copy(arrayTimes, psaTimes, arrayTimes.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);

        }

        /// <summary>
        /// Get Time Series from File Segment in Time (Seconds)
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="startSecs"></param> 
        /// <param name="stopSecs"></param> 
        /// <param name="psaTimes"></param> 
        /// <param name="psaData"></param>
        public void GetTimeSeriesFromFileSegmentTime(int channel, float startSecs, float stopSecs, ref float[] psaTimes, ref float[] psaData)
        {
            // Time-range form; the float bounds use the invariant culture, for example
            // GetTimeSeriesFromFileSegmentTime*1,0.5,2.
            Array arrayTimes = new float[0], arrayData = new float[0];
            if (analyzer != null)
                analyzer.GetTimeSeriesFromFileSegmentTime(channel, startSecs, stopSecs, ref arrayTimes, ref arrayData);
            else if (sender != null)
            {
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetTimeSeriesFromFileSegmentTime {0},{1},{2}", channel, startSecs, stopSecs));
                // Two framed arrays follow the request, in the same order as the COM out
                // parameters.
                arrayTimes = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaTimes = new float[arrayTimes.Length];
            Array.Copy(arrayTimes, psaTimes, arrayTimes.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);

        }

        /// <summary>
        ///  Get Spectrum Minimum Frequency
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="freq"></param> 
        public void GetSpectrumMinFrequency(int channel_ext, out float freq)
        {
            float topass = 0.0F;

            // One-channel float getter; the reply is the spectrum's lowest frequency as plain
            // invariant text.
            if (analyzer != null)
                analyzer.GetSpectrumMinFrequency(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetSpectrumMinFrequency {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            freq = topass;

        }

        /// <summary>
        /// Get Spectrum Maximum Frequency
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="freq"></param> 
        public void GetSpectrumMaxFrequency(int channel_ext, out float freq)
        {
            float topass = 0.0F;

            // Counterpart of GetSpectrumMinFrequency, under the call name GetSpectrumMaxFrequency.
            if (analyzer != null)
                analyzer.GetSpectrumMaxFrequency(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetSpectrumMaxFrequency {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            freq = topass;
        }

        /// <summary>
        /// Get Spectrum Value at Specified Frequency
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="freqHz"></param> 
        /// <param name="value"></param> 
        public void GetSpectrumValue(int channel_ext, float freqHz, out float value)
        {
            float topass = 0.0F;

            // The frequency goes out as an invariant float: GetSpectrumValue*1,1000.
            if (analyzer != null)
                analyzer.GetSpectrumValue(channel_ext, freqHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetSpectrumValue {0},{1}", channel_ext, freqHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            value = topass;
        }


        /// <summary>
        /// Get FFT Spectrum Data
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="psaFrequencies"></param> 
        /// <param name="psaData"></param> 
        public void GetSpectrum(int channel, ref float[] psaFrequencies, ref float[] psaData)
        {
            // Frequencies and values arrive as two separately framed arrays, frequencies first.
            // When neither transport is set, both outputs are empty arrays.
            Array arrayFreq = new float[0], arrayData = new float[0];
            if (analyzer != null)
                analyzer.GetSpectrum(channel, ref arrayFreq, ref arrayData);
            else if (sender != null)
            {
                SendCall(string.Format("GetSpectrum {0}", channel));
                // The order of these two reads has to match the host's send order, or frequencies
                // and values trade places.
                arrayFreq = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaFrequencies = new float[arrayFreq.Length];
            Array.Copy(arrayFreq, psaFrequencies, arrayFreq.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);
        }

        /// <summary>
        /// Get FFT Spectrum Data within a span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="psaFrequencies"></param> 
        /// <param name="psaData"></param> 
        public void GetSpectrumInSpan(int channel_ext, float startHz, float stopHz, ref float[] psaFrequencies, ref float[] psaData)
        {
            // Span form of GetSpectrum: GetSpectrumInSpan*1,100,1000 is followed by the frequency
            // array, then the value array.
            Array arrayFreq = new float[0], arrayData = new float[0];
            if (analyzer != null)
                analyzer.GetSpectrumInSpan(channel_ext, startHz, stopHz, ref arrayFreq, ref arrayData);
            else if (sender != null)
            {
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetSpectrumInSpan {0},{1},{2}", channel_ext, startHz, stopHz));
                arrayFreq = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaFrequencies = new float[arrayFreq.Length];
            Array.Copy(arrayFreq, psaFrequencies, arrayFreq.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);
        }

        /// <summary>
        /// Get Peak-Hold Spectrum Value at Specified Frequency
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="freqHz"></param> 
        /// <param name="value"></param> 
        public void GetPeakHoldSpectrumValue(int channel_ext, float freqHz, out float value)
        {
            float topass = 0.0F;

            // Same exchange as GetSpectrumValue, read from the peak-hold spectrum.
            if (analyzer != null)
                analyzer.GetPeakHoldSpectrumValue(channel_ext, freqHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetPeakHoldSpectrumValue {0},{1}", channel_ext, freqHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            value = topass;
        }

        /// <summary>
        /// Get Peak-Hold FFT Spectrum Data
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="psaFrequencies"></param> 
        /// <param name="psaData"></param> 
        public void GetPeakHoldSpectrum(int channel, ref float[] psaFrequencies, ref float[] psaData)
        {
            Array arrayFreq = new float[0], arrayData = new float[0];
            // Peak-hold counterpart of GetSpectrum, with the same two-array reply order.
            if (analyzer != null)
                analyzer.GetPeakHoldSpectrum(channel, ref arrayFreq, ref arrayData);
            else if (sender != null)
            {
                SendCall(string.Format("GetPeakHoldSpectrum {0}", channel));
                arrayFreq = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaFrequencies = new float[arrayFreq.Length];
            Array.Copy(arrayFreq, psaFrequencies, arrayFreq.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);
        }

        /// <summary>
        /// Get Peak-Hold FFT Spectrum Data within a span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="psaFrequencies"></param> 
        /// <param name="psaData"></param> 
        public void GetPeakHoldSpectrumInSpan(int channel_ext, float startHz, float stopHz, ref float[] psaFrequencies, ref float[] psaData)
        {
            // Peak-hold span request with float bounds, followed by two framed arrays.
            Array arrayFreq = new float[0], arrayData = new float[0];
            if (analyzer != null)
                analyzer.GetPeakHoldSpectrumInSpan(channel_ext, startHz, stopHz, ref arrayFreq, ref arrayData);
            else if (sender != null)
            {
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetPeakHoldSpectrumInSpan {0},{1},{2}", channel_ext, startHz, stopHz));
                arrayFreq = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaFrequencies = new float[arrayFreq.Length];
            Array.Copy(arrayFreq, psaFrequencies, arrayFreq.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);

        }

        /// <summary>
        /// Get Phase Value at Specified Frequency
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="freqHz"></param> 
        /// <param name="value"></param> 
        public void GetPhaseValue(int channel_ext, float freqHz, out float value)
        {
            float topass = 0.0F;

            // One float back for a channel and frequency, for example GetPhaseValue*1,1000.
            if (analyzer != null)
                analyzer.GetPhaseValue(channel_ext, freqHz, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetPhaseValue {0},{1}", channel_ext, freqHz));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            value = topass;
        }


        /// <summary>
        /// Get Full Phase Spectrum Data
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="psaFrequencies"></param> 
        /// <param name="psaData"></param>         
        public void GetPhase(int channel, ref float[] psaFrequencies, ref float[] psaData)
        {
            // Full phase data as two framed arrays, frequencies first, copied into fresh float[]
            // like the spectrum getters.
            Array arrayFreq = new float[0], arrayData = new float[0];
            if (analyzer != null)
                analyzer.GetPhase(channel, ref arrayFreq, ref arrayData);
            else if (sender != null)
            {
                SendCall(string.Format("GetPhase {0}", channel));
                arrayFreq = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaFrequencies = new float[arrayFreq.Length];
            Array.Copy(arrayFreq, psaFrequencies, arrayFreq.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);
        }

        /// <summary>
        /// Get Phase Spectrum Data within a span
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="psaFrequencies"></param> 
        /// <param name="psaData"></param> 
        public void GetPhaseInSpan(int channel, float startHz, float stopHz, ref float[] psaFrequencies, ref float[] psaData)
        {
            // Span form of GetPhase; the bounds are invariant floats, and the two-array reply is
            // handled as in GetPhase.
            Array arrayFreq = new float[0], arrayData = new float[0];
            if (analyzer != null)
                analyzer.GetPhaseInSpan(channel, startHz, stopHz, ref arrayFreq, ref arrayData);
            else if (sender != null)
            {
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetPhaseInSpan {0},{1},{2}", channel, startHz, stopHz));
                arrayFreq = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaFrequencies = new float[arrayFreq.Length];
            Array.Copy(arrayFreq, psaFrequencies, arrayFreq.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);
        }

        /// <summary>
        /// Get Current Level Meter Values (Weighted)
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="LeqT"></param> 
        /// <param name="Leq"></param> 
        /// <param name="Lsel"></param> 
        /// <param name="Lpk"></param> 
        /// <param name="Lmax"></param> 
        /// <param name="Lmin"></param> 
        /// <param name="L10"></param> 
        /// <param name="L50"></param> 
        /// <param name="L90"></param>        
        public void GetLeqValues(int channel, out float LeqT, out float Leq, out float Lsel, out float Lpk, out float Lmax, out float Lmin, out float L10, out float L50, out float L90)
        {
            // All nine outputs start at zero, so each one has a value when neither transport is
            // set.
            L90 = LeqT = Leq = Lsel = Lpk = Lmax = Lmin = L10 = L50 = 0.0F;

            if (analyzer != null)
                analyzer.GetLeqValues(channel, out LeqT, out Leq, out Lsel, out Lpk, out Lmax, out Lmin, out L10, out L50, out L90);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetLeqValues {0}", channel));
                // Unlike the other scalar getters, one reply carries all nine values, and it has
                // to fit in the single 1024-byte read.
                int length = sender.Receive(bytes);
                string values = Encoding.ASCII.GetString(bytes, 0, length);
                // Split on commas gives nine tokens that map, in order, to LeqT, Leq, Lsel, Lpk,
                // Lmax, Lmin, L10, L50 and L90. A reply with fewer than nine pieces throws
                // IndexOutOfRangeException at the first missing index.
                string[] tokens = values.Split(',');

                //the values come back as one comma-delimited string
                LeqT = float.Parse(tokens[0], CultureInfo.InvariantCulture);
                Leq = float.Parse(tokens[1], CultureInfo.InvariantCulture);
                Lsel = float.Parse(tokens[2], CultureInfo.InvariantCulture);
                Lpk = float.Parse(tokens[3], CultureInfo.InvariantCulture);
                Lmax = float.Parse(tokens[4], CultureInfo.InvariantCulture);
                Lmin = float.Parse(tokens[5], CultureInfo.InvariantCulture);
                L10 = float.Parse(tokens[6], CultureInfo.InvariantCulture);
                L50 = float.Parse(tokens[7], CultureInfo.InvariantCulture);
                L90 = float.Parse(tokens[8], CultureInfo.InvariantCulture);

            }            
        }

        /// <summary>
        /// Get Running Status and Error Code
        /// </summary>
        /// <param name="runStatus"></param>         
        public void IsRunning(out int runStatus)
        {
            // The status is passed through as the integer the analyzer reports; no code here
            // interprets it.
            int topass = 0;


            if (analyzer != null)
                analyzer.IsRunning(out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall("IsRunning");
                int length = sender.Receive(bytes);
                // Parsed as a signed int with the current culture; a reply of 0 gives 0.
                topass = int.Parse(Encoding.ASCII.GetString(bytes, 0, length));
            }

            runStatus = topass;
        }

        /// <summary>
        /// Play Current File
        /// </summary>
        public void Play()
        {
            // Sends Play* with no reply.
            if (analyzer != null)
                analyzer.Play();
            else if (sender != null)
                SendCall("Play");
        }

        /// <summary>
        /// Set Sampling Rate
        /// </summary>
        /// <param name="rate"></param> 
        public void SetSamplingRate(int rate)
        {
            // The rate is an integer, for example SetSamplingRate*48000.
            if (analyzer != null)
                analyzer.SetSamplingRate(rate);
            else if (sender != null)
                SendCall(string.Format("SetSamplingRate {0}", rate));
        }

        /// <summary>
        /// Set Sampling Precision
        /// </summary>
        /// <param name="bits"></param> 
        public void SetSamplingPrecision(int bits)
        {
            // Bit depth as an integer, for example SetSamplingPrecision*16.
            if (analyzer != null)
                analyzer.SetSamplingPrecision(bits);
            else if (sender != null)
                SendCall(string.Format("SetSamplingPrecision {0}", bits));
        }

        /// <summary>
        /// Set FFT Size
        /// </summary>
        /// <param name="fft_size"></param> 
        public void SetFFTsize(int fft_size)
        {
            // The FFT size is sent unchecked as an integer, for example SetFFTsize*1024.
            if (analyzer != null)
                analyzer.SetFFTsize(fft_size);
            else if (sender != null)
                SendCall(string.Format("SetFFTsize {0}", fft_size));
        }

        /// <summary>
        /// Set FFT Smoothing Window Type
        /// </summary>
        /// <param name="window"></param> 
        public void SetSmoothingWindow(int window)
        {
            // The window type is an integer code sent as it is.
            if (analyzer != null)
                analyzer.SetSmoothingWindow(window);
            else if (sender != null)
                SendCall(string.Format("SetSmoothingWindow {0}", window));
        }

        /// <summary>
        /// Set Average Mode
        /// </summary>
        /// <param name="mode"></param> 
        public void SetAverageMode(int mode)
        {
            // Integer mode code, sent as SetAverageMode* followed by the code.
            if (analyzer != null)
                analyzer.SetAverageMode(mode);
            else if (sender != null)
                SendCall(string.Format("SetAverageMode {0}", mode));
        }

        /// <summary>
        /// Set Average Type
        /// </summary>
        /// <param name="type"></param> 
        public void SetAverageType(int type)
        {
            // Integer type code, sent as SetAverageType* followed by the code.
            if (analyzer != null)
                analyzer.SetAverageType(type);
            else if (sender != null)
                SendCall(string.Format("SetAverageType {0}", type));
        }

        /// <summary>
        /// Enable Power Spectral Density
        /// </summary>
        /// <param name="channel"></param> 
        public void EnablePSD(int channel)
        {
            // Channel-only call: EnablePSD*1.
            if (analyzer != null)
                analyzer.EnablePSD(channel);
            else if (sender != null)
                SendCall(string.Format("EnablePSD {0}", channel));
        }

        /// <summary>
        /// Disable Power Spectral Density
        /// </summary>
        /// <param name="channel"></param> 
        public void DisablePSD(int channel)
        {
            // Counterpart of EnablePSD: DisablePSD*1.
            if (analyzer != null)
                analyzer.DisablePSD(channel);
            else if (sender != null)
                SendCall(string.Format("DisablePSD {0}", channel));
        }


        /// <summary>
        /// Set Spectrum Weighting
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="weight"></param> 
        public void SetSpectrumWeighting(int channel, int weight)
        {
            // Channel and weighting code: SetSpectrumWeighting*1,2.
            if (analyzer != null)
                analyzer.SetSpectrumWeighting(channel, weight);
            else if (sender != null)
                SendCall(string.Format("SetSpectrumWeighting {0},{1}", channel, weight));
        }

        /// <summary>
        /// Set Total-Power Weighting
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="weight"></param> 
        public void SetTotalPowerWeighting(int channel, int weight)
        {
            // Same layout as SetSpectrumWeighting; this setting affects the weighting used for
            // total power.
            if (analyzer != null)
                analyzer.SetTotalPowerWeighting(channel, weight);
            else if (sender != null)
                SendCall(string.Format("SetTotalPowerWeighting {0},{1}", channel, weight));
        }


        /// <summary>
        /// Clear Spectrum
        /// </summary>
        /// <param name="channel_ext"></param> 
        public void ClearSpectrum(int channel_ext)
        {
            // Channel-only call on the socket path: ClearSpectrum*1.
            if (analyzer != null)
                analyzer.ClearSpectrum(channel_ext);
            else if (sender != null)
                SendCall(string.Format("ClearSpectrum {0}", channel_ext));
        }

        /// <summary>
        /// Clear Peak-Hold Spectrum
        /// </summary>
        /// <param name="channel_ext"></param> 
        public void ClearPeakHoldSpectrum(int channel_ext)
        {
            // Peak-hold counterpart of ClearSpectrum.
            if (analyzer != null)
                analyzer.ClearPeakHoldSpectrum(channel_ext);
            else if (sender != null)
                SendCall(string.Format("ClearPeakHoldSpectrum {0}", channel_ext));
        }

        /// <summary>
        /// Set Amplitude Scale Type
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="type"></param>
        public void SetAmplitudeScaleType(int channel, int type)
        {
            // Channel and scale type as integers: SetAmplitudeScaleType*1,0.
            if (analyzer != null)
                analyzer.SetAmplitudeScaleType(channel, type);
            else if (sender != null)
                SendCall(string.Format("SetAmplitudeScaleType {0},{1}", channel, type));
        }

        /// <summary>
        /// Set Frequency Graph Scale Type
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="type"></param> 
        /// <param name="octave_number"></param>        
        public void SetFrequencyScaleType(int channel, int type, int octave_number)
        {
            // Three integers in parameter order: SetFrequencyScaleType*1,2,3.
            if (analyzer != null)
                analyzer.SetFrequencyScaleType(channel, type, octave_number);
            else if (sender != null)
                SendCall(string.Format("SetFrequencyScaleType {0},{1},{2}", channel, type, octave_number));
        }


        /// <summary>
        /// Set Spectrum Plot Frequency Span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="freq_start"></param> 
        /// <param name="freq_stop"></param> 
        public void SetSpectrumPlotFrequencySpan(int channel_ext, float freq_start, float freq_stop)
        {
            // Channel and two invariant floats: SetSpectrumPlotFrequencySpan*1,20,20000.
            if (analyzer != null)
                analyzer.SetSpectrumPlotFrequencySpan(channel_ext, freq_start, freq_stop);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetSpectrumPlotFrequencySpan {0},{1},{2}", channel_ext, freq_start, freq_stop));
        }

        /// <summary>
        /// Set Spectrum Plot Top
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="plot_top"></param> 
        public void SetSpectrumPlotTop(int channel_ext, float plot_top)
        {
            // The plot top is a float: SetSpectrumPlotTop*1,0.
            if (analyzer != null)
                analyzer.SetSpectrumPlotTop(channel_ext, plot_top);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetSpectrumPlotTop {0},{1}", channel_ext, plot_top));
        }

        /// <summary>
        /// Set Spectrum Plot Range
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="plot_range"></param>
        public void SetSpectrumPlotRange(int channel_ext, float plot_range)
        {
            // The plot range is a float: SetSpectrumPlotRange*1,120.
            if (analyzer != null)
                analyzer.SetSpectrumPlotRange(channel_ext, plot_range);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetSpectrumPlotRange {0},{1}", channel_ext, plot_range));
        }

        /// <summary>
        /// Set Spectrum Plot Graph Type
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="graph_type"></param> 
        public void SetSpectrumPlotGraphType(int channel_ext, float graph_type)
        {
            // graph_type is declared as a float here and goes through the invariant format like
            // the other floats, so 2 is sent as SetSpectrumPlotGraphType*1,2.
            if (analyzer != null)
                analyzer.SetSpectrumPlotGraphType(channel_ext, graph_type);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetSpectrumPlotGraphType {0},{1}", channel_ext, graph_type));
        }

        /// <summary>
        /// Trigger
        /// </summary>
        public void Trigger()
        {
            // Sends Trigger* with no reply.
            if (analyzer != null)
                analyzer.Trigger();
            else if (sender != null)
                SendCall("Trigger");
        }

        /// <summary>
        /// Trigger Enable
        /// </summary>
        public void TriggerEnable()
        {
            // Sends TriggerEnable*.
            if (analyzer != null)
                analyzer.TriggerEnable();
            else if (sender != null)
                SendCall("TriggerEnable");
        }

        /// <summary>
        /// Trigger Disable
        /// </summary>
        public void TriggerDisable()
        {
            // Sends TriggerDisable*.
            if (analyzer != null)
                analyzer.TriggerDisable();
            else if (sender != null)
                SendCall("TriggerDisable");
        }

        /// <summary>
        /// Open a Plot
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="plot_type"></param>
        public void OpenPlot(int channel_ext, int plot_type)
        {
            // Channel and plot type as integers: OpenPlot*1,0.
            if (analyzer != null)
                analyzer.OpenPlot(channel_ext, plot_type);
            else if (sender != null)
                SendCall(string.Format("OpenPlot {0},{1}", channel_ext, plot_type));
        }

        /// <summary>
        /// Close a Plot
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="plot_type"></param>
        public void ClosePlot(int channel_ext, int plot_type)
        {
            // Same layout as OpenPlot, under the call name ClosePlot.
            if (analyzer != null)
                analyzer.ClosePlot(channel_ext, plot_type);
            else if (sender != null)
                SendCall(string.Format("ClosePlot {0},{1}", channel_ext, plot_type));
        }

        /// <summary>
        ///  Minimize
        /// </summary>
        public void MinimizeApplication()
        {
            // Window-state call with no arguments: MinimizeApplication*.
            if (analyzer != null)
                analyzer.MinimizeApplication();
            else if (sender != null)
                SendCall("MinimizeApplication");
        }

        /// <summary>
        /// Maximize
        /// </summary>
        public void MaximizeApplication()
        {
            // Sends MaximizeApplication*.
            if (analyzer != null)
                analyzer.MaximizeApplication();
            else if (sender != null)
                SendCall("MaximizeApplication");
        }

        /// <summary>
        /// Restore
        /// </summary>
        public void RestoreApplication()
        {
            // Sends RestoreApplication*.
            if (analyzer != null)
                analyzer.RestoreApplication();
            else if (sender != null)
                SendCall("RestoreApplication");
        }

        /// <summary>
        /// Hide
        /// </summary>
        public void HideApplication()
        {
            // Sends HideApplication*.
            if (analyzer != null)
                analyzer.HideApplication();
            else if (sender != null)
                SendCall("HideApplication");
        }

        /// <summary>
        /// Show
        /// </summary>
        public void ShowApplication()
        {
            // Sends ShowApplication*.
            if (analyzer != null)
                analyzer.ShowApplication();
            else if (sender != null)
                SendCall("ShowApplication");
        }

        /// <summary>
        /// Open Generator window
        /// </summary>
        public void OpenGenerator()
        {
            // Sends OpenGenerator*; running the generator is a separate call, RunGenerator.
            if (analyzer != null)
                analyzer.OpenGenerator();
            else if (sender != null)
                SendCall("OpenGenerator");
        }

        /// <summary>
        /// Close Generator window
        /// </summary>
        public void CloseGenerator()
        {
            // Sends CloseGenerator*.
            if (analyzer != null)
                analyzer.CloseGenerator();
            else if (sender != null)
                SendCall("CloseGenerator");
        }

        /// <summary>
        /// Set filter data file
        /// </summary>
        /// <param name="flt_filename"></param> 
        public void SetFilterFile(string flt_filename)
        {
            // The filter filename is appended unescaped, as in LoadConfig.
            if (analyzer != null)
                analyzer.SetFilterFile(flt_filename);
            else if (sender != null)
                SendCall("SetFilterFile " + flt_filename);
        }

        /// <summary>
        /// Set filter channel
        /// </summary>
        /// <param name="filter_channel"></param> 
        public void SetFilterChannel(int filter_channel)
        {
            // Integer channel: SetFilterChannel*1.
            if (analyzer != null)
                analyzer.SetFilterChannel(filter_channel);
            else if (sender != null)
                SendCall(string.Format("SetFilterChannel {0}", filter_channel));
        }

        /// <summary>
        /// Set Run Control Settings
        /// </summary>
        /// <param name="run_mode"></param> 
        /// <param name="fft_limit"></param> 
        /// <param name="time_limit_secs"></param> 
        /// <param name="start_delay_secs"></param>
        public void SetRunControl(int run_mode, int fft_limit, float time_limit_secs, float start_delay_secs)
        {
            // Two ints followed by two invariant floats: mode 1, limit 100, 10.5 s and 0 s give
            // SetRunControl*1,100,10.5,0.
            if (analyzer != null)
                analyzer.SetRunControl(run_mode, fft_limit, time_limit_secs, start_delay_secs);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetRunControl {0},{1},{2},{3}", run_mode, fft_limit, time_limit_secs, start_delay_secs));
        }

        /// <summary>
        /// Cut Time Segment From Current File
        /// </summary>
        /// <param name="start_seconds"></param> 
        /// <param name="stop_seconds"></param> 
        public void FileCutTime(float start_seconds, float stop_seconds)
        {
            // Invariant float pair: FileCutTime*1,2.5.
            if (analyzer != null)
                analyzer.FileCutTime(start_seconds, stop_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FileCutTime {0},{1}", start_seconds, stop_seconds));
        }

        /// <summary>
        /// Cut Sample Segment From Current File
        /// </summary>
        /// <param name="start_sample"></param> 
        /// <param name="stop_sample"></param>
        public void FileCutSamples(int start_sample, int stop_sample)
        {
            // Signed sample bounds here, unlike the uint bounds of the segment getters, so
            // negative values go out with a minus sign.
            if (analyzer != null)
                analyzer.FileCutSamples(start_sample, stop_sample);
            else if (sender != null)
                SendCall(string.Format("FileCutSamples {0},{1}", start_sample, stop_sample));
        }

        /// <summary>
        /// Copy Time Segment From Current File
        /// </summary>
        /// <param name="start_seconds"></param> 
        /// <param name="stop_seconds"></param>
        public void FileCopyTime(float start_seconds, float stop_seconds)
        {
            // Same float layout as FileCutTime, under the call name FileCopyTime.
            if (analyzer != null)
                analyzer.FileCopyTime(start_seconds, stop_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FileCopyTime {0},{1}", start_seconds, stop_seconds));
        }

        /// <summary>
        /// Copy Sample Segment From Current File
        /// </summary>
        /// <param name="start_sample"></param> 
        /// <param name="stop_sample"></param>
        public void FileCopySamples(int start_sample, int stop_sample)
        {
            // Same signed-int layout as FileCutSamples.
            if (analyzer != null)
                analyzer.FileCopySamples(start_sample, stop_sample);
            else if (sender != null)
                SendCall(string.Format("FileCopySamples {0},{1}", start_sample, stop_sample));
        }

        /// <summary>
        /// Paste Segment To Current File
        /// </summary>
        /// <param name="paste_position_seconds"></param>
        public void FilePasteTime(float paste_position_seconds)
        {
            // One invariant float: FilePasteTime*3.25.
            if (analyzer != null)
                analyzer.FilePasteTime(paste_position_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FilePasteTime {0}", paste_position_seconds));
        }

        /// <summary>
        /// Paste Segment To Current File
        /// </summary>
        /// <param name="paste_position_sample"></param>
        public void FilePasteSamples(int paste_position_sample)
        {
            // One signed integer position: FilePasteSamples*48000.
            if (analyzer != null)
                analyzer.FilePasteSamples(paste_position_sample);
            else if (sender != null)
                SendCall(string.Format("FilePasteSamples {0}", paste_position_sample));
        }

        /// <summary>
        /// Mute Time Segment From Current File
        /// </summary>
        /// <param name="start_seconds"></param> 
        /// <param name="stop_seconds"></param>
        public void FileMuteTime(float start_seconds, float stop_seconds)
        {
            // Float segment in invariant format: FileMuteTime*0,1.
            if (analyzer != null)
                analyzer.FileMuteTime(start_seconds, stop_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FileMuteTime {0},{1}", start_seconds, stop_seconds));
        }

        /// <summary>
        /// Mute Sample Segment From Current File
        /// </summary>
        /// <param name="start_sample"></param> 
        /// <param name="stop_sample"></param>
        public void FileMuteSamples(int start_sample, int stop_sample)
        {
            // Signed sample segment, with the same layout as FileCutSamples.
            if (analyzer != null)
                analyzer.FileMuteSamples(start_sample, stop_sample);
            else if (sender != null)
                SendCall(string.Format("FileMuteSamples {0},{1}", start_sample, stop_sample));
        }


        /// <summary>
        /// Enable Compensation Filter
        /// </summary>
        /// <param name="channel"></param> 
        public void EnableCompensationFile(int channel)
        {
            // Channel-only call; the file itself is named through SetCompensationFile.
            if (analyzer != null)
                analyzer.EnableCompensationFile(channel);
            else if (sender != null)
                SendCall(string.Format("EnableCompensationFile {0}", channel));
        }

        /// <summary>
        /// Disable Compensation Filter
        /// </summary>
        /// <param name="channel"></param> 
        public void DisableCompensationFile(int channel)
        {
            // Counterpart of EnableCompensationFile.
            if (analyzer != null)
                analyzer.DisableCompensationFile(channel);
            else if (sender != null)
                SendCall(string.Format("DisableCompensationFile {0}", channel));
        }

        /// <summary>
        /// Set Generator Frequency
        /// </summary>
        /// <param name="channel_sig"></param> 
        /// <param name="freqHz"></param>
        public void SetGeneratorFreq(int channel_sig, float freqHz)
        {
            // Invariant float frequency after the channel: SetGeneratorFreq*1,1000.
            if (analyzer != null)
                analyzer.SetGeneratorFreq(channel_sig, freqHz);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetGeneratorFreq {0},{1}", channel_sig, freqHz));
        }

        /// <summary>
        /// Set Data Logging File
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="log_filename"></param>
        public void SetDataLoggingFile(int channel, string log_filename)
        {
            // Channel, then the filename without escaping: SetDataLoggingFile*1,log.txt.
            if (analyzer != null)
                analyzer.SetDataLoggingFile(channel, log_filename);
            else if (sender != null)
                SendCall(string.Format("SetDataLoggingFile {0},{1}", channel, log_filename));
        }


        /// <summary>
        /// Enable Calibration 
        /// </summary>
        /// <param name="channel"></param> 
        public void EnableCalibration(int channel)
        {
            // Channel-only call: EnableCalibration*1.
            if (analyzer != null)
                analyzer.EnableCalibration(channel);
            else if (sender != null)
                SendCall(string.Format("EnableCalibration {0}", channel));
        }

        /// <summary>
        /// Disable Calibration 
        /// </summary>
        /// <param name="channel"></param> 
        public void DisableCalibration(int channel)
        {
            // Channel-only call: DisableCalibration*1.
            if (analyzer != null)
                analyzer.DisableCalibration(channel);
            else if (sender != null)
                SendCall(string.Format("DisableCalibration {0}", channel));
        }

        /// <summary>
        /// Get Complex FFT Spectrum Data
        /// </summary>
        /// <param name="channel_ext"></param>
        /// <param name="psaFrequencies"></param> 
        /// <param name="psaDataR"></param> 
        /// <param name="psaDataI"></param>
        public void GetComplexSpectrum(int channel_ext, ref float[] psaFrequencies, ref float[] psaDataR, ref float[] psaDataI)
        {
            // Three outputs instead of two: frequencies, real parts and imaginary parts, each an
            // empty float array when neither transport is set.
            Array arrayFreq = new float[0], arrayDataR = new float[0], arrayDataI = new float[0];

            if (analyzer != null)
                analyzer.GetComplexSpectrum(channel_ext, ref arrayFreq, ref arrayDataR, ref arrayDataI);
            else if (sender != null)
            {
                SendCall(string.Format("GetComplexSpectrum {0}", channel_ext));
                // The host sends three framed arrays in this order, and the reads have to keep it:
                // frequencies, then real parts, then imaginary parts.
                arrayFreq = ReceiveArrayOfFloat();
                arrayDataR = ReceiveArrayOfFloat();
                arrayDataI = ReceiveArrayOfFloat();
            }
            psaFrequencies = new float[arrayFreq.Length];
            Array.Copy(arrayFreq, psaFrequencies, arrayFreq.Length);

            psaDataR = new float[arrayDataR.Length];
            Array.Copy(arrayDataR, psaDataR, arrayDataR.Length);

            psaDataI = new float[arrayDataI.Length];
            Array.Copy(arrayDataI, psaDataI, arrayDataI.Length);
        }

        /// <summary>
        /// Get Complex FFT Spectrum Data within a span
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="startHz"></param> 
        /// <param name="stopHz"></param> 
        /// <param name="psaFrequencies"></param> 
        /// <param name="psaDataR"></param> 
        /// <param name="psaDataI"></param> 
        public void GetComplexSpectrumInSpan(int channel_ext, float startHz, float stopHz, ref float[] psaFrequencies, ref float[] psaDataR, ref float[] psaDataI)
        {
            // Span form of GetComplexSpectrum, with the same three-array reply order.
            Array arrayFreq = new float[0], arrayDataR = new float[0], arrayDataI = new float[0];

            if (analyzer != null)
                analyzer.GetComplexSpectrumInSpan(channel_ext, startHz, stopHz, ref arrayFreq, ref arrayDataR, ref arrayDataI);
            else if (sender != null)
            {
                SendCall(string.Format(CultureInfo.InvariantCulture, "GetComplexSpectrumInSpan {0},{1},{2}", channel_ext, startHz, stopHz));
                // Three framed arrays follow the span request, in the same order as in
                // GetComplexSpectrum.
                arrayFreq = ReceiveArrayOfFloat();
                arrayDataR = ReceiveArrayOfFloat();
                arrayDataI = ReceiveArrayOfFloat();
            }
            psaFrequencies = new float[arrayFreq.Length];
            Array.Copy(arrayFreq, psaFrequencies, arrayFreq.Length);

            psaDataR = new float[arrayDataR.Length];
            Array.Copy(arrayDataR, psaDataR, arrayDataR.Length);

            psaDataI = new float[arrayDataI.Length];
            Array.Copy(arrayDataI, psaDataI, arrayDataI.Length);
        }


        /// <summary>
        ///  Set Trigger Threshold Level
        /// </summary>
        /// <param name="threshold_pct"></param> 
        public void SetTriggerThreshold(float threshold_pct)
        {
            // The threshold is a float percentage in invariant format, for example
            // SetTriggerThreshold*50.
            if (analyzer != null)
                analyzer.SetTriggerThreshold(threshold_pct);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetTriggerThreshold {0}", threshold_pct));
        }

        /// <summary>
        /// Calibrate to 0 dBr at Specific Frequency
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="freq"></param>
        public void CalibrateToZeroDBr(int channel, float freq)
        {
            // Channel and frequency: CalibrateToZeroDBr*1,1000.
            if (analyzer != null)
                analyzer.CalibrateToZeroDBr(channel, freq);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "CalibrateToZeroDBr {0},{1}", channel, freq));
        }

        /// <summary>
        ///  Write Plot To Bitmap File
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="plot_type"></param>
        /// <param name="bmp_filename"></param>
        public void WritePlotToBitmapFile(int channel_ext, int plot_type, string bmp_filename)
        {
            // Two integers, then the bitmap filename, which comes last and is unescaped.
            if (analyzer != null)
                analyzer.WritePlotToBitmapFile(channel_ext, plot_type, bmp_filename);
            else if (sender != null)
                SendCall(string.Format("WritePlotToBitmapFile {0},{1},{2}", channel_ext, plot_type, bmp_filename));
        }

        /// <summary>
        ///  Set Overlay
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="overlay_index"></param> 
        /// <param name="create_from_peak_hold"></param> 
        /// <param name="szLegend"></param>
        public void SetOverlay(int channel_ext, int overlay_index, int create_from_peak_hold, string szLegend)
        {
            // The legend text comes last and is not encoded, unlike the metadata text in
            // SetMetadata, so commas in it add pieces to the message.
            if (analyzer != null)
                analyzer.SetOverlay(channel_ext, overlay_index, create_from_peak_hold, szLegend);
            else if (sender != null)
                SendCall(string.Format("SetOverlay {0},{1},{2},{3}", channel_ext, overlay_index, create_from_peak_hold, szLegend));
        }

        /// <summary>
        ///  Show Overlay
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="overlay_index"></param>
        public void ShowOverlay(int channel_ext, int overlay_index)
        {
            // Channel and overlay index: ShowOverlay*1,0.
            if (analyzer != null)
                analyzer.ShowOverlay(channel_ext, overlay_index);
            else if (sender != null)
                SendCall(string.Format("ShowOverlay {0},{1}", channel_ext, overlay_index));
        }

        /// <summary>
        /// HideOverlay
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="overlay_index"></param>
        public void HideOverlay(int channel_ext, int overlay_index)
        {
            // Same layout as ShowOverlay, under the call name HideOverlay.
            if (analyzer != null)
                analyzer.HideOverlay(channel_ext, overlay_index);
            else if (sender != null)
                SendCall(string.Format("HideOverlay {0},{1}", channel_ext, overlay_index));
        }

        /// <summary>
        ///  Save Overlay
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="overlay_index"></param> 
        /// <param name="ovl_filename"></param>
        public void SaveOverlay(int channel_ext, int overlay_index, string ovl_filename)
        {
            // Channel, index, then the overlay filename: SaveOverlay*1,0,a.ovl.
            if (analyzer != null)
                analyzer.SaveOverlay(channel_ext, overlay_index, ovl_filename);
            else if (sender != null)
                SendCall(string.Format("SaveOverlay {0},{1},{2}", channel_ext, overlay_index, ovl_filename));
        }

        /// <summary>
        ///  Load Overlay
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="overlay_index"></param> 
        /// <param name="ovl_filename"></param>
        public void LoadOverlay(int channel_ext, int overlay_index, string ovl_filename)
        {
            // Same layout as SaveOverlay, under the call name LoadOverlay.
            if (analyzer != null)
                analyzer.LoadOverlay(channel_ext, overlay_index, ovl_filename);
            else if (sender != null)
                SendCall(string.Format("LoadOverlay {0},{1},{2}", channel_ext, overlay_index, ovl_filename));
        }

        /// <summary>
        /// Get Digital Line State
        /// </summary>
        /// <param name="pwLineState"></param>
        public void GetDigitalInputLineState(out ushort pwLineState)
        {
            // The line state is a 16-bit mask; it starts at 0 so that value is returned when
            // neither transport is set.
            ushort topass = 0;

            if (analyzer != null)
                analyzer.GetDigitalInputLineState(out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall("GetDigitalInputLineState");
                int length = sender.Receive(bytes);
                // ushort.Parse accepts 0 through 65535; a reply of 5 gives 5, and anything larger
                // throws OverflowException.
                topass = ushort.Parse(Encoding.ASCII.GetString(bytes, 0, length));
            }

            pwLineState = topass;
        }

        /// <summary>
        ///  Set Digital Line State
        /// </summary>
        /// <param name="wLineState"></param>
        public void SetDigitalOutputLineState(ushort wLineState)
        {
            // The mask is formatted as a decimal number, for example SetDigitalOutputLineState*5.
            if (analyzer != null)
                analyzer.SetDigitalOutputLineState(wLineState);
            else if (sender != null)
                SendCall(string.Format("SetDigitalOutputLineState {0}", wLineState));
        }

        /// <summary>
        /// Build Current Spectrogram Plot
        /// </summary>
        /// <param name="start_seconds"></param> 
        /// <param name="stop_seconds"></param>
        public void FileBuildSpectrogramPlot(float start_seconds, float stop_seconds)
        {
            // Invariant float segment: FileBuildSpectrogramPlot*0,10.
            if (analyzer != null)
                analyzer.FileBuildSpectrogramPlot(start_seconds, stop_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FileBuildSpectrogramPlot {0},{1}", start_seconds, stop_seconds));
        }

        /// <summary>
        /// Build Current 3D Surface and Water Fall Plot
        /// </summary>
        /// <param name="start_seconds"></param> 
        /// <param name="stop_seconds"></param>
        public void FileBuildSurfacePlot(float start_seconds, float stop_seconds)
        {
            // Same float layout, under the call name FileBuildSurfacePlot.
            if (analyzer != null)
                analyzer.FileBuildSurfacePlot(start_seconds, stop_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "FileBuildSurfacePlot {0},{1}", start_seconds, stop_seconds));
        }

        /// <summary>
        ///  Set Time Series Time Span
        /// </summary>
        /// <param name="start_seconds"></param> 
        /// <param name="stop_seconds"></param>
        public void SetTimeSeriesPlotTimeSpan(float start_seconds, float stop_seconds)
        {
            // Sets the displayed time span with two invariant floats, for example
            // SetTimeSeriesPlotTimeSpan*0,0.5.
            if (analyzer != null)
                analyzer.SetTimeSeriesPlotTimeSpan(start_seconds, stop_seconds);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetTimeSeriesPlotTimeSpan {0},{1}", start_seconds, stop_seconds));
        }

        /// <summary>
        /// Set Audio Input Device
        /// </summary>
        /// <param name="device_name"></param> 
        /// <param name="driver_mode"></param>        
        public void SetInputDevice(string device_name, int driver_mode)
        {
            // The device name comes first, and spaces inside it survive because SendCall splits
            // only at the first space; the driver mode follows after a comma.
            if (analyzer != null)
                analyzer.SetInputDevice(device_name, driver_mode);
            else if (sender != null)
                SendCall(string.Format("SetInputDevice {0},{1}", device_name, driver_mode));
        }

        /// <summary>
        /// Set Audio Output Device
        /// </summary>
        /// <param name="device_name"></param> 
        /// <param name="driver_mode"></param>
        public void SetOutputDevice(string device_name, int driver_mode)
        {
            // Same layout as SetInputDevice, under the call name SetOutputDevice.
            if (analyzer != null)
                analyzer.SetOutputDevice(device_name, driver_mode);
            else if (sender != null)
                SendCall(string.Format("SetOutputDevice {0},{1}", device_name, driver_mode));
        }

        /// <summary>
        /// Set DAQ Input Gain (dB * 0.1) and IEPE (off or 3mA)
        /// </summary>
        /// <param name="gain"></param> 
        /// <param name="iepe_left"></param> 
        /// <param name="iepe_right"></param>
        public void SetDAQInputGainAndIEPE(int gain, int iepe_left, int iepe_right)
        {
            // Three integers in parameter order: SetDAQInputGainAndIEPE*0,1,1.
            if (analyzer != null)
                analyzer.SetDAQInputGainAndIEPE(gain, iepe_left, iepe_right);
            else if (sender != null)
                SendCall(string.Format("SetDAQInputGainAndIEPE {0},{1},{2}", gain, iepe_left, iepe_right));
        }

        /// <summary>
        /// Open Macro
        /// </summary>
        /// <param name="macro_name"></param>
        public void OpenMacroFile(string macro_name)
        {
            // The macro name is appended unescaped, as with other filenames.
            if (analyzer != null)
                analyzer.OpenMacroFile(macro_name);
            else if (sender != null)
                SendCall("OpenMacroFile " + macro_name);
        }

        /// <summary>
        ///  Run Macro
        /// </summary>
        public void RunMacro()
        {
            // Sends RunMacro*; the macro is chosen earlier through OpenMacroFile.
            if (analyzer != null)
                analyzer.RunMacro();
            else if (sender != null)
                SendCall("RunMacro");
        }

        /// <summary>
        ///  Stop Macro
        /// </summary>
        public void StopMacro()
        {
            // Sends StopMacro*.
            if (analyzer != null)
                analyzer.StopMacro();
            else if (sender != null)
                SendCall("StopMacro");
        }

        /// <summary>
        ///  Print Plot
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="plot_type"></param>
        public void PrintPlot(int channel_ext, int plot_type)
        {
            // Channel and plot type: PrintPlot*1,0.
            if (analyzer != null)
                analyzer.PrintPlot(channel_ext, plot_type);
            else if (sender != null)
                SendCall(string.Format("PrintPlot {0},{1}", channel_ext, plot_type));
        }

        /// <summary>
        /// Write Spectrum to Text File
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="txt_filename"></param>
        /// <param name="bCreateFromPeakHold"></param>        
        public void WriteSpectrumToTextFile(int channel_ext, string txt_filename, int bCreateFromPeakHold)
        {
            // The filename sits in the middle of the arguments, between the channel and the
            // peak-hold flag, so a comma inside it would shift the flag into a later position.
            if (analyzer != null)
                analyzer.WriteSpectrumToTextFile(channel_ext, txt_filename, bCreateFromPeakHold);
            else if (sender != null)
                SendCall(string.Format("WriteSpectrumToTextFile {0},{1},{2}", channel_ext, txt_filename, bCreateFromPeakHold));
        }

        /// <summary>
        ///  Open THD vs Frequency Plot
        /// </summary>
        public void OpenTHDvsFreq()
        {
            // Sends OpenTHDvsFreq*.
            if (analyzer != null)
                analyzer.OpenTHDvsFreq();
            else if (sender != null)
                SendCall("OpenTHDvsFreq");
        }

        /// <summary>
        ///  Run THD vs Frequency Test
        /// </summary>
        public void RunTHDvsFreq()
        {
            // Sends RunTHDvsFreq*; results are saved through SaveTHDvsFreq.
            if (analyzer != null)
                analyzer.RunTHDvsFreq();
            else if (sender != null)
                SendCall("RunTHDvsFreq");
        }

        /// <summary>
        ///  Save THD vs Frequency Data
        /// </summary>
        /// <param name="thd_filename"></param>
        public void SaveTHDvsFreq(string thd_filename)
        {
            // Filename-only call: SaveTHDvsFreq*thd.txt.
            if (analyzer != null)
                analyzer.SaveTHDvsFreq(thd_filename);
            else if (sender != null)
                SendCall("SaveTHDvsFreq " + thd_filename);
        }

        /// <summary>
        ///  Close THD vs Frequency Plot
        /// </summary>
        public void CloseTHDvsFreq()
        {
            // Sends CloseTHDvsFreq*.
            if (analyzer != null)
                analyzer.CloseTHDvsFreq();
            else if (sender != null)
                SendCall("CloseTHDvsFreq");
        }

        /// <summary>
        ///  Get Delay-Finder Correlation Value
        /// </summary>
        /// <param name="delay"></param>        
        public void GetDelayFinderValue(out float delay)
        {
            float topass = 0.0F;

            // No arguments go out, and one invariant float comes back.
            if (analyzer != null)
                analyzer.GetDelayFinderValue(out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall("GetDelayFinderValue");
                int length = sender.Receive(bytes);

                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);

            }

            delay = topass;
        }

        /// <summary>
        /// Set the Cross Channel Delay to a Specific Value
        /// </summary>
        /// <param name="delay"></param>        
        public void SetCrossChannelDelay(float delay)
        {
            // One invariant float: SetCrossChannelDelay*0.001.
            if (analyzer != null)
                analyzer.SetCrossChannelDelay(delay);
            else if (sender != null)
                SendCall(string.Format(CultureInfo.InvariantCulture, "SetCrossChannelDelay {0}", delay));
        }

        /// <summary>
        /// Load Tone File for Multi-Tone Signal
        /// </summary>
        /// <param name="channel_sig"></param> 
        /// <param name="szTonesFilename"></param>
        public void LoadGeneratorMultiToneFile(int channel_sig, string szTonesFilename)
        {
            // Channel, then the tone filename without escaping.
            if (analyzer != null)
                analyzer.LoadGeneratorMultiToneFile(channel_sig, szTonesFilename);
            else if (sender != null)
                SendCall(string.Format("LoadGeneratorMultiToneFile {0},{1}", channel_sig, szTonesFilename));
        }

        /// <summary>
        /// Set Speed of Play by setting internal playback sampling rate to factor of recorded sampling rate (Check the playback frequency returns)
        /// </summary>
        /// <param name="decimation_ratio"></param>        
        public void SetDecimationRatio(int decimation_ratio)
        {
            // Integer ratio: SetDecimationRatio*2.
            if (analyzer != null)
                analyzer.SetDecimationRatio(decimation_ratio);
            else if (sender != null)
                SendCall(string.Format("SetDecimationRatio {0}", decimation_ratio));
        }

        /// <summary>
        /// Perform Hilbert Transform 
        /// </summary>
        /// <param name="start_sample"></param> 
        /// <param name="stop_sample"></param> 
        public void PerformHilbertTransform(int start_sample, int stop_sample)
        {
            // Signed sample bounds: PerformHilbertTransform*0,1024.
            if (analyzer != null)
                analyzer.PerformHilbertTransform(start_sample, stop_sample);
            else if (sender != null)
                SendCall(string.Format("PerformHilbertTransform {0},{1}", start_sample, stop_sample));
        }


        /// <summary>
        /// Set Metadata string such as XML
        /// </summary>
        /// <param name="szMetadata"></param>
        public void SetMetadata(string szMetadata)
        {
            // UrlEncode also turns spaces into plus signs, so a b,c goes out as a+b%2Cc, and the
            // whole text arrives as one argument.
            if (analyzer != null)
                analyzer.SetMetadata(szMetadata);
            else if (sender != null)
                SendCall("SetMetadata " + WebUtility.UrlEncode(szMetadata)); // tabs and commas in the text would end it early
        }

        /// <summary>
        /// Get Metadata string such as XML
        /// </summary>
        /// <param name="szMetadata"></param>
        public void GetMetadata(out string szMetadata)
        {
            // Starts as an empty string because the COM method takes it by ref; that value is also
            // what comes back when neither transport is set.
            string topass = string.Empty;

            if (analyzer != null)
                analyzer.GetMetadata(ref topass);
            else if (sender != null)
            {
                SendCall("GetMetadata");
                // Unlike the scalar getters, this reply is length-prefixed:
                // BinaryReader.ReadString reads a 7-bit encoded byte count, then decodes that many
                // bytes as UTF-8, so text longer than one packet is read in full.
                topass = new BinaryReader(new NetworkStream(sender)).ReadString(); // its UTF-8 length, then the text
            }
            
            szMetadata = topass;
        }

        /// <summary>
        /// Get Trigger Count
        /// </summary>
        /// <param name="trig_count"></param>
        public void GetTriggerCount(out uint trig_count)
        {
            uint topass = 0;

            // Sends GetTriggerCount* and parses the reply as a uint.
            if (analyzer != null)
                analyzer.GetTriggerCount(out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall("GetTriggerCount");
                int length = sender.Receive(bytes);
                topass = uint.Parse(Encoding.ASCII.GetString(bytes, 0, length));
            }

            trig_count = topass;
        }

        /// <summary>
        /// Get Maximum Value in Trigger Series
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        public void GetMaxValueInTriggerSeries(int channel, out float value)
        {
            float topass = 0;

            // Channel-only request; the float reply is parsed with the invariant culture.
            if (analyzer != null)
                analyzer.GetMaxValueInTriggerSeries(channel, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetMaxValueInTriggerSeries {0}", channel));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            value = topass;
        }

        /// <summary>
        /// Get Minimum Value in Trigger Series
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        public void GetMinValueInTriggerSeries(int channel, out float value)
        {
            float topass = 0;

            // Counterpart of GetMaxValueInTriggerSeries, under the call name
            // GetMinValueInTriggerSeries.
            if (analyzer != null)
                analyzer.GetMinValueInTriggerSeries(channel, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetMinValueInTriggerSeries {0}", channel));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }
            value = topass;
        }

        /// <summary>
        /// Get Trigger Time Series
        /// </summary>
        /// <param name="channel"></param> 
        /// <param name="psaTimes"></param> 
        /// <param name="psaData"></param> 
        public void GetTriggerTimeSeries(int channel, ref float[] psaTimes, ref float[] psaData)
        {
            // Same two-array handling as GetTimeSeriesFromFile: times first, then data, copied
            // into fresh float[].
            Array arrayTimes = new float[0], arrayData = new float[0];
            if (analyzer != null)
                analyzer.GetTriggerTimeSeries(channel, ref arrayTimes, ref arrayData);
            else if (sender != null)
            {
                SendCall(string.Format("GetTriggerTimeSeries {0}", channel));
                // Times are read first, then data, each with its own length header, matching the
                // order of the COM out parameters.
                arrayTimes = ReceiveArrayOfFloat();
                arrayData = ReceiveArrayOfFloat();
            }
            psaTimes = new float[arrayTimes.Length];
            Array.Copy(arrayTimes, psaTimes, arrayTimes.Length);

            psaData = new float[arrayData.Length];
            Array.Copy(arrayData, psaData, arrayData.Length);
        }

        /// <summary>
        ///  Get Peak Hold Frequency
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="freq"></param>
        public void GetPeakHoldFrequency(int channel_ext, out float freq)
        {
            float topass = 0.0F;

            // Peak-hold form of GetPeakFrequency, with one float reply.
            if (analyzer != null)
                analyzer.GetPeakHoldFrequency(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetPeakHoldFrequency {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            freq = topass;
        }

        /// <summary>
        ///  Get Peak Hold Amplitude
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="amplitude"></param>        
        public void GetPeakHoldAmplitude(int channel_ext, out float amplitude)
        {
            float topass = 0.0F;

            // Peak-hold form of GetPeakAmplitude, with one float reply.
            if (analyzer != null)
                analyzer.GetPeakHoldAmplitude(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetPeakHoldAmplitude {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            amplitude = topass;
        }

        /// <summary>
        ///  Get Peak Hold Total Power (weighted)
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="weighting"></param>
        /// <param name="power"></param>        
        public void GetPeakHoldTotalPower(int channel_ext, int weighting, out float power)
        {
            float topass = 0.0F;

            // Channel and weighting code, as in GetTotalPower, read from the peak-hold spectrum.
            if (analyzer != null)
                analyzer.GetPeakHoldTotalPower(channel_ext, weighting, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetPeakHoldTotalPower {0},{1}", channel_ext, weighting));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            power = topass;
        }

        /// <summary>
        ///  Get CSEL Value
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="csel"></param>        
        public void GetCSEL(int channel_ext, out float csel)
        {
            float topass = 0.0F;

            // One-channel float getter: GetCSEL*1.
            if (analyzer != null)
                analyzer.GetCSEL(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetCSEL {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = float.Parse(Encoding.ASCII.GetString(bytes, 0, length), CultureInfo.InvariantCulture);
            }

            csel = topass;
        }

        /// <summary>
        ///  Reset CSEL Value
        /// </summary>
        public void ResetCSEL()
        {
            // Sends ResetCSEL*, which applies to what GetCSEL reads afterwards.
            if (analyzer != null)
                analyzer.ResetCSEL();
            else if (sender != null)
                SendCall("ResetCSEL");
        }

        /// <summary>
        ///  Get SoundSwitch Alert State
        /// </summary>
        /// <param name="channel_ext"></param> 
        /// <param name="alert_state"></param>
        public void GetAlertState(int channel_ext, out int alert_state)
        {
            int topass = 0;

            // The alert state is returned as the integer the analyzer reports, parsed with the
            // current culture; 0 is returned when neither transport is set.
            if (analyzer != null)
                analyzer.GetAlertState(channel_ext, out topass);
            else if (sender != null)
            {
                byte[] bytes = new byte[1024];
                SendCall(string.Format("GetAlertState {0}", channel_ext));
                int length = sender.Receive(bytes);
                topass = int.Parse(Encoding.ASCII.GetString(bytes, 0, length));
            }

            alert_state = topass;
        }
    }
}
