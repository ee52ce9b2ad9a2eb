/*
 * Registers a named IPC remoting channel on construction and unregisters that same channel in
 * ReleaseChannel.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace DordeNia.Startup.Activation
{
    public sealed class ClientChannel : ExecutionChannel
    {
        private const string CHANNEL_NAME = "DordeNia_Client";

        private IpcChannel channel;

        internal ClientChannel()
        {
            this.RegisterChannel();
        }

        protected override void ReleaseChannel()
        {
            ChannelServices.UnregisterChannel(channel);
        }

        private void RegisterChannel()
        {
            this.channel = new IpcChannel(CHANNEL_NAME);
            // Passing false turns off ensureSecurity; a channel name can be registered only once
            // per process.
            ChannelServices.RegisterChannel(this.channel, false);
        }
    }
}
