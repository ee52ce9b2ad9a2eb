namespace DordeNia.HostManager.Configuration
{
    public sealed class Host
    {
    }
}
