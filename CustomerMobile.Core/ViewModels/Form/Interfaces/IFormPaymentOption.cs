/*
 * Describes a selectable payment option with title, subtext, selection state and an optional,
 * showable entry whose string Value is also exposed read-only as a decimal.
 */
namespace CustomerMobile.Core.ViewModels.Form.Interfaces
{
    public interface IFormPaymentOption
    {
        string SubText { get; set; }
        string Title { get; set; }
        bool IsSelected { get; set; }
        bool HasEntry {get;}
        bool EntryIsVisible { get; set; }
        string Value { get; set; }
        decimal ValueDecimal { get; }
    }
}
