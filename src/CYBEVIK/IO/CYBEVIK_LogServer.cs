/*
 * Writes log messages to the Unity console and, after StartConnect succeeds, also sends each one
 * as an ASCII text line over one static TCP socket. A failed send closes the socket and resets the
 * started flag, so StartConnect can connect again.
 */
using UnityEngine;
using System;
using System.Text;
using System.Net.Sockets;

namespace CYBEVIK.IO
{
    public class CYBEVIK_LogServer
    {
        public CYBEVIK_LogServer()
		{
        }

        protected static byte[] result = new byte[1024];
        static bool M_Started = false;
        static Socket m_clientSocket = null;

        /// <summary>
        /// Connects synchronously, and does nothing when already started or when ipAddress is null.
        /// On failure M_Started stays false, so Log keeps the messages local.
        /// </summary>
        public static void StartConnect(String ipAddress,int port)
        {
            if (M_Started || ipAddress == null)
            {
                return;
            }
            m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                m_clientSocket.Connect(ipAddress, port);
                Log("连接服务器成功");
                M_Started = true;
            }
            catch
            {
                Log("连接服务器失败！");
            }

        }
        public static void Log(object message)
        {            
            Log(message, WarnTpe.Infor);
        }

        /// <summary>
        /// Each remote line looks like "[Warning] text" followed by a newline. ASCII encoding
        /// replaces any non-ASCII character with '?'.
        /// </summary>
        public static void Log(object messageObj,WarnTpe warnType)
        {
            string msg = messageObj.ToString();
            if (warnType == WarnTpe.Infor)
            {
                Debug.Log(msg);
            }
            else if (warnType == WarnTpe.Warning)
            {
                Debug.LogWarning(msg);
            }
            else if (warnType == WarnTpe.Error)
            {
                Debug.LogError(msg);
            }

            if (m_clientSocket == null || !M_Started)
            {
                return;
            }
            try
            {
                string sendMessage = "[" + (warnType) + "] " + msg;
                m_clientSocket.Send(Encoding.ASCII.GetBytes(sendMessage + "\n"));
            }
            catch (Exception e)
            {
                Debug.LogError("Log Server Ecception:" + e.Message);
                try
                {
                    m_clientSocket.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException)
                {
                }
                m_clientSocket.Close();
                m_clientSocket = null;
                M_Started = false;
            }
        }
        /// <summary>
        /// Returns quietly when no connection is open.
        /// </summary>
        public static void Disconnect()
        {
            if (m_clientSocket == null || !M_Started)
            {
                return;
            }
            m_clientSocket.Shutdown(SocketShutdown.Both);
            m_clientSocket.Close();
            m_clientSocket = null;
            M_Started = false;
        }
    }
}
