using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.Navigation
{
    public static class MvxBundleCreator
    {
        public static MvxBundle GetNavigationBundle(NavigationType navType, bool isAnimated)
        {
            return new MvxBundle(new Dictionary<string, string>
            {
                {
                  "NavigationType", GetStringForNavigationType(navType)
                },
                {
                  "NavigationAnimated", isAnimated.ToString()
                }
            });
        }

        private static string GetStringForNavigationType(NavigationType navType)
        {
            var type = string.Empty;
            switch (navType)
            {
                case NavigationType.Modal:
                    type = "NavigationModal";
                    break;
                case NavigationType.Root:
                    type = "NavigationRoot";
                    break;
                default:
                    type = "NavigationPush";
                    break;
            }
            return type;
        }
    }
}
