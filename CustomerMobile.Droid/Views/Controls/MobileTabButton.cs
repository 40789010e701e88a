/*
 * Tab button that reports its index through buttonPressed when tapped. It never changes its own
 * look on a click: the owner must call SelectedState or UnselectedState. Each button is blue or
 * orange, and that colour type decides both its outline and its filled style.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;
using System;

namespace CustomerMobile.Droid.Views.Controls
{
    internal class MobileTabButton : Button
    {
        private int _index;
        private ButtonTypeColor _buttonTypeColor;

        /// <summary>
        /// Selects the colour scheme; both the selected and unselected styles switch on it.
        /// </summary>
        public enum ButtonTypeColor
        {
            BLUE,
            ORANGE
        }

        public delegate void MobileButtonDelegate(int index);
        public event MobileButtonDelegate buttonPressed;

        public MobileTabButton(Context context, string text, int index, ButtonTypeColor buttonType) : base(context)
        {
            Text = text;
            _index = index;
            _buttonTypeColor = buttonType;

            Click += ButtonClicked;

            // GetDimension already returns pixels, so the size is set with the Px unit to avoid
            // scaling it twice.
            SetTextSize(ComplexUnitType.Px, context.Resources.GetDimension(Resource.Dimension.small_text));
            var tabVertPadding = context.Resources.GetDimensionPixelSize(Resource.Dimension.six_dp);
            // Padding is vertical only; Gravity centres the text horizontally.
            SetPadding(0, tabVertPadding, 0, tabVertPadding);
            this.Gravity = GravityFlags.Center;
            // Every button starts unselected.
            UnselectedState();
        }

        /// <summary>
        /// Unselected style: an outline drawable as the background, with text in the tab colour.
        /// </summary>
        public void UnselectedState()
        {
            switch (_buttonTypeColor)
            {
                case ButtonTypeColor.BLUE:
                    {
                        SetBackgroundResource(Resource.Drawable.blue_outline_tab_border);

                        SetTextColor(CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderSwitcher));
                    }
                    break;
                case ButtonTypeColor.ORANGE:
                    {
                        SetBackgroundResource(Resource.Drawable.orange_right_tab_border);

                        SetTextColor(CoreColorConverter.GetColor(ColorConstants.RoamingOrange));
                    }
                    break;
            }
        }

        /// <summary>
        /// Selected style: a solid fill in the tab colour, with the default text colour on top.
        /// </summary>
        public void SelectedState()
        {
            switch (_buttonTypeColor)
            {
                case ButtonTypeColor.BLUE:
                    {
                        SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderSwitcher));

                        SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                    }
                    break;
                case ButtonTypeColor.ORANGE:
                    {
                        SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.RoamingOrange));

                        SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                    }
                    break;
            }
        }

        /// <summary>
        /// Raises buttonPressed with the index given at construction, so one handler can serve a
        /// whole row of tabs.
        /// </summary>
        private void ButtonClicked(object sender, EventArgs e)
        {
            buttonPressed(_index);
        }

        
    }
}
