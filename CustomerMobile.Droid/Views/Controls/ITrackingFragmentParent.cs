/*
 * Exposes a settable layout resource id for tracking fragments.
 */
namespace CustomerMobile.Droid.Views.Controls
{
    public interface ITrackingFragmentParent
    {
        int LayoutId { get; set; }
    }
}
