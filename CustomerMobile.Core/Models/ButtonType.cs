/*
 * Button styles; isPrimary is an alias that shares Primary's value 0.
 */
namespace CustomerMobile.Core.Models
{
    public enum ButtonType
    {
        Primary,
        Secondary,
        Outline,
        isPrimary = Primary
    }
}
