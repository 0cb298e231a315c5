/*
 * Tests AIHelper.PostAIDiagnosis against a loopback address written into the user's appinfo. One
 * test has a Python stub server answering, and the other has nothing listening.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BELLETIA.Dojo.Base.AI;
using BELLETIA.Dojo.Base.Xml;
using Xunit;

namespace Tests
{
    public class AIHelperTests : TempFolder
    {
        private readonly int port;

        public AIHelperTests()
        {
            // Port 0 makes the system pick a free port; the listener is stopped again so that the
            // stub server, or nobody, can take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var xml = new AppInfoXml();
            xml.SetNodeText("AI/AIServerPost", "http://127.0.0.1:" + port + "/");
            xml.Save();
        }

        [Fact]
        public void PostReturnsTheServersReply()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(repo, "stubs")))
            {
                // Walks up from the test output folder until it reaches a folder that holds stubs.
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            }
            using (Process server = Process.Start(new ProcessStartInfo("python3", "stubs/ai_server.py " + port) { WorkingDirectory = repo, UseShellExecute = false }))
            {
                try
                {
                    // Polls up to 100 times, 100 ms apart, which gives the server about ten
                    // seconds to start.
                    for (int i = 0; i < 100 && !Connects(); i++)
                    {
                        Thread.Sleep(100);
                    }
                    // The stub echoes the byte count and the body. The request text is 12 UTF-8
                    // bytes: 9 ASCII characters plus 3 bytes for the one non-ASCII character.
                    Assert.Equal("{\"bytes\": 12, \"body\": \"{\\\"q\\\": \\\"\\u75c5\\\"}\"}", AIHelper.PostAIDiagnosis(Encoding.UTF8.GetBytes("{\"q\": \"病\"}")));
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        [Fact]
        public void NothingListeningGivesFault()
        {
            Assert.Equal("Fault occurred", AIHelper.PostAIDiagnosis(Encoding.UTF8.GetBytes("{}")));
        }

        private bool Connects()
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
