/*
 * Data for one pager page: title and body text, a tap command, and three CoreColor values for
 * colour, background and text.
 */
using MvvmCross.Commands;

namespace CustomerMobile.Core.Models
{
    public class PagerItem
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public CoreColor Color { get; set; }
        public IMvxCommand OnTap { get; set; }
        public CoreColor BackGroundColor { get; set; }
        public CoreColor TextColor { get; set; }
    }
}
