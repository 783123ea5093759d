/*
 * Runs CYBEVIK_Socket and CYBEVIK_LogServer against TcpListener servers on loopback, each started
 * on port 0 so the system assigns a free port that is then read back from LocalEndpoint. The
 * nested Listener records callbacks under locks because the socket reports them from its own
 * threads. Tests poll those records through Run until a condition holds, then assert the exact
 * order of states. Connect attaches the listener before calling connect, so the first Connecting
 * state is not missed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CYBEVIK.IO;
using CYBEVIK.Util.Debuger;
using Tests.Support;
using Xunit;
using static Tests.Support.StartFixture;
using State = CYBEVIK.IO.CYBEVIK_Socket.ConState;

namespace Tests
{
    // Network: the threaded TCP client and the log mirror, against loopback listeners the tests start.
    public class NetworkTests : EngineTest
    {
        /// <summary>
        /// Callback recorder: states and sent are both guarded by the states lock and received by
        /// its own, so test code reads each under the matching lock.
        /// </summary>
        class Listener : CYBEVIK_Socket.Listener
        {
            public readonly List<State> states = new List<State>();
            public readonly StringBuilder received = new StringBuilder();
            public int sent;
            public void onConnection(CYBEVIK_Socket socket, State state) { lock (states) states.Add(state); }
            /// <summary>
            /// Appends only the first len bytes, so a reused or larger buffer adds nothing past
            /// what the socket reports as read.
            /// </summary>
            public void onRecieveConData(CYBEVIK_Socket socket, byte[] data, int len) { lock (received) received.Append(Encoding.ASCII.GetString(data, 0, len)); }
            public void onConFinished(CYBEVIK_Socket socket) { }
            public void onSentData(CYBEVIK_Socket socket, byte[] data) { lock (states) sent++; }
            public bool Has(State s) { lock (states) return states.Contains(s); }
        }

        static string ReadAscii(Stream stream, int count)
        {
            var buffer = new byte[count];
            // Read can return fewer bytes than requested, so the loop keeps filling the remaining
            // slice until count bytes are in; the caller's ReadTimeout is what ends a stalled
            // read.
            for (int n = 0; n < count;) n += stream.Read(buffer, n, count - n);
            return Encoding.ASCII.GetString(buffer);
        }

        static CYBEVIK_Socket Connect(TcpListener server, Listener listener)
        {
            var socket = new CYBEVIK_Socket();
            socket.setListhener(listener);
            // connect gets the port the system picked for the server's port 0.
            socket.connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
            return socket;
        }

        [Fact]
        public void Socket_ConnectsSendsQueueInOrderReceivesAndCloses()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                var listener = new Listener();
                var socket = Connect(server, listener);
                // Accepting after connect works because the listening socket already queues the
                // pending connection.
                using var peer = server.AcceptTcpClient();
                var stream = peer.GetStream();
                stream.ReadTimeout = 5000;
                // The state change arrives on the socket's thread, so it is polled rather than
                // checked at once.
                Assert.True(Run(() => listener.Has(State.Conenected), 500));

                Assert.True(socket.sendData(Encoding.ASCII.GetBytes("one;")));
                Assert.True(socket.sendData(Encoding.ASCII.GetBytes("two;")));
                // Both queued sends must reach the peer in order: 8 bytes, "one;" followed by
                // "two;".
                Assert.Equal("one;two;", ReadAscii(stream, 8));
                stream.Write(Encoding.ASCII.GetBytes("pong"));
                Assert.True(Run(() => { lock (listener.received) return listener.received.ToString() == "pong" && listener.sent == 2; }, 500));

                socket.close();
                // States only rise; the receive thread may report Error while the socket closes under it.
                Assert.Equal(new[] { State.Connecting, State.Conenected }, listener.states.GetRange(0, 2));
                Assert.Equal(State.Closed, listener.states[^1]);
                // Sorting and removing duplicates leaves the list unchanged only when states rise
                // with no repeats, so a second Closed or any state reported twice fails this
                // check.
                Assert.Equal(listener.states.OrderBy(s => s).Distinct(), listener.states);
                // Once closed, sendData refuses new data by returning false.
                Assert.False(socket.sendData(new byte[] { 1 }));
            }
            finally { server.Stop(); }
        }

        /// <summary>
        /// The same failure path is checked for a literal address and for a name that must be
        /// resolved first.
        /// </summary>
        [Theory]
        [InlineData("127.0.0.1")]
        [InlineData("localhost")]
        public void Socket_FailedConnect_ReportsErrorThenClosed(string host)
        {
            var socket = new CYBEVIK_Socket();
            var listener = new Listener();
            socket.setListhener(listener);

            // FreePort supplies a port the test expects nothing to listen on, so the connect
            // fails.
            socket.connect(host, FreePort());

            // Closed is the last state reported, so waiting for it means the whole sequence is in.
            Assert.True(Run(() => listener.Has(State.Closed), 500));
            Assert.Equal(new[] { State.Connecting, State.Error, State.Closed }, listener.states);
        }

        // A send the closed peer refuses is not reported as sent: the socket reports Error, then Closed.
        [Fact]
        public void Socket_SendRefusedByAClosedPeer_ReportsErrorNotSent()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                var listener = new Listener();
                var socket = Connect(server, listener);
                // Disposing the peer at the end of this using statement closes the server side as
                // soon as the connection is seen.
                using (var peer = server.AcceptTcpClient())
                    Assert.True(Run(() => listener.Has(State.Conenected), 500));
                // The first write to a peer that has closed is still accepted by TCP, so it is
                // reported as sent; the peer answers it with a reset.
                Assert.True(socket.sendData(new byte[] { 1 }));
                Assert.True(Run(() => { lock (listener.states) return listener.sent == 1; }, 500));
                // The pause lets that reset arrive, so the second write is the one that fails.
                System.Threading.Thread.Sleep(100);
                // sendData only queues the data: it returns true here, and the refusal shows later
                // as Error.
                Assert.True(socket.sendData(new byte[] { 2 }));
                Assert.True(Run(() => listener.Has(State.Closed), 500));
                Assert.Equal(new[] { State.Connecting, State.Conenected, State.Error, State.Closed }, listener.states);
                Assert.Equal(1, listener.sent);
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void LogServer_MirrorsLogLinesOnceConnected()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                // The log mirror is static, so the finally block disconnects it even when an
                // assertion fails.
                CYBEVIK_LogServer.StartConnect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
                using var peer = server.AcceptTcpClient();
                var reader = new StreamReader(peer.GetStream(), Encoding.ASCII);
                // The reader wraps this same stream, so the timeout bounds each ReadLine.
                peer.GetStream().ReadTimeout = 5000;

                CYBEVIK_Debug.LogWarning("lap 7");
                CYBEVIK_Debug.Log("车 ok");
                CYBEVIK_LogServer.Disconnect();
                // Logged after Disconnect, so it must not reach the peer.
                CYBEVIK_Debug.LogError("after");

                Assert.Equal("[Warning] lap 7", reader.ReadLine());
                // The non-ASCII character arrives as a single '?', so the mirror sends one byte
                // per character.
                Assert.Equal("[Infor] ? ok", reader.ReadLine());
                // Null means the connection ended after the two lines, with nothing logged after
                // Disconnect.
                Assert.Null(reader.ReadLine());
            }
            finally { CYBEVIK_LogServer.Disconnect(); server.Stop(); }
        }
    }
}
