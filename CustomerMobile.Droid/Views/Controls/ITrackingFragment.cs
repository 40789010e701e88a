/*
 * An empty marker interface: it adds no members, only a type to test for.
 */
namespace CustomerMobile.Droid.Views.Controls
{
    public interface ITrackingFragment
    {
    }
}
