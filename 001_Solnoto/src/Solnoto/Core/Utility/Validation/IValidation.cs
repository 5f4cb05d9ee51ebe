
/*
 * Generic validation contract, limited to reference types, that returns a ValidationResultInfo for
 * a single item.
 */
namespace Solnoto.Core.Utility.Validation
{
    public interface IValidation<T> where T : class
    {
        ValidationResultInfo Validate(T itemToValidate);
    }
}
