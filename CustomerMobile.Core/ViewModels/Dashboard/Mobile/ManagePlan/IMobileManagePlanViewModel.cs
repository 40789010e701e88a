/*
 * Contract for selecting a plan pack by integer index and switching roaming on or off.
 */
namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public interface IMobileManagePlanViewModel
    {
        void SelectedPackAtIndex(int index);
        void SelectedRoaming(bool roaming);
    }
}
