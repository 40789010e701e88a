/*
 * One coloured segment of a progress bar, whose colour depends on a data-type string and on
 * whether the segment shows progress or the track behind it. The type is matched by case-sensitive
 * string equality against the three public static names. Null or any other string falls back to
 * the orange colour.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;

namespace CustomerMobile.Droid.Views.Controls
{
    internal class CustomProgressBarSection : LinearLayout
    {
        /// <summary>
        /// Fixed at construction; both colour lookups compare it against PLAN_TYPE, ADDON_TYPE and
        /// CARRYOVER_TYPE.
        /// </summary>
        private readonly string _dataType;
        public static string PLAN_TYPE = "PlanData";
        public static string ADDON_TYPE = "Addons";
        public static string CARRYOVER_TYPE = "Carryover";

        public CustomProgressBarSection(Context context, string dataType, bool isProgress) : base(context)
        {
            _dataType = dataType;

            // isProgress picks the stronger progress colour; otherwise the lighter background
            // colour of the same type is used.
            if (isProgress)
            {
                SetBackgroundColor(GetProgressColor());
            }
            else
            {
                SetBackgroundColor(GetBackgroundColor());
            }
        }

        /// <summary>
        /// Public, unlike GetProgressColor, so callers can read a type's track colour.
        /// </summary>
        public Color GetBackgroundColor()
        {
            if (_dataType == CARRYOVER_TYPE)
            {
                return CoreColorConverter.GetColor(ColorConstants.RolloverColorBackground);
            }
            else if (_dataType == ADDON_TYPE)
            {
                return CoreColorConverter.GetColor(ColorConstants.AddonColorBackground);
            }
            else if (_dataType == PLAN_TYPE)
            {
                return CoreColorConverter.GetColor(ColorConstants.PlanColorBackground);
            }
            //orange default
            return CoreColorConverter.GetColor(ColorConstants.RoamingOrange);
        }

        /// <summary>
        /// Mirrors GetBackgroundColor branch for branch, with the progress colour of each type.
        /// </summary>
        Color GetProgressColor()
        {
            if (_dataType == CARRYOVER_TYPE)
            {
                return CoreColorConverter.GetColor(ColorConstants.RolloverColor);
            }
            else if (_dataType == ADDON_TYPE)
            {
                return CoreColorConverter.GetColor(ColorConstants.AddonColor);
            }
            else if (_dataType == PLAN_TYPE)
            {
                return CoreColorConverter.GetColor(ColorConstants.PlanColor);
            }
            //orange default
            return CoreColorConverter.GetColor(ColorConstants.RoamingOrange);
        }
    }
}
