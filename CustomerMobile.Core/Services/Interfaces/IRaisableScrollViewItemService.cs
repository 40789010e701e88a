/*
 * Supplies the array of IRaisableScrollViewItem entries for a scroll view.
 */
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IRaisableScrollViewItemService {
        IRaisableScrollViewItem[] GetItems();
    }
}
