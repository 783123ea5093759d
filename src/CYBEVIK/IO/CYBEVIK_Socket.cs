/*
 * TCP client. connect starts an asynchronous connect and a background receive thread. That thread
 * waits up to a 5000 deadline for the connect callback, then blocks on Receive and passes each
 * chunk to the listener. sendData queues buffers, and a single background thread sends them in
 * order, one BeginSend at a time, waiting up to 5000 for each. Every state change goes through
 * setConState, which only moves forward in enum order, notifies the listener, and closes the
 * socket from Timeout onward. Listener methods are called from these background threads and from
 * socket callbacks.
 */
using System;

using System.Net.Sockets;
using System.Net;
using System.Threading;
using CYBEVIK.Struct.Base;
using CYBEVIK.Util.Debuger;
using CYBEVIK.Math;
namespace CYBEVIK.IO
{
    public class CYBEVIK_Socket
    {
        /// <summary>
        /// The numeric order is significant: setConState ignores any state not greater than the
        /// current one, and treats Timeout and above as terminal.
        /// </summary>
        public enum ConState
        {
            idle=0,
            Connecting = 1,
            Conenected = 2,
            Timeout = 3,
            Disconnected = 4,
            Error = 5,
            Closed = 6
        }
        Socket m_clientSocket;
        IAsyncResult m_connectionResult;
        ConState m_conState = ConState.idle;
        public IAsyncResult ConnectionResult
        {
            get { return m_connectionResult; }
        }

        Thread m_sendThread;
        CYBEVIK_Array<byte[]> m_dataSend;
        bool m_isSendingCompleted;
        public interface Listener
        {
            void onConnection(CYBEVIK_Socket socket,ConState state);
            void onRecieveConData(CYBEVIK_Socket socket, byte[] data,int len);

            void onConFinished(CYBEVIK_Socket socket);
            void onSentData(CYBEVIK_Socket socket, byte[] data);
        }
        Listener m_listner;
        public void setListhener(Listener listener)
        {
            m_listner = listener;
        }
      /// <summary>
      /// Runs only from idle. State never moves back to idle, so one instance connects at most
      /// once. IPAddress.Parse accepts only a literal address, so a host name throws and the state
      /// becomes Error.
      /// </summary>
      public   void connect(string url,int port)
        {
            if (m_conState != ConState.idle)
            {
                return;
            }
            setConState(CYBEVIK_Socket.ConState.Connecting);
            try
            {
                //connect to the remote host
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPAddress ipAdd = IPAddress.Parse(url);
                IPEndPoint remoteEP = new IPEndPoint(ipAdd, port);

                //try one host
                m_connectionResult = m_clientSocket.BeginConnect(remoteEP, new AsyncCallback(AsyncCallback), m_clientSocket);
                // The receive thread starts before the connect completes and polls the state to
                // learn the outcome.
                Thread receiveThread = new Thread(receiveProcess);
                receiveThread.IsBackground = true;
                receiveThread.Start();

            }
            catch (Exception)
            {
                this.setConState(ConState.Error);
                

            }
        }

        void AsyncCallback(IAsyncResult res)
        {
            // If the timeout already moved the state past Connecting, a late completion is
            // ignored.
            if (m_conState != ConState.Connecting)
            {
                //time out
                return;
            }
            try { ((Socket)res.AsyncState).EndConnect(res); }
            catch (Exception) { setConState(ConState.Error); return; }
            setConState(ConState.Conenected);
        }
		public bool sendData(byte[] newByte)
		{
			// Returns false for an empty buffer or a socket that is missing or not connected.
			// Otherwise the buffer is queued.
			if (newByte == null || newByte.Length == 0||m_clientSocket==null ||!m_clientSocket.Connected) {
				return false;
			}
            if (m_dataSend == null)
            {
                m_dataSend = new CYBEVIK_Array<byte[]>();
            }
            m_dataSend.addElement(newByte);
            // Only one send thread is created. Later calls just add to the queue it drains.
            if (m_sendThread != null)
            {
                return true;
            }
            m_sendThread = new Thread(sendProcess);
            m_sendThread.IsBackground = true;
            m_sendThread.Start();

			return true;
		}

        public void close()
        {
           
            if (m_clientSocket != null)
            {
                if (m_clientSocket.Connected)
                {
                    m_clientSocket.Shutdown(SocketShutdown.Both);
                }
           
            // m_clientSocket is nulled before setConState, so the close() that setConState
            // triggers for Closed finds null and returns.
            m_clientSocket.Close();
                m_clientSocket = null;
                this.setConState(ConState.Closed);
            }
        }

        private void setConState(ConState conState)
        {
            // Example: after Error (5), a later Disconnected (4) is ignored, but Closed (6) still
            // goes through.
            if (m_conState >= conState)
            {
                return;
            }
            m_conState = conState;
            
            if (m_listner != null)
            {
                m_listner.onConnection(this, m_conState);
            }
            // Timeout, Disconnected, Error and Closed all close the socket, after the listener has
            // been told.
            if (m_conState >= ConState.Timeout)
            {
                close();
            }
            
        }
        void receiveProcess()
        {
            long startTime = CYBEVIK_Math.getNowTime();
            // The deadline is startTime + 5000 in the units returned by CYBEVIK_Math.getNowTime.
            long endTime = startTime+5000;
            while (m_conState == ConState.Connecting)
            {
                Thread.Sleep(10);
                long nowtime = CYBEVIK_Math.getNowTime();
                if (nowtime > endTime)
                {
                    setConState(ConState.Timeout);
                    CYBEVIK_Debug.LogError( "connect Time Out");
                    break;
                }
                
            }

            // Any outcome other than Conenected, such as Timeout or Error, ends here and moves the
            // state to Closed.
            if (m_conState != ConState.Conenected)
            {
                setConState(ConState.Closed);
                return;
            }
			// One buffer is reused for every Receive, so the listener must copy the first len
			// bytes before returning.
			byte[] recvBytes = new byte[4096];
			while(true)
			{
				if (!m_clientSocket.Connected)
				{
                    setConState(ConState.Disconnected);
                    CYBEVIK_Debug.LogError( "Failed to clientSocket server.");
					break;
				}
				try{
                    int nRecv = m_clientSocket.Receive(recvBytes);
                    // Zero bytes means the peer closed the connection. The listener gets
                    // onConFinished, but the state is not changed here.
                    if (nRecv <= 0)
                    {
                        if (m_listner != null)
                        {
                            m_listner.onConFinished(this);
                        }
                        break;
                    }
                    else
                    {
                        if (m_listner != null)
                        {
                            m_listner.onRecieveConData(this, recvBytes, nRecv);
                        }
                    }
			    }
			    catch (Exception ex )
			    {
                    setConState(ConState.Error);
                    CYBEVIK_Debug.LogError("error occured when reading data:" + ex.Message);
                    break;
			    }
						
			}
            
			
        }

        void sendProcess()
        {
            while (m_clientSocket != null  &&m_clientSocket.Connected)
            {
                byte[] sendbyte = null;
                // The queue is shared with sendData on other threads. Items are taken from the
                // front, so sends keep the order they were queued in.
                if (m_dataSend.size() > 0)
                {
                     sendbyte = m_dataSend.removeElementAt(0);
                }
                if (sendbyte == null)
                {
                    Thread.Sleep(10);
                    continue;
                }
                else
                {
                    m_isSendingCompleted = false;
                    // The send completes in _AsyncCallback, which sets m_isSendingCompleted. This
                    // thread polls that flag instead of blocking.
                    m_clientSocket.BeginSend(sendbyte, 0, sendbyte.Length, 0, new AsyncCallback(_AsyncCallback), m_clientSocket);
                    long startTime = CYBEVIK_Math.getNowTime();
                    long endTime = startTime + 5000;
                    bool isTimeout = false;
                    // The callback ends the send (a failure sets Error) and sets the flag. Timing
                    // out sets Timeout. Both close the socket and end the outer loop.
                    while (!m_isSendingCompleted)
                    {
                        Thread.Sleep(10);
                        long nowtime = CYBEVIK_Math.getNowTime();
                        if (nowtime > endTime)
                        {
                            setConState(ConState.Timeout);
                            CYBEVIK_Debug.LogError("connect Time Out");
                            isTimeout = true;
                            break;
                        }
                    }
                    // A buffer that timed out or failed is not reported through onSentData.
                    if (isTimeout || m_conState != ConState.Conenected)
                    {
                        continue;
                    }
                    if (m_listner != null)
                    {
                        m_listner.onSentData(this, sendbyte);
                    }

                }


            }
        }
        /// <summary>
        /// The flag is set even when EndSend fails, so the polling loop in sendProcess always ends.
        /// </summary>
        void _AsyncCallback(IAsyncResult res)
        {
            try { ((Socket)res.AsyncState).EndSend(res); }
            catch (Exception) { setConState(ConState.Error); }
            m_isSendingCompleted = true;
        }

        /// <summary>
        /// Closes the socket, drops the queue and listener, and aborts the send thread if it is
        /// still running. Exceptions from Abort are swallowed.
        /// </summary>
        public void destroy()
        {
            close();
            m_connectionResult = null;
            if (m_dataSend != null)
            {
                m_dataSend.destroy();
                m_dataSend = null;
            }
            if (m_sendThread != null)
            {
                if (m_sendThread.IsAlive)
                {
                    try
                    {
                        m_sendThread.Abort();
                    }
                    catch (Exception)
                    {
                        
                    }
                }
                m_sendThread = null;


            }
            m_listner = null;
        }

    }
}
