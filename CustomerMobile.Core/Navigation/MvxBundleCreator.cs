/*
 * Builds MvvmCross navigation bundles. Each bundle carries three strings: the navigation style,
 * the animation flag and the back-stack flag. A bundle can be built for a given navigation type,
 * or as a default push.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.Navigation
{
    public static class MvxBundleCreator
    {
        /// <summary>
        /// The booleans are stored with bool.ToString(), so readers see "True" or "False". For
        /// example, Modal with the defaults gives NavigationModal, True and False.
        /// </summary>
        public static MvxBundle GetNavigationBundle(this NavigationType navType, bool isAnimated = true, bool addToBackStack = false)
        {
            return new MvxBundle(new Dictionary<string, string>
            {
                {
                  "NavigationType", GetStringForNavigationType(navType)
                },
                {
                  "NavigationAnimated", isAnimated.ToString()
                },
                {
                  "NavigationAddToBackStack", addToBackStack.ToString()
                }
            });
        }

        public static MvxBundle GetNavigationBundle()
        {
            return GetNavigationBundle(NavigationType.Push);
        }

        /// <summary>
        /// Both modal types map to the same NavigationModal value, so the bundle cannot tell the
        /// full-screen variant apart. Root gives NavigationRoot, and Push and every other type give
        /// NavigationPush.
        /// </summary>
        private static string GetStringForNavigationType(NavigationType navType)
        {
            var type = string.Empty;
            switch (navType)
            {
                case NavigationType.Modal:
                case NavigationType.ModalPresentationStyleFullScreen:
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
