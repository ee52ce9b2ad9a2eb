namespace DordeNia.Startup.Activation
{
    public interface IActivationService
    {
        void AddUrl(string url);

        void Ping();

        void Activate();
    }
}
