/*
 * Maps string keys for products, categories, bill pages, map markers, survey icons and accordions
 * to Android drawable resource ids. Matching is exact and case-sensitive, and a null key takes the
 * default branch. Depending on the method, an unknown key yields either -1 or a fixed fallback
 * drawable, so callers must check for -1 where it can be returned.
 */
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Utilities;

namespace CustomerMobile.Droid.Helpers
{
    public static class IconImageNameHelper
    {
        public static int GetResourceIdForMenuChatIcon(string product)
        {
            // Only the exact key "menu_chat_icon" resolves. Any other value returns -1, which is
            // not a valid resource id.
            if (product == "menu_chat_icon")
            {
                return Resource.Drawable.menu_chat_icon;
            }
            return -1;
        }
        public static int GetResourceIdForSurveyFeedbackIcon(string icon)
        {
            // "green.jpg" gives the smiling emoji; every other value, including null, gives the
            // sad one.
            if (icon == "green.jpg")
                return Resource.Drawable.emoji_smile;
            return Resource.Drawable.emoji_sad;
        }

        public static int GetResourceIdForProductIcon(string product)
        {
            // For example, "Power" gives service_electric and "Gas" gives service_natural_gas,
            // while a lower-case "power" is unknown.
            switch (product)
            {
                // The combined key gets its own bundle drawable, separate from the drawables for
                // the "Broadband" and "Phone" keys.
                case "BroadbandAndPhone":
                    return Resource.Drawable.bundle_nbn_and_phone;
                case "BottledGas":
                    return Resource.Drawable.service_bottled_gas;
                case "Broadband":
                    return Resource.Drawable.service_broadband;
                case "Gas":
                    return Resource.Drawable.service_natural_gas;
                case "Other":
                    return Resource.Drawable.service_other;
                case "Phone":
                    return Resource.Drawable.service_phone;
                case "Power":
                    return Resource.Drawable.service_electric;
                case "Mobile":
                    return Resource.Drawable.service_mobile;
                // Unknown product names fall back to the sad emoji rather than -1, so a bad key
                // still shows an image.
                default:
                    return Resource.Drawable.emoji_sad;
            }
        }

        public static int GetResourceIdForCategoryIcon(string category)
        {
            switch (category)
            {
                case "House":
                    return Resource.Drawable.category_house;
                case "Pump":
                    return Resource.Drawable.category_pump;
                case "Shed":
                    return Resource.Drawable.category_shed;
                case "Commercial":
                    return Resource.Drawable.category_commercial;
                case "Generic":
                    return Resource.Drawable.category_generic;
                // "Generic" and any unrecognized category both give the generic category drawable.
                default:
                    return Resource.Drawable.category_generic;
            }
        }

        public static int GetResourceIdForUnderstandYourBillPDF(string pdf)
        {
            switch (pdf)
            {
                case "FirstBillFirstPdf":
                    return Resource.Drawable.firstBillPage1;
                case "FirstBillSecondPdf":
                    return Resource.Drawable.firstBillPage2;
                case "RegularBillFirstPdf":
                    // The regular bill's first page uses a drawable with a _v2 suffix; the other
                    // pages use names without a suffix.
                    return Resource.Drawable.regularBillPage1_v2;
                case "RegularBillSecondPdf":
                    return Resource.Drawable.regularBillPage2;
                // Unknown keys show the first page of the first bill.
                default:
                    return Resource.Drawable.firstBillPage1;
            }
        }

        public static int GetResourceIdForMapMarkerIcon(string markerType)
        {
            // Each outage type has a default marker and a separate "Many" marker, while
            // "GeneralOutage" has only a default one.
            switch (markerType)
            {
                case "Electricity":
                    return Resource.Drawable.outages_marker_electricity_default;
                case "ElectricityMany":
                    return Resource.Drawable.outage_marker_electricity_many;
                case "Telco":
                    return Resource.Drawable.outages_marker_telco_default;
                case "TelcoMany":
                    return Resource.Drawable.outages_marker_telco_many;
                case "Gas":
                    return Resource.Drawable.outages_marker_gas_default;
                case "GasMany":
                    return Resource.Drawable.outages_marker_gas_many;
                case "GeneralOutage":
                    return Resource.Drawable.outage_marker_general_default;
                // Unknown marker types are drawn with the default electricity marker.
                default:
                    return Resource.Drawable.outages_marker_electricity_default;
            }
        }

        /// <summary>
        /// Returns the resource ID for the given accordions product type
        /// </summary>
        /// <param name="product">product type to get the accordion type</param>
        /// <param name="hasAction">determine if it has action button</param>
        /// <returns>product accordion resource type</returns>
        public static int GetResourceIdForAccordion(string product, bool hasAction)
        {
            // With an action button the "_start" drawables are used. An unknown product returns -1
            // here without trying the plain set.
            if (hasAction)
            {
                switch (product)
                {
                    case "Broadband":
                        return Resource.Drawable.accordion_broadband_start;
                    case "Gas":
                        return Resource.Drawable.accordion_gas_start;
                    case "BottledGas":
                        return Resource.Drawable.accordion_bottled_gas_start;
                    case "Power":
                        return Resource.Drawable.accordion_power_start;
                    default:
                        return -1;
                }
            }

            // This call resolves by arity to the private one-argument overload, not back into this
            // method.
            return GetResourceIdForAccordion(product);
        }

        /// <summary>
        /// Returns the plain accordion drawables for the four supported products, and -1 for
        /// anything else.
        /// </summary>
        static int GetResourceIdForAccordion(string product)
        {
            switch (product)
            {
                case "Broadband":
                    return Resource.Drawable.accordion_broadband;
                case "Gas":
                    return Resource.Drawable.accordion_gas;
                case "BottledGas":
                    return Resource.Drawable.accordion_bottled_gas;
                case "Power":
                    return Resource.Drawable.accordion_power;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Returns the resource ID who for the given accordions product type with dark background
        /// </summary>
        /// <param name="product">product type to get the accordion type</param>
        /// <param name="hasAction">determine if it has action button</param>
        /// <returns>product accordion resource type</returns>
        public static int GetSelectedResourceIdForAccordion(string product, bool hasAction)
        {
            // Mirrors GetResourceIdForAccordion with the selected drawables: "_selected_start"
            // with an action, "_selected" without one, and -1 for any other product.
            if (hasAction)
            {
                switch (product)
                {
                    case "Broadband":
                        return Resource.Drawable.accordion_broadband_selected_start;
                    case "Gas":
                        return Resource.Drawable.accordion_gas_selected_start;
                    case "BottledGas":
                        return Resource.Drawable.accordion_bottled_gas_selected_start;
                    case "Power":
                        return Resource.Drawable.accordion_power_selected_start;
                    default:
                        return -1;
                }
            }

            return GetSelectedResourceIdForAccordion(product);
        }

        /// <summary>
        /// The private one-argument overload, reached from the method above when there is no action
        /// button.
        /// </summary>
        static int GetSelectedResourceIdForAccordion(string product)
        {
            switch (product)
            {
                case "Broadband":
                    return Resource.Drawable.accordion_broadband_selected;
                case "Gas":
                    return Resource.Drawable.accordion_gas_selected;
                case "BottledGas":
                    return Resource.Drawable.accordion_bottled_gas_selected;
                case "Power":
                    return Resource.Drawable.accordion_power_selected;
                default:
                    return -1;
            }
        }
    }
}
