/*
 * Gives the property address view-more and view-less states their expand and collapse icons.
 */
namespace CustomerMobile.Droid.Constants
{
    public static class DrawableConstants
    {
        public const int PropertyAddressViewMore = Resource.Drawable.expand_row_down_icon;
        public const int PropertyAddressViewLess = Resource.Drawable.collapse_row_icon;
    }
}
