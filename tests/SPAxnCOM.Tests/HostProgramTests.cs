using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SPAxnCOMwrapSC;
using Xunit;

namespace SPAxnCOM.Tests
{
    // SPAxnCOMservSC.exe started alone and spoken to in its own message format, and the wrapper before Init().
    public class HostProgramTests : IDisposable
    {
        readonly string home = Path.Combine(Path.GetTempPath(), "SPAxnCOM.Home." + Guid.NewGuid().ToString("N"));
        readonly string logFolder;

        public HostProgramTests()
        {
            logFolder = Path.Combine(home, @"SpectraPLUS_SC\Log");
            Directory.CreateDirectory(logFolder);
        }

        public void Dispose() => Directory.Delete(home, true);

        // the server with this test's home folder, so that its log goes there, in a locale whose decimal separator is a comma
        Process Start(string arguments)
        {
            // Standard output is redirected so WithServer can wait for the listening line before
            // it connects.
            var info = new ProcessStartInfo(AnalyzerFixture.ServerExe, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["LC_ALL"] = "de_DE.UTF-8";
            info.EnvironmentVariables["HOME"] = home;
            info.EnvironmentVariables["USERPROFILE"] = home;
            return Process.Start(info);
        }

        // runs the server on a free port, hands a connected socket to the test, and ends the server if the test did not
        void WithServer(Action<Socket, Process> test)
        {
            // Port 0 lets the OS pick a free port. The listener is stopped again so the server can
            // bind that port itself.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var server = Start(port.ToString());
            try
            {
                // Connecting only after this line ensures the server is already listening.
                Assert.Equal(string.Format("Waiting for a connection on port {0}...", port), server.StandardOutput.ReadLine());
                var client = new TcpClient("localhost", port).Client;
                // A reply that never comes fails the test after 5 s instead of hanging it.
                client.ReceiveTimeout = 5000;
                test(client, server);
            }
            finally
            {
                if (!server.WaitForExit(5000))
                    server.Kill();
            }
        }

        static void Send(Socket socket, string messages) => socket.Send(Encoding.ASCII.GetBytes(messages));

        /// <summary>
        /// A single Receive of at most 1024 bytes. This is enough for the short text replies here,
        /// and it is taken as one whole reply.
        /// </summary>
        static string Reply(Socket socket)
        {
            var bytes = new byte[1024];
            return Encoding.ASCII.GetString(bytes, 0, socket.Receive(bytes));
        }

        static byte[] Receive(Socket socket, int length)
        {
            var bytes = new byte[length];
            // TCP can return fewer bytes than asked for, so this loops until all length bytes have
            // arrived.
            for (int received = 0; received < length; )
                received += socket.Receive(bytes, received, length - received, SocketFlags.None);
            return bytes;
        }

        static float[] Floats(Socket socket)
        {
            // An array comes as a 4-byte byte count followed by that many bytes of floats; for
            // example, 128 floats are 512 bytes.
            var bytes = Receive(socket, BitConverter.ToInt32(Receive(socket, 4), 0));
            var floats = new float[bytes.Length / sizeof(float)];
            Buffer.BlockCopy(bytes, 0, floats, 0, bytes.Length);
            return floats;
        }

        [Fact]
        public void HostProgramAnswersMessagesAndEndsWithItsClient()
        {
            WithServer((client, server) =>
            {
                // several tab-ended messages in one read, one of them with no arguments at all
                Send(client, "Init*0,server.txt\tSetFFTsize*256\tRun\tIsRunning*\t");
                // Only IsRunning replies. Init, SetFFTsize and Run send nothing back, so this one
                // read sees just its "1".
                Assert.Equal("1", Reply(client));
                // a message that arrives in two reads (issue: fragments parsed as separate messages)
                Send(client, "GetSpec");
                Thread.Sleep(200);
                Send(client, "trum*1\t");
                // GetSpectrum answers with two arrays, frequencies first. 256 points at 48 kHz
                // give 128 bins 187.5 Hz apart, so bin 2 is 375 Hz.
                float[] freqs = Floats(client), data = Floats(client);
                Assert.Equal(128, freqs.Length);
                Assert.Equal(128, data.Length);
                Assert.Equal(375f, freqs[2]);
                // numbers read and written with a dot in the comma locale (issue: decimal parameters misparsed)
                Send(client, "ConvertTimeToSample*0.05\t");
                // 0.05 s × 48000 = 2400 samples.
                Assert.Equal("2400", Reply(client));
                Send(client, "ConvertSampleToTime*2400\t");
                Assert.Equal("0.05", Reply(client));
                client.Close();
                // the server leaves its loop when the client has gone (issue: a server that never ends)
                Assert.True(server.WaitForExit(5000));
                Assert.Contains("SPAxnCOMservSC\t", File.ReadAllText(Path.Combine(logFolder, "server.txt")));
            });
        }

        [Fact]
        public void UnknownNamesAreIgnoredAndFailingCallsLoggedWithoutReply()
        {
            WithServer((client, server) =>
            {
                // errors are logged at the most detailed level too (issue: inverted level comparison)
                Send(client, "Init*0,server.txt\tNoSuchCall*1,2\tGetPeakFrequency*one\t");
                // NoSuchCall and the malformed GetPeakFrequency both send nothing back. The
                // receive times out after 1 s, which is the SocketException expected.
                client.ReceiveTimeout = 1000;
                Assert.Throws<SocketException>(() => Reply(client));
                client.ReceiveTimeout = 5000;
                Send(client, "IsRunning*\t");
                // The server keeps answering after a call has failed.
                Assert.Equal("0", Reply(client));
                client.Close();
                server.WaitForExit(5000);
                string log = File.ReadAllText(Path.Combine(logFolder, "server.txt"));
                // An unknown name is still logged as a call, at [INF].
                Assert.Contains("[INF] NoSuchCall(1,2)", log);
                Assert.Contains("[ERR] ", log);
            });
        }

        [Fact]
        public void NoPortStartsNothingAndEmptyLogNameWritesNoLog()
        {
            // With no argument, or one that is not a number, the server exits without printing the
            // waiting line.
            foreach (var arguments in new[] { "", "port" })
            {
                var server = Start(arguments);
                Assert.True(server.WaitForExit(10000));
                Assert.Equal("", server.StandardOutput.ReadToEnd());
            }
            WithServer((client, server) =>
            {
                // The second Init argument is empty: the server still runs and replies, but it
                // writes no log file.
                Send(client, "Init*2,\tRun*\tIsRunning*\t");
                Assert.Equal("1", Reply(client));
                client.Close();
                server.WaitForExit(5000);
            });
            Assert.Empty(Directory.GetFiles(logFolder));
        }

        [Fact]
        public void CallsBeforeInitReturnZeros()
        {
            // Without Init() there is no socket. The out values fall back to 0 and "", and the
            // array comes back empty rather than null.
            IAnalyzerSC analyzer = new AnalyzerSC();
            analyzer.Run();
            analyzer.GetPeakFrequency(1, out float freq);
            analyzer.GetTotalFileSamples(out uint samples);
            analyzer.GetMetadata(out string metadata);
            float[] freqs = null, data = null;
            analyzer.GetSpectrum(1, ref freqs, ref data);
            Assert.Equal(0f, freq);
            Assert.Equal(0u, samples);
            Assert.Equal("", metadata);
            Assert.Empty(data);
        }
    }
}
