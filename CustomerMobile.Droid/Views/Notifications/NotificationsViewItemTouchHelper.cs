/*
 * Handles swipes on the notifications list and allows no drag moves. A left swipe shows the item's
 * delete button, a right swipe hides it, and a notification that is already being deleted is left
 * as it is.
 */
using AndroidX.RecyclerView.Widget;
using CustomerMobile.Core.ViewModels.Notifications;
using CustomerMobile.Droid.Adapters;
using MvvmCross.DroidX.RecyclerView;

namespace CustomerMobile.Droid.Views.Notifications
{
    /// <summary>
    /// Swiping a notification left shows its delete button, swiping it right hides it again.
    /// </summary>
    public class NotificationsViewItemTouchHelper : ItemTouchHelper.SimpleCallback
    {
        private NotificationsRecyclerViewAdapter _adapter;

        /// <summary>
        /// Drag directions 0 turns dragging off, leaving only left and right swipes.
        /// </summary>
        public NotificationsViewItemTouchHelper(NotificationsRecyclerViewAdapter adapter) : base(0, ItemTouchHelper.Left | ItemTouchHelper.Right)
        {
            _adapter = adapter;
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            if (((MvxRecyclerViewHolder)viewHolder).DataContext is NotificationLineItemViewModel notification && !notification.IsDeleting)
            {
                notification.IsDeleteButtonVisible = direction == ItemTouchHelper.Left;
            }

            // Runs in every case, so the adapter rebinds the swiped row with its current state.
            _adapter.NotifyItemChanged(viewHolder.AdapterPosition);
        }
    }
}
