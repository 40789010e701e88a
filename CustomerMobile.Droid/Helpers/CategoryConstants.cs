/*
 * Category names as string constants, each value spelled exactly like its constant name.
 */
namespace CustomerMobile.Droid.Helpers
{
    public static class CategoryConstants
    {
        public const string House = "House";
        public const string Pump = "Pump";
        public const string Shed = "Shed";
        public const string Commercial = "Commercial";
        public const string Generic = "Generic";
    }
}
