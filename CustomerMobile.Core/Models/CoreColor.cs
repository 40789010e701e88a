/*
 * Holds a colour as four float channels: red, green, blue and alpha.
 */
namespace CustomerMobile.Core.Models
{
    public class CoreColor
    {
        public float Red { get; set; }
        public float Green { get; set; }
        public float Blue { get; set; }
        public float Alpha { get; set; }
    }
}
