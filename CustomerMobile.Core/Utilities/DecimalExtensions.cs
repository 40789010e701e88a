/*
 * Negates a decimal by multiplying it by minus one, so 5.25 becomes -5.25 and -3 becomes 3.
 */
namespace CustomerMobile.Core.Utilities
{
    public static class DecimalExtensions
    {
        public static decimal ToNegativeDecimal(this decimal number)
        {
            return decimal.MinusOne * number;
        }
    }
}
