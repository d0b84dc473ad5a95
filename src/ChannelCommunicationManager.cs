/*
 * Bridges clients and the service over two local named pipes, with requests arriving on one and
 * responses leaving on the other. Initialize starts a pool task that drains a response queue and a
 * dedicated thread that loops until Stop clears _running. On each pass that thread recreates both
 * pipes, blocks for a client on the request pipe and reads length-prefixed protobuf messages. Each
 * received message is parsed on a pool task and raised through RequestReceived. Replies passed to
 * SendResponse are queued and written by the polling task only if the response pipe has a client
 * at that moment.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using DalleRex.Messages;
using slf4net;

namespace DalleRex
{
    public class ChannelCommunicationManager : IChannelCommunicationManager
    {
        private static readonly ILogger LOG = LoggerFactory.GetLogger(typeof(ChannelCommunicationManager));
        /// <summary>
        /// Cleared only by Stop; both background loops test it at the top of each pass, so they end
        /// after their current iteration rather than at once.
        /// </summary>
        private bool _running = true;
        /// <summary>
        /// A concurrent queue because SendResponse can be called from any handler task while
        /// SendResponseAsync dequeues on its own task.
        /// </summary>
        private ConcurrentQueue<Response> _responseQueue = new ConcurrentQueue<Response>();
        private NamedPipeServerStream _requestChannel;
        /// <summary>
        /// Replaced every time the request loop starts a new session; the response writer always
        /// uses whichever instance is current.
        /// </summary>
        private NamedPipeServerStream _responseChannel;

        public void Initialize()
        {
            LOG.Debug("entered Initialize");
            // The writer runs as a pool task, while the reader gets its own thread because
            // WaitForConnection and the reads block for long periods.
            Task.Factory.StartNew(SendResponseAsync);
            Thread thread = new Thread(StartRequestChannel);
            thread.Start();
        }

        public event RequestReceived RequestReceived;

        public void Stop()
        {
            LOG.Info("stopping channels");
            // The flag is cleared before the pipes are closed, so if closing makes the request
            // loop throw, its catch and finally lead back to a while check that now exits.
            this._running = false;
            _responseChannel?.Close();
            _requestChannel?.Close();
        }

        private NamedPipeServerStream CreatePipe(string pipeName)
        {
            PipeSecurity pipeSecurity = new PipeSecurity();
            // Allow authenticated users to read/write the pipe.
            pipeSecurity.AddAccessRule(new PipeAccessRule(
                new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                PipeAccessRights.ReadWrite | PipeAccessRights.CreateNewInstance | PipeAccessRights.ReadPermissions, AccessControlType.Allow));
            // The owner of the pipe should be granted full control.
            pipeSecurity.AddAccessRule(new PipeAccessRule
            (
                new SecurityIdentifier(WellKnownSidType.CreatorOwnerSid, null),
                PipeAccessRights.FullControl, AccessControlType.Allow
            ));
            // Allow the local system account to access this pipe.
            pipeSecurity.AddAccessRule(new PipeAccessRule
            (
                new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null),
                PipeAccessRights.FullControl, AccessControlType.Allow
            ));

            LOG.Info("Creating pipe {0}", pipeName);
            // One server instance per name (the 1), byte mode, write-through and 8192-byte in and
            // out buffers; the access rules are used only on Win32NT, and elsewhere null is
            // passed.
            return new NamedPipeServerStream(pipeName,
                PipeDirection.InOut,
                1,
                PipeTransmissionMode.Byte,
                PipeOptions.WriteThrough,
                8192,
                8192,
                Environment.OSVersion.Platform == PlatformID.Win32NT ? pipeSecurity : null
            );
        }

        /// <summary>
        /// Recreates the response pipe and starts a non-blocking wait for a client, so the request
        /// pipe can be created and awaited straight after; the continuation only logs, and errors
        /// are logged, not rethrown.
        /// </summary>
        private void StartResponseChannel()
        {
            try
            {
                // The previous instance is closed first so the single-instance name is free when
                // the new pipe is created.
                _responseChannel?.Close();
                _responseChannel = CreatePipe("LANRANIXDeviceResponseChannel");
                _responseChannel.WaitForConnectionAsync().ContinueWith((x) => { LOG.Info("Response channel connected"); });
            }
            catch (Exception e)
            {
                LOG.Error("Exception with response channel: {0}", e);
            }
        }

        /// <summary>
        /// Each pass of the outer loop is one client session: fresh response and request pipes, a
        /// blocking wait for a client, then reads until disconnect or end of stream; the finally
        /// closes the request pipe so the next pass can reuse its name.
        /// </summary>
        private void StartRequestChannel()
        {
            while (_running)
            {
                try
                {
                    StartResponseChannel();

                    _requestChannel = CreatePipe("LANRANIXDeviceRequestChannel");

                    _requestChannel.WaitForConnection();

                    LogConnected();
                    LOG.Info("request channel connected");

                    // Each request comes preceded by its length as a varint (protobuf's delimited form).
                    CodedInputStream input = new CodedInputStream(_requestChannel, true);

                    bool active = true;
                    while (active)
                    {
                        // IsAtEnd turns true once the client closes its end, which ends the inner
                        // loop so the outer loop builds new pipes for the next client.
                        if (!_requestChannel.IsConnected || input.IsAtEnd)
                        {
                            LogDisconnected();
                            LOG.Info("request channel disconnected, recreating");
                            active = false;
                            continue;
                        }

                        // ReadBytes reads a varint length and then that many bytes, so a prefix of
                        // 5 followed by five bytes yields a 5-byte array.
                        byte[] actual = input.ReadBytes().ToByteArray();
                        int size = actual.Length;
                        LOG.Debug("Read {0} bytes", size);
                        // A zero-length message is not dispatched; the loop sleeps half a second
                        // before checking the connection again.
                        if (size > 0)
                        {
                            LOG.Debug("received a real message");

                            // Dispatch goes to a task so the next message can be read without
                            // waiting for handlers.
                            NotifyRequestReceived(actual, size);
                            
                            continue;
                        }

                        Thread.Sleep(500);
                    }
                }
                catch (Exception e)
                {
                    LOG.Error("Exception with request channel: {0}", e);
                }
                finally
                {
                    _requestChannel?.Close();
                }
            }
        }

        private void LogConnected()
        {
            LOG.Info("\n" + PrintFormatter.GetLineSeparator() + " _____ _               _____                            _           _ \n|  __ (_)             / ____|                          | |         | |\n| |__) | _ __   ___  | |     ___  _ __  _ __   ___  ___| |_ ___  __| |\n|  ___/ | '_ \\ / _ \\ | |    / _ \\| '_ \\| '_ \\ / _ \\/ __| __/ _ \\/ _` |\n| |   | | |_) |  __/ | |___| (_) | | | | | | |  __/ (__| ||  __/ (_| |\n|_|   |_| .__/ \\___|  \\_____\\___/|_| |_|_| |_|\\___|\\___|\\__\\___|\\__,_|\n        | |                                                           \n        |_|                                                           \n" + PrintFormatter.GetLineSeparator());
        }

        private void LogDisconnected()
        {
            LOG.Info("\n" + PrintFormatter.GetLineSeparator() + " _____ _               _____ _                    _  \n|  __ (_)             / ____| |                  | | \n| |__) | _ __   ___  | |    | | ___  ___  ___  __| | \n|  ___/ | '_ \\ / _ \\ | |    | |/ _ \\/ __|/ _ \\/ _` | \n| |   | | |_) |  __/ | |____| | (_) \\__ \\  __/ (_| | \n|_|   |_| .__/ \\___|  \\_____|_|\\___/|___/\\___|\\__,_| \n        | |                                          \n        |_|                                          \n" + PrintFormatter.GetLineSeparator());
        }

        /// <summary>
        /// Because each message runs on its own Task.Run, handlers for consecutive requests may run
        /// concurrently and finish out of order; parse errors and exceptions from handlers are
        /// logged here and never reach the reader thread.
        /// </summary>
        private void NotifyRequestReceived(byte[] buf, int count)
        {
            Task.Run(() =>
            {
                try
                {
                    LOG.Debug("Parsing request from Task thread");
                    Request request = Request.Parser.ParseFrom(buf, 0, count);
                    RequestReceived?.Invoke(this, request);
                }
                catch (Exception e)
                {
                    LOG.Error("Failed to parse request: {0}", e);
                }
            });
        }

        /// <summary>
        /// Only enqueues, so the caller returns before the bytes reach the pipe; the write happens
        /// later on the SendResponseAsync task.
        /// </summary>
        public void SendResponse(Response response)
        {
            LOG.Info("entered SendResponse");
            _responseQueue.Enqueue(response);
        }

        /// <summary>
        /// Polls every 100 ms and sends at most one response per pass; a response taken while no
        /// client is on the response pipe is discarded, not requeued.
        /// </summary>
        private void SendResponseAsync()
        {
            while (_running)
            {
                // Required to use a null value for the out param
                Response response = null;
                _responseQueue.TryDequeue(out response);
                if (response != null)
                {
                    LOG.Info("found response to send");
                    if (!_responseChannel.IsConnected)
                    {
                        // if not connected, just ignore
                        LOG.Debug("Response channel not connected, dropping response");
                    }
                    else
                    {
                        LOG.Info("Writing response");
                        try
                        {
                            // WriteTo emits the bare message with no length prefix, unlike the
                            // delimited form read from the request pipe.
                            response.WriteTo(_responseChannel);
                            LOG.Debug("waiting for pipe drain");
                            // WaitForPipeDrain, which blocks until the client has read what was
                            // written, is called only on Win32NT.
                            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                            {
                                _responseChannel.WaitForPipeDrain();
                            }
                            LOG.Debug("finished waiting for pipe drain");
                        }
                        catch (Exception e)
                        {
                            // Only the exception message is logged; that response is lost and the
                            // loop carries on.
                            LOG.Error("Failed to write response to channel: {0}", e.Message);
                        }
                    } 
                }

                Thread.Sleep(100);
            }
        }
    }
}
