/*
 * Three fill styles that a drawn bar can take.
 */
namespace CustomerMobile.Droid.Animations
{
    public enum BarType
    {
        Solid,
        Striped,
        Empty,
    }
}
