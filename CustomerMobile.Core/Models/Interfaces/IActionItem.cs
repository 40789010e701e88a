/*
 * Lets an item carry one parameterless action, which callers trigger through PerformAction.
 */
namespace CustomerMobile.Core.Models.Interfaces {
    public interface IActionItem {
        void PerformAction();
    }
}
