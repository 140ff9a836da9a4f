using System;
using System.IO.Pipes;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Mirilix.Converters.Logger;

namespace Mirilix.Stapler.Data
{
    /// <summary>
    /// Client end of a local named pipe; in read mode a background thread raises the delegate for
    /// each message received.
    /// </summary>
    internal class NamedPipeClient
    {
        //=========================================================================
        //  CONSTANTS
        //=========================================================================

        const int BUFFER_SIZE = 256;

        //=========================================================================
        //  CLASS DECLARATIONS
        //=========================================================================

        public delegate void MessageReceivedDelegate(string pMessage);

        //=========================================================================
        //  CLASS DATA MEMBERS
        //=========================================================================

        private string m_sPipeName;
        private bool m_bIsConnected;
        private bool m_bRead;
        private int m_iSleepInterval;
        private PipeDirection m_ePipeDirection;

        private NamedPipeClientStream m_oPipeStream;
        private MessageReceivedDelegate m_oMessageReceivedDelegate;

        //=========================================================================
        //  CONSTRUCTOR(S) / DESTRUCTOR
        //=========================================================================

        public NamedPipeClient( string pName, PipeDirection pPipeDirection, int pSleepInterval)
        {
            m_sPipeName = pName;
            m_bIsConnected = false;
            m_bRead = true;
            m_iSleepInterval = pSleepInterval;
            m_ePipeDirection = pPipeDirection;
            m_oPipeStream = null;
            m_oMessageReceivedDelegate = null;
        }
        
        //=========================================================================
        //  LOGGING
        //=========================================================================

        private void LogError(string pClassName, string pFunctionName, Exception pThrownException)
        {
            string sLogMessage = m_sPipeName + " " + pFunctionName;
            SysLog.Error( pClassName, sLogMessage, pThrownException );
        }

        private void LogError( string pClassName, string pFunctionName, string pMessage)
        {
            string sLogMessage = m_sPipeName + " " + pMessage;
            SysLog.Error( pClassName, pFunctionName, sLogMessage );
        }

        private void LogDebugMessage(string pClassName, string pFunctionName, string pMessage)
        {
            string sLogMessage = m_sPipeName + " " + pMessage;
            SysLog.Debug( pClassName, pFunctionName, sLogMessage );
        }

        //=========================================================================
        //  NAMED PIPE CLIENT SIDE
        //=========================================================================

        public bool Connect( )
        {
            // "." means the local machine.
            m_oPipeStream = new NamedPipeClientStream( ".", m_sPipeName, m_ePipeDirection );

            try
            {
                // Waits up to one second for the server before failing.
                m_oPipeStream.Connect( 1000 );
            }
            catch (Exception oException)
            {
                LogError( "NamedPipeClient", "Connect", oException );
                // Cleared on failure so SendMessage sees no stream and returns quietly.
                m_oPipeStream = null;
                return false;
            }

            m_bIsConnected = true;

            // The reader thread only starts for inbound pipes, and SetMessageReceivedDelegate must
            // be called first or the first message throws.
            if (m_ePipeDirection == PipeDirection.In)
            {
                ThreadStart oThreadStart = new ThreadStart( Read );
                Thread oReadThread = new Thread( oThreadStart );
                // A background thread, so the process can still exit when Disconnect is not called.
                oReadThread.IsBackground = true;
                oReadThread.Start( );
            }

            LogDebugMessage( "NamedPipeClient", "Connect", "Successfully connected" );
            return true;
        }

        public void Disconnect( )
        {
            m_bIsConnected = false;
            // Stops the read loop, though a thread blocked in Read only notices after its current
            // read returns.
            m_bRead = false;
            if( m_oPipeStream != null )
            {
                m_oPipeStream.Close( ); 
                m_oPipeStream = null;
            }
            LogDebugMessage( "NamedPipeClient", "Disconnect", "Disconnected" );
        }

        private void Read( )
        {
            byte[ ] oReadBuffer = new byte[ BUFFER_SIZE ];
            UnicodeEncoding oUnicodeEncoding = new UnicodeEncoding( );
            // Holds the text read so far that has not yet reached its null character.
            StringBuilder oReceived = new StringBuilder( );

            while (m_bRead)
            {
                // Read returns 0 when the server has closed, so the loop sleeps and tries again
                // instead of spinning.
                int iBytesRead;
                try
                {
                    iBytesRead = m_oPipeStream.Read( oReadBuffer, 0, BUFFER_SIZE );
                }
                catch (Exception)
                {
                    // Mono leaves the stream non-blocking after Connect(timeout), so an empty pipe
                    // throws instead of waiting; after Disconnect the stream is gone.
                    iBytesRead = 0;
                }

                if (iBytesRead == 0)
                {
                    Thread.Sleep( m_iSleepInterval );
                    continue;
                }
                else
                {
                    // Decodes only the bytes of this read and adds them to the text not yet
                    // delivered.
                    oReceived.Append( oUnicodeEncoding.GetString( oReadBuffer, 0, iBytesRead ) );
                    string sMessage = oReceived.ToString( );

                    // Get the index of the null character
                    int iNullCharIndex = sMessage.IndexOf( '\0' );

                    // If a null character was found, it means we reached the end of the string we were sent.
                    // Each message up to a null character is delivered; text with no null character
                    // yet waits for the next read, so senders must end each message with one.
                    while (iNullCharIndex > -1)
                    {
                        oReceived.Remove( 0, iNullCharIndex + 1 );
                        m_oMessageReceivedDelegate( sMessage.Substring( 0, iNullCharIndex ) );
                        sMessage = oReceived.ToString( );
                        iNullCharIndex = sMessage.IndexOf( '\0' );
                    }
                }
            }
            LogDebugMessage( "NamedPipeClient", "Read", "Exiting Read Thread" );
        }

        /// <summary>
        /// Swallows and logs every send failure, so callers get no sign a message was lost.
        /// </summary>
        public void TrySendMessage( string pMessage )
        {
            try
            {
                SendMessage( pMessage );
            }
            catch (Exception oException )
            {
                LogError( "NamedPipeClient", "TrySendMessage", oException );
            }
        }

        private void SendMessage( string pMessage )
        {
            LogDebugMessage( "NamedPipeClient", "SendMessage Begin", pMessage );
            if( m_oPipeStream == null )
            {
                LogDebugMessage( "NamedPipeClient", "SendMessage", "PipeStream is null" );
                return;
            }

            // Returns without sending if the pipe is not writable or has dropped; only a debug log
            // records it.
            if (!m_oPipeStream.CanWrite || !m_oPipeStream.IsConnected)
            {
                if( !m_oPipeStream.CanWrite )
                {
                    LogDebugMessage( "NamedPipeClient", "SendMessage", "Cannot Write" );
                }

                if( !m_oPipeStream.IsConnected )
                {
                    LogDebugMessage( "NamedPipeClient", "SendMessage", "PipeStream is disconnected" );
                }

                return;
            }

            UnicodeEncoding oUnicodeEncoding = new UnicodeEncoding();
            // UTF-16 little-endian to match the reader's decoding.
            Byte[] oMessageBytes = oUnicodeEncoding.GetBytes( pMessage );
            m_oPipeStream?.Write( oMessageBytes, 0, oMessageBytes.Length );

            /**  An exception related to not having used Process.Start to start the process can happen here..
			 *   It seems to relate in the frequent creating and destroying of named pipe streams.. */
            m_oPipeStream?.Flush( );
            LogDebugMessage( "NamedPipeClient", "SendMessage End", pMessage );
        }

        //=========================================================================
        //  CLASS ACCESSORS
        //=========================================================================

        public void SetMessageReceivedDelegate( MessageReceivedDelegate pMessageReceivedDelegate )
        {
            m_oMessageReceivedDelegate = pMessageReceivedDelegate;
        }

        /// <summary>
        /// Only reflects Connect and Disconnect calls; it stays true after the server side closes.
        /// </summary>
        public bool IsConnected( )
        {
            return m_bIsConnected;
        }
    }
}
