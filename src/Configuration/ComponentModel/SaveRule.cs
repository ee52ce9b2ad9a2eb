/*
 * Selects how OptionsSerializer stores a property: plain value, collection, or nested options.
 */
namespace DordeNia.Configuration.ComponentModel
{
    public enum SaveRule
    {
        Standard,

        Collection,

        NestedOptions,
    }
}
