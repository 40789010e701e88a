/*
 * Describes a success message: its text, its type, whether it is shown modally and its flow entry
 * point.
 */
namespace CustomerMobile.Core.Models
{
    public class SuccessMessage
    {
        public string Message { get; set; }
        public SuccessMessageType Type { get; set; }
        public bool IsPresentedModally { get; set; }
        public FlowEntryPoint EntryPoint { get; set; }
    }
}
