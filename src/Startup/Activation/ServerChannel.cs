using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;

namespace DordeNia.Startup.Activation
{
    /// <summary>Publishes one ActivationService, which another copy reaches at SERVICE_URL.</summary>
    public sealed class ServerChannel : ExecutionChannel
    {
        internal const string CHANNEL_NAME = "DordeNia_Server";
        internal const string SERVICE_NAME = "ActivationService";
        internal const string SERVICE_URL = "ipc://" + CHANNEL_NAME + "/" + SERVICE_NAME;

        private readonly ClientSponsor sponsor = new ClientSponsor();
        private IpcChannel channel;
        private ActivationService service;

        internal ServerChannel()
        {
            this.RegisterChannel();
        }

        protected override void ReleaseChannel()
        {
            this.sponsor.Close();
            RemotingServices.Disconnect(this.service);
            ChannelServices.UnregisterChannel(this.channel);
        }

        private void RegisterChannel()
        {
            this.channel = new IpcChannel(CHANNEL_NAME);
            ChannelServices.RegisterChannel(this.channel, false);
            this.service = new ActivationService();
            RemotingServices.Marshal(this.service, SERVICE_NAME, typeof(IActivationService));
            // The sponsor renews the lease, so the service outlives remoting's five-minute default.
            this.sponsor.Register(this.service);
        }
    }
}
