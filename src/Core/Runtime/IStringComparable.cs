/*
 * Exposes one read-only string value for an implementing object.
 */
namespace DordeNia.Core.Runtime
{
    public interface IStringComparable
    {
        string StringValue { get; }
    }
}
