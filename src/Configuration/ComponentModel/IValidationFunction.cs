/*
 * Contract for a check that accepts or rejects one value.
 */
namespace DordeNia.Configuration.ComponentModel
{
    public interface IValidationFunction
    {
        bool Validate(object value);
    }
}
