/*
 * Pairs a piece of link text with the command to run for it.
 */
using MvvmCross.Commands;

namespace CustomerMobile.Core.Models.MaintenanceAndFaults
{
    public class LinkTextAction
    {
        public string Text { get; set; }

        public IMvxCommand Action { get; set; }
    }
}
