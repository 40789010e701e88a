/*
 * Contract with a single parameterless void method that view models implement to validate their
 * fields.
 */
namespace CustomerMobile.Core.ViewModels.Interfaces
{
    public interface IValidatingViewModel
    {
        void ValidateFields();
    }
}
