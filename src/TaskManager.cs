/*
 * Bridges a request/response channel to local devices. Once Initialize has wired the handlers,
 * each incoming Request is dispatched on a thread-pool task to a handler by its type. The handler
 * calls the device event manager or the device communicator and answers with a Response that
 * carries the request's Id, or an ErrorResponse if the call throws. Disk arrival and departure
 * events and transfer progress events are also turned into Responses on the same channel. Arrival
 * and departure responses use Id 0 because they answer no request.
 */
using System;
using DalleRex.Messages;
using slf4net;
using System.Threading.Tasks;

namespace DalleRex
{
    /// <summary>
    /// Owns no device state of its own. Every outgoing message goes through
    /// _communicationManager.SendResponse, from several tasks and event threads at once.
    /// </summary>
    public class TaskManager : ITaskManager
    {
        private static readonly ILogger LOG = LoggerFactory.GetLogger(typeof(TaskManager));

        /// <summary>
        /// The channel that raises RequestReceived and carries every Response. It is used both by
        /// request handlers and by the two device event handlers.
        /// </summary>
        private readonly IChannelCommunicationManager _communicationManager;
        /// <summary>
        /// Source of DeviceArrived/DeviceDeparted events and of the disk and serial-port queries.
        /// </summary>
        private readonly IDeviceEventManager _deviceEventManager;
        /// <summary>
        /// Performs the actual reads, writes, file transfers and serial commands, and raises
        /// AppendProgress during transfers.
        /// </summary>
        private readonly IDeviceCommunicator _deviceCommunicator;

        /// <summary>
        /// Stores the collaborators only. Nothing is subscribed or started until Initialize is
        /// called.
        /// </summary>
        public TaskManager(IChannelCommunicationManager communicationManager, IDeviceEventManager deviceEventManager, IDeviceCommunicator deviceCommunicator)
        {
            _communicationManager = communicationManager;
            _deviceEventManager = deviceEventManager;
            _deviceCommunicator = deviceCommunicator;
        }

        /// <summary>
        /// The channel is wired first, so requests can arrive while device events are still being
        /// wired. Handlers that touch _deviceEventManager may then run before its Initialize has
        /// finished.
        /// </summary>
        public void Initialize()
        {
            InitializeCommunicationManager();
            InitializeDeviceEventManager();
            InitializeDeviceCommunicator();
        }

        /// <summary>
        /// Unsubscribes nothing. Handlers stay attached to all three collaborators after Stop.
        /// </summary>
        public void Stop()
        {
            _communicationManager.Stop();
            _deviceEventManager.Stop();
        }

        /// <summary>
        /// The handler is attached before Initialize so that a request received during start-up is
        /// not raised with no subscriber.
        /// </summary>
        private void InitializeCommunicationManager()
        {
            _communicationManager.RequestReceived += _communicationManager_RequestReceived;
            _communicationManager.Initialize();
        }

        /// <summary>
        /// Both handlers are attached before Initialize starts watching, for the same reason as the
        /// channel above.
        /// </summary>
        private void InitializeDeviceEventManager()
        {
            _deviceEventManager.DeviceArrived += _deviceEventManager_DeviceArrived;
            _deviceEventManager.DeviceDeparted += _deviceEventManager_DeviceDeparted;
            _deviceEventManager.Initialize();
        }

        /// <summary>
        /// The communicator needs no Initialize here. Only its progress event is hooked.
        /// </summary>
        private void InitializeDeviceCommunicator()
        {
            _deviceCommunicator.AppendProgress += _deviceCommunicator_AppendProgress;
        }

        /// <summary>
        /// Forwards a departure as an unsolicited DeviceDeparted response with Id 0. The client
        /// tells it apart from request replies by its Type.
        /// </summary>
        private void _deviceEventManager_DeviceDeparted(object sender, DeviceInfo device)
        {
            LOG.Info("device departed event received: {0}", device);

            var response = new Response
            {
                Id = 0,
                Type = Response.Types.ResponseType.DeviceDeparted,
                DeviceDeparted = new Messages.DeviceDeparted
                {
                    Id = device.Id,
                    PhysicalPath = device.PhysicalPath
                }
            };

            _communicationManager.SendResponse(response);
        }

        /// <summary>
        /// Also reached indirectly through HandleQueryForExistingDevices, because enumerating
        /// existing disks raises DeviceArrived for each one.
        /// </summary>
        private void _deviceEventManager_DeviceArrived(object sender, DeviceInfo device)
        {
            LOG.Info("device arrived event received: {0}", device);

            var response = new Response
            {
                Id = 0,
                Type = Response.Types.ResponseType.DeviceArrived,
                DeviceArrived = new Messages.DeviceArrived
                {
                    Id = device.Id,
                    PhysicalPath = device.PhysicalPath
                }
            };

            _communicationManager.SendResponse(response);
        }

        /// <summary>
        /// The work runs inside Task.Run, so the channel's event thread returns at once. Several
        /// requests can therefore be in progress together, and their replies may go out in a
        /// different order from the requests; the client matches them by Id. An exception that
        /// escapes a handler inside the task is not observed here.
        /// </summary>
        private void _communicationManager_RequestReceived(object sender, Request request)
        {
            LOG.Info("received request: {0}", request);
            // fire and forget, respond when finished
            Task.Run(async () =>
            {
                // Each case awaits its handler, so a request's reply is sent before its task ends.
                // The awaited handlers catch their own exceptions and send an ErrorResponse.
                switch (request.Type)
                {
                    case Request.Types.RequestType.Hello:
                        HandleHello(request);
                        break;
                    case Request.Types.RequestType.ReadRequest:
                        await HandleReadRequest(request);
                        break;
                    case Request.Types.RequestType.QueryForExistingDevices:
                        HandleQueryForExistingDevices(request);
                        break;
                    case Request.Types.RequestType.TransferRequest:
                        await HandleTransferRequest(request);
                        break;
                    case Request.Types.RequestType.WriteRequest:
                        await HandleWriteRequest(request);
                        break;
                    case Request.Types.RequestType.QueryForSerialPorts:
                        HandleQueryForSerialPorts(request);
                        break;
                    case Request.Types.RequestType.SerialCommandRequest:
                        await HandleSerialCommandRequest(request);
                        break;
                    case Request.Types.RequestType.WriteFromFileRequest:
                        await HandleWriteFromFileRequest(request);
                        break;
                    // A type with no case still gets a reply carrying its Id, so the client is not
                    // left waiting.
                    default:
                        LOG.Warn("received unknown message type: responding with error");
                        _communicationManager.SendResponse(new Response
                        {
                            Id = request.Id,
                            Type = Response.Types.ResponseType.ErrorResponse,
                            ErrorResponse = new ErrorResponse
                            {
                                Message = "Unknown request type received"
                            }
                        });
                        break;
                }
            });
        }

        /// <summary>
        /// Sends raw command bytes to the device at PhysicalPath and returns whatever the
        /// communicator collected. ExpectedPrefix, ResponseDelimiter and MaxResponseSize are passed
        /// through unchanged to decide where the reply ends.
        /// </summary>
        private async Task HandleSerialCommandRequest(Request request)
        {
            LOG.Debug("HandleSerialCommandRequest entered");
            try
            {
                var commandInfo = request.SerialCommandRequest;
                // Converts the protobuf ByteString into a byte array because the communicator
                // takes byte[].
                var data = commandInfo.Command.ToByteArray();
                var responseData = await _deviceCommunicator.SendSerialCommand(
                    commandInfo.PhysicalPath, data, commandInfo.ExpectedPrefix, commandInfo.ResponseDelimiter, commandInfo.MaxResponseSize);

                _communicationManager.SendResponse(new Response
                {
                    Id = request.Id,
                    Type = Response.Types.ResponseType.SerialCommandResponse,
                    SerialCommandResponse = new SerialCommandResponse
                    {
                        PhysicalPath = commandInfo.PhysicalPath,
                        Data = Google.Protobuf.ByteString.CopyFrom(responseData)
                    }
                });
            }
            catch (Exception e)
            {
                LOG.Error("Failed to send serial command: {0}", e.Message);
                SendErrorResponse(request, e);
            }
        }

        /// <summary>
        /// The port list comes straight from the WMI query, with no filtering or sorting.
        /// </summary>
        private void HandleQueryForSerialPorts(Request request)
        {
            LOG.Debug("HandleQueryForSerialPorts received");
            try
            {
                var ports = _deviceEventManager.QueryForSerialPorts();

                // The collection initializer adds every element of ports to the repeated Ports
                // field. An empty list gives a response with no ports, not an error.
                _communicationManager.SendResponse(new Response
                {
                    Id = request.Id,
                    Type = Response.Types.ResponseType.QueryForSerialPorts,
                    SerialPortsResponse = new ListSerialPortsResponse
                    {
                        Ports = {ports}
                    }
                });
            }
            catch (Exception e)
            {
                LOG.Error("Failed to query for serial ports: {0}", e.Message);
                SendErrorResponse(request, e);
            }
        }

        /// <summary>
        /// The response echoes the requested Offset and Count rather than a count reported by the
        /// communicator. A successful reply therefore only means WriteData completed without
        /// throwing.
        /// </summary>
        private async Task HandleWriteRequest(Request request)
        {
            LOG.Debug("HandleWriteRequest received");
            try
            {
                var writeRequest = request.WriteRequest;
                await _deviceCommunicator.WriteData(writeRequest.PhysicalPath, writeRequest.Offset, writeRequest.Count, writeRequest.Data.ToByteArray());

                _communicationManager.SendResponse(new Response
                {
                    Id = request.Id,
                    Type = Response.Types.ResponseType.WriteResponse,
                    WriteResponse = new WriteResponse
                    {
                        PhysicalPath = writeRequest.PhysicalPath,
                        Offset = writeRequest.Offset,
                        Count = writeRequest.Count
                    }
                });
            }
            catch (Exception e)
            {
                LOG.Error("Failed to write to recorder for request {0}, {1}", request.Id, e.Message);
                SendErrorResponse(request, e);
            }
        }

        /// <summary>
        /// Unlike HandleWriteRequest, the Count in the reply is the value returned by
        /// WriteFileToDevice, since the request gives only a file path. It reuses the WriteResponse
        /// type, so the client cannot tell the two apart by Type.
        /// </summary>
        private async Task HandleWriteFromFileRequest(Request request)
        {
            LOG.Debug("WriteFromFileRequest received");

            try
            {
                var writeRequest = request.WriteFileRequest;

                var count = await _deviceCommunicator.WriteFileToDevice(writeRequest.PhysicalPath, writeRequest.Offset, writeRequest.FilePath);

                _communicationManager.SendResponse(new Response
                {
                    Id = request.Id,
                    Type = Response.Types.ResponseType.WriteResponse,
                    WriteResponse = new WriteResponse
                    {
                        PhysicalPath = writeRequest.PhysicalPath,
                        Offset = writeRequest.Offset,
                        Count = count
                    }
                });
            }
            catch (Exception e)
            {
                LOG.Error("Failed to write file to recorder for the request {0}: {1}", request.Id, e.Message);
                SendErrorResponse(request, e);
            }
        }

        /// <summary>
        /// This logging line reads TransferRequest outside the try block, so a failure there sends
        /// no ErrorResponse.
        /// </summary>
        private async Task HandleTransferRequest(Request request)
        {
            LOG.Debug("Transfer request received, file to write: {0}", request.TransferRequest.WriteFilePath);
            try
            {
                var readRequest = request.TransferRequest;
                // request.Id is passed so that AppendProgress events raised during this transfer
                // come back with the same Id. The client therefore receives TransferProgress
                // messages and then one TransferResponse under one Id.
                await _deviceCommunicator.AppendDataToFile(request.Id, readRequest.PhysicalPath, readRequest.Offset, readRequest.Count, readRequest.WriteFilePath);
                LOG.Debug("Audio transfer to {0} completed", readRequest.WriteFilePath);

                _communicationManager.SendResponse(new Response
                {
                    Id = request.Id,
                    Type = Response.Types.ResponseType.TransferResponse,
                    TransferCompleteResponse = new TransferCompleteResponse
                    {
                        PhysicalPath = readRequest.PhysicalPath,
                        Offset = readRequest.Offset,
                        Count = readRequest.Count,
                        WriteFilePath = readRequest.WriteFilePath
                    }
                });
            }
            catch (Exception e)
            {
                LOG.Error("Failed to transfer audio: {0}", e.Message);
                SendErrorResponse(request, e);
            }
        }

        /// <summary>
        /// Replies at once with an empty QueryForExistingDevices response, while the enumeration
        /// runs on its own task. Each disk found then arrives as a separate DeviceArrived response
        /// with Id 0, so those may come before or after this reply. Enumeration failures are only
        /// logged; the client gets no ErrorResponse for them.
        /// </summary>
        private void HandleQueryForExistingDevices(Request request)
        {
            // fire and forget, response is sent async
            Task.Run(() =>
            {
                try
                {
                    _deviceEventManager.QueryForExistingDevices();
                }
                catch (Exception e)
                {
                    LOG.Warn("Failed to finish querying for devices: {0}", e.Message);
                }
            });
            var response = new Response
            {
                Id = request.Id,
                Type = Response.Types.ResponseType.QueryForExistingDevices
            };

            _communicationManager.SendResponse(response);
        }

        /// <summary>
        /// Sends back the requested Offset and Count next to the bytes actually returned. The
        /// length of Data may differ from Count if ReadData returns fewer bytes.
        /// </summary>
        private async Task HandleReadRequest(Request request)
        {
            var readRequest = request.ReadRequest;
            try
            {
                var data = await _deviceCommunicator.ReadData(readRequest.PhysicalPath, readRequest.Offset, readRequest.Count);

                var response = new Response
                {
                    Id = request.Id,
                    Type = Response.Types.ResponseType.ReadResponse,
                    ReadResponse = new ReadResponse
                    {
                        PhysicalPath = readRequest.PhysicalPath,
                        Offset = readRequest.Offset,
                        Count = readRequest.Count,
                        Data = Google.Protobuf.ByteString.CopyFrom(data)
                    }
                };
                _communicationManager.SendResponse(response);
            }
            catch (Exception e)
            {
                LOG.Warn("Failed to read data: {0}", e.Message);
                SendErrorResponse(request, e);
            }
        }

        /// <summary>
        /// Swaps the two names: a Hello with Name "a" and SenderName "b" is answered with Name "b"
        /// and SenderName "a". It has no try block, unlike the other handlers.
        /// </summary>
        private void HandleHello(Request request)
        {
            var id = request.Id;
            var name = request.Hello.Name;
            var senderName = request.Hello.SenderName;
            var response = new Response
            {
                Id = id,
                Type = Response.Types.ResponseType.Hello,
                Hello = new Hello
                {
                    Name = senderName,
                    SenderName = name
                }
            };

            _communicationManager.SendResponse(response);
        }

        /// <summary>
        /// Only the exception's Message is sent. The type and stack trace go no further than the
        /// log lines written by the callers.
        /// </summary>
        private void SendErrorResponse(Request request, Exception e)
        {
            var response = new Response
            {
                Id = request.Id,
                Type = Response.Types.ResponseType.ErrorResponse,
                ErrorResponse = new ErrorResponse
                {
                    Message = e.Message
                }
            };
            _communicationManager.SendResponse(response);
        }

        /// <summary>
        /// The requestId comes from HandleTransferRequest via AppendDataToFile, which ties each
        /// progress message to its transfer. percent is passed through without range checks.
        /// </summary>
        private void _deviceCommunicator_AppendProgress(object sender, int requestId, int percent)
        {
            LOG.Debug("Entered AppendProgress, requestId: {0}, progress: {1}", requestId, percent);
            var response = new Response
            {
                Id = requestId,
                Type = Response.Types.ResponseType.TransferProgress,
                TransferProgressResponse = new TransferProgressResponse
                {
                    Progress = percent
                }
            };
            _communicationManager.SendResponse(response);
        }
    }
}
