using Android.Views;

namespace CustomerMobile.Droid.Helpers
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Removes a view from parent container.
        /// </summary>
        /// <param name="view">The view to be removed from parent</param>
        /// <returns>Returns false if unable to remove the view from parent.</returns>
        public static bool RemoveFromParent(this View view)
        {
            // A parentless view throws on RemoveView, and a non-ViewGroup parent throws on the
            // cast. Both return false.
            try
            {
                // remove from old parent
                var oldParent = (ViewGroup)view.Parent;
                oldParent.RemoveView(view);
                return true;
            }
            catch
            {
            }

            return false;
        }
    }
}
