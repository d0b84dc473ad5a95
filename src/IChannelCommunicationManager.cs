/*
 * Declares a request channel: incoming requests arrive through the RequestReceived event, and
 * replies go back through SendResponse.
 */
using Pipes = System.IO.Pipes;

using DalleRex.Messages;
using System.IO.Pipes;

namespace DalleRex
{
    public delegate void RequestReceived(object sender, Request request);

    public interface IChannelCommunicationManager
    {
        void Initialize();

        void Stop();

        void SendResponse(Response response);

        event RequestReceived RequestReceived;

    }
}
