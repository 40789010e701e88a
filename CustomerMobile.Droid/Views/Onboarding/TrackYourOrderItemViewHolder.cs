/*
 * Binds one step of the order-tracking list to a TrackYourOrderItemViewModel and draws it. Each
 * step has a numbered header, an expandable body with HTML text, sub-texts and action buttons, and
 * a vertical progress strip made of a gradient view layered over a background view. Bindings set
 * up in DelayBind push view-model values into this holder's properties, and their setters rebuild
 * or restyle the child views. State, IsHead and IsTail all lead into UpdateView, which recomputes
 * badge colors, text opacity and the strip's size and anchoring, so the drawn row always reflects
 * the latest of the three. The animation flags copied from the view model decide whether the
 * visibility setters start a fade or jump straight to the finished look.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using Android.Graphics;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Views.Controls;
using MvvmCross.Commands;
using CustomerMobile.Core.Models;
using CustomerMobile.Droid.Animations;

namespace CustomerMobile.Droid.Views.Onboarding
{
	/// <summary>
	/// Every child view is looked up once in the constructor and reused by all setters, so the
	/// inflated layout must contain each id used there; FindViewById returns null for a missing id,
	/// and the first setter touching that field would then throw.
	/// </summary>
	public class TrackYourOrderItemViewHolder : BaseTrackYourOrderAnimatingItemViewHolder
	{
		Activity _activity;
		LinearLayout _contentLayout;
		TextView _stepNumberTextView;
		TextView _titleTextView;
		ImageView _upDownChevronIconImageView;
		TextView _subTitleTextView;
		TextView _bodyTextView;
		View _separator;
		LinearLayout _headerLayout;
		LinearLayout _subTextsLayout;
		LinearLayout _actionsLayout;
		ImageView _statusIconImageView;
		View _gradientBackground;
		ImageView _actionRequiredImageView;
		TrackYourOrderProgressGradientView _gradientView;
		TextView _actionRequiredTextView;

		public IMvxCommand GradientAnimationFinishedCommand { get; set; }

		public bool DidAppearOnScreen { get; set; } = false;

		/// <summary>
		/// These flags mirror the view model's animation progress through the bindings in
		/// DelayBind. The visibility setters below read them to choose between starting an
		/// animation, leaving a running one alone, or snapping to the end state.
		/// </summary>
		public bool GradientAnimationHasStarted { get; set; } = false;

		public bool GradientAnimationHasEnded { get; set; } = false;

		public bool IconAnimationHasStarted { get; set; } = false;

		public bool IconAnimationHasEnded { get; set; } = false;

		public bool ExpandOrCollapseHasEnded { get; set; } = false;

		public bool ExpandOrCollapseHasStarted { get; set; } = false;

		Typeface _lightTypeface;
		Typeface _regularTypeface;

		/// <summary>
		/// Compared with the literal strings "Current" and "Completed" using case-sensitive Equals.
		/// Any other non-blank value gets the green badge, and every state except "Completed",
		/// including "Current", gets the yellow exclamation icon.
		/// </summary>
		string _state;

		string _htmlContent;

		bool _isExpanded;
		bool _isHead;
		bool _isTail;
		TrackYourOrderItemSubTextViewModel[] _subTextItems;
		TrackYourOrderItemActionViewModel[] _actionItems;
		CoreColor[] _gradientColors;
		bool _isGradientVisible;
		bool _isIconVisible;
		bool _isContentVisible;
		bool _isActionRequired;

		public string State
		{
			get => _state;
			set
			{
				_state = value;

				UpdateView();
			}
		}

		public bool IsExpanded
		{
			get
			{
				return _isExpanded;
			}
			set
			{
				// Expanding rebuilds sub-texts and action buttons so the content matches the
				// latest arrays. Collapsing only hides the content layout and keeps its children
				// until the next rebuild.
				_isExpanded = value;
				if (IsExpanded)
				{
					_upDownChevronIconImageView.SetImageResource(Resource.Drawable.ic_arrow_icon_up);

					_contentLayout.Visibility = ViewStates.Visible;

					UpdateSubTexts();
					UpdateActionItems();
				}
				else
				{
					_upDownChevronIconImageView.SetImageResource(Resource.Drawable.ic_arrow_icon_down);

					_contentLayout.Visibility = ViewStates.Gone;
				}

				UpdateTextAlpha();
			}
		}

		public string HtmlContent
		{
			get => _htmlContent;
			set
			{
				_htmlContent = value;

				// Null or whitespace content is skipped, so the body text view keeps whatever text
				// it showed before.
				if (!string.IsNullOrWhiteSpace(HtmlContent))
				{
					// The link command reads DataContext when a link fires, not when content is
					// set, and hands the link string to that view model's OpenInternalBrowser.
					HtmlTextViewHelper.SetHtmlString(_bodyTextView, HtmlContent, new MvxCommand<string>((linkText) =>
					{
						var vm = DataContext as TrackYourOrderItemViewModel;

						vm.OpenInternalBrowser(linkText);
					}));
				}
			}
		}

		public bool IsHead
		{
			get => _isHead;
			set
			{
				_isHead = value;

				// State, IsHead and IsTail each re-run UpdateView, so the order in which the
				// bindings deliver them does not change the final layout.
				UpdateView();
			}
		}

		public bool IsTail
		{
			get => _isTail;
			set
			{
				_isTail = value;

				UpdateView();
			}
		}

		public TrackYourOrderItemSubTextViewModel[] SubTextItems
		{
			get => _subTextItems;
			set
			{
				_subTextItems = value;

				UpdateSubTexts();
			}
		}

		public TrackYourOrderItemActionViewModel[] ActionItems
		{
			get => _actionItems;
			set
			{
				_actionItems = value;

				UpdateActionItems();
			}
		}

		public CoreColor[] GradientColors
		{
			get => _gradientColors;
			set
			{
				_gradientColors = value;

				UpdateGradient();
			}
		}

		public bool IsGradientVisible
		{
			get => _isGradientVisible;
			set
			{
				_isGradientVisible = value;

				// Three cases apply. If the gradient is visible and its animation has neither
				// started nor ended, a new gradient animation is started. If the animation has
				// already ended, the view is drawn in its final form without animating. If it has
				// started but not ended, nothing is done, so a running animation is not restarted.
				// A false value changes nothing.
				if (IsGradientVisible && !GradientAnimationHasStarted && !GradientAnimationHasEnded)
				{
					var gradientAnimation = new TrackYourOrderItemGradientAnimation(_gradientView)
					{
						Duration = NumberConstants.TrackYourOrder.GradientAnimationDuration
					};
					_gradientView.Animation = gradientAnimation;
					_gradientView.StartAnimation(gradientAnimation);
				}
				else if (IsGradientVisible && GradientAnimationHasEnded)
				{
					// Clearing IsAnimating before Invalidate makes the gradient view redraw in its
					// non-animating mode straight away.
					_gradientView.IsAnimating = false;
					_gradientView.Invalidate();
				}
			}
		}

		public bool IsIconVisible
		{
			get => _isIconVisible;
			set
			{
				_isIconVisible = value;

				// The icon follows the same pattern as the gradient. The constructor sets alpha to
				// 0 so the fade-in starts from invisible, and an already finished animation just
				// sets full opacity.
				if (IsIconVisible && !IconAnimationHasStarted && !IconAnimationHasEnded)
				{
					var iconAlphaAnimation = new ViewAlphaAnimation(_statusIconImageView, true)
					{
						Duration = NumberConstants.TrackYourOrder.IconAnimationDuration
					};
					_statusIconImageView.Animation = iconAlphaAnimation;
					_statusIconImageView.StartAnimation(iconAlphaAnimation);
				}
				else if (IsIconVisible && IconAnimationHasEnded)
				{
					_statusIconImageView.Alpha = 1.0f;
				}
			}
		}

		public bool IsContentVisible
		{
			get => _isContentVisible;
			set
			{
				_isContentVisible = value;

				// The IsVisible check and the expand/collapse flags gate this; IsContentVisible
				// only picks the direction. True fades the content in and false fades it out, both
				// over ItemCollapseExpandDuration.
				if (IsVisible && !ExpandOrCollapseHasStarted && !ExpandOrCollapseHasEnded)
				{
					ViewAlphaAnimation alphaAnimation;

					if (IsContentVisible)
					{
						alphaAnimation = new ViewAlphaAnimation(_contentLayout, true)
						{
							Duration = NumberConstants.TrackYourOrder.ItemCollapseExpandDuration
						};
					}
					else
					{
						alphaAnimation = new ViewAlphaAnimation(_contentLayout, false)
						{
							Duration = NumberConstants.TrackYourOrder.ItemCollapseExpandDuration
						};
					}


					_contentLayout.Animation = alphaAnimation;
					_contentLayout.StartAnimation(alphaAnimation);
				}
				else if (IsVisible && ExpandOrCollapseHasEnded)
				{
					// Once expand or collapse has ended, alpha jumps to 1 or 0 with no animation,
					// e.g. when a row is rebound after its transition finished.
					_contentLayout.Alpha = IsContentVisible ? 1 : 0;
				}
			}
		}

		public bool IsActionRequired
		{
			get => _isActionRequired;
			set
			{
				_isActionRequired = value;

				// The label and icon switch together, and Gone removes them from layout so they
				// take no space when no action is needed.
				_actionRequiredTextView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
				_actionRequiredImageView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public TrackYourOrderItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
		{
			_activity = activity;

			_upDownChevronIconImageView = view.FindViewById<ImageView>(Resource.Id.upDownChevronIconImageView);

			_contentLayout = view.FindViewById<LinearLayout>(Resource.Id.contentLayout);
			_stepNumberTextView = view.FindViewById<TextView>(Resource.Id.stepNumberTextView);
			_titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
			_subTitleTextView = view.FindViewById<TextView>(Resource.Id.subTitleTextView);
			_bodyTextView = view.FindViewById<TextView>(Resource.Id.bodyTextView);
			_separator = view.FindViewById<View>(Resource.Id.separator);
			_headerLayout = view.FindViewById<LinearLayout>(Resource.Id.headerLayout);

			_subTextsLayout = view.FindViewById<LinearLayout>(Resource.Id.subTextsLayout);
			_actionsLayout = view.FindViewById<LinearLayout>(Resource.Id.actionsLayout);

			_statusIconImageView = view.FindViewById<ImageView>(Resource.Id.statusIconImageView);
			_actionRequiredImageView = view.FindViewById<ImageView>(Resource.Id.actionRequiredImageView);

			_actionRequiredTextView = view.FindViewById<TextView>(Resource.Id.actionRequiredTextView);

			_gradientBackground = view.FindViewById<View>(Resource.Id.gradientBackground);
			_gradientView = view.FindViewById<TrackYourOrderProgressGradientView>(Resource.Id.gradientView);

			// The gradient view starts in animating mode. Only IsGradientVisible, after the view
			// model reports the animation ended, switches it off.
			_gradientView.IsAnimating = true;

			// The icon stays hidden until IsIconVisible fades it in or sets it to full opacity.
			_statusIconImageView.Alpha = 0.0f;

			_lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
			_regularTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

			_subTitleTextView.Typeface = _lightTypeface;
			_bodyTextView.Typeface = _lightTypeface;

			_actionRequiredTextView.Typeface = _regularTypeface;

			_titleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
			_subTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
			_bodyTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));

			_actionRequiredTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
			_separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
			_actionRequiredTextView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.ActionRequiredRed));
			_gradientBackground.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.GradientBackground));

			// DelayBind defers building the binding set until a DataContext exists. Each
			// Bind(this).For(...) targets one of the property setters above, so view-model changes
			// run their update logic.
			this.DelayBind(() =>
			{
				var bindingSet = this.CreateBindingSet<TrackYourOrderItemViewHolder, TrackYourOrderItemViewModel>();

				bindingSet.Bind(_titleTextView).To(vm => vm.Title);
				bindingSet.Bind(_subTitleTextView).To(vm => vm.SubTitle);
				// The subtitle is bound twice: once for its text and once, through the string
				// converter, for its Visibility.
				bindingSet.Bind(_subTitleTextView).For("Visibility").To(vm => vm.SubTitle).WithConversion(new VisibleOrGoneStringValueConverter());
				bindingSet.Bind(_stepNumberTextView).To(vm => vm.Id);

				bindingSet.Bind(this).For(v => v.State).To(vm => vm.State);
				bindingSet.Bind(this).For(v => v.IsExpanded).To(vm => vm.IsExpanded);
				bindingSet.Bind(_headerLayout).For("Click").To(vm => vm.ToggleCellExpansionCommand);
				bindingSet.Bind(this).For(v => v.HtmlContent).To(vm => vm.Content);

				bindingSet.Bind(this).For(v => v.SubTextItems).To(vm => vm.SubTextItems);

				bindingSet.Bind(this).For(v => v.IsTail).To(vm => vm.IsTail);
				bindingSet.Bind(this).For(v => v.IsHead).To(vm => vm.IsHead);
				bindingSet.Bind(this).For(v => v.ActionItems).To(vm => vm.ActionItems);

				bindingSet.Bind(this).For(v => v.GradientAnimationHasStarted).To(vm => vm.GradientAnimationHasStarted);
				bindingSet.Bind(this).For(v => v.GradientAnimationHasEnded).To(vm => vm.GradientAnimationHasEnded);

				bindingSet.Bind(this).For(v => v.IconAnimationHasStarted).To(vm => vm.IconAnimationHasStarted);
				bindingSet.Bind(this).For(v => v.IconAnimationHasEnded).To(vm => vm.IconAnimationHasEnded);

				bindingSet.Bind(this).For(v => v.GradientColors).To(vm => vm.GradientColors);
				bindingSet.Bind(this).For(v => v.IsIconVisible).To(vm => vm.IsIconVisible);
				bindingSet.Bind(this).For(v => v.IsGradientVisible).To(vm => vm.IsGradientVisible);

				bindingSet.Bind(this).For(v => v.ExpandOrCollapseHasEnded).To(vm => vm.ExpandOrCollapseHasEnded);
				bindingSet.Bind(this).For(v => v.ExpandOrCollapseHasStarted).To(vm => vm.ExpandOrCollapseHasStarted);

				bindingSet.Bind(this).For(v => v.IsContentVisible).To(vm => vm.IsContentVisible);
				bindingSet.Bind(this).For(v => v.IsActionRequired).To(vm => vm.IsActionRequired);

				bindingSet.Apply();
			});
		}

		void UpdateView()
		{
			UpdateTextAlpha();

			// A null or blank state leaves badge, icon and strip layout exactly as they were.
			if (!string.IsNullOrWhiteSpace(State))
			{
				// The current step gets the red badge and tells the gradient view it is the tail,
				// even when the row itself is not the list's tail.
				if (State.Equals("Current"))
				{
					_stepNumberTextView.SetBackgroundResource(Resource.Drawable.rounded_attention_red);
					_stepNumberTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
					_gradientView.IsTail = true;
				}
				else
				{
					_stepNumberTextView.SetBackgroundResource(Resource.Drawable.rounded_background_green);
					_stepNumberTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
					_gradientView.IsTail = false;
				}

				_statusIconImageView.SetImageResource(State.Equals("Completed") ? Resource.Drawable.checkmark_right_green_icon : Resource.Drawable.exclamationmark_yellow_icon);

				RelativeLayout.LayoutParams circleParams;

				// Sizes are in dp times screen density, truncated to int. At density 2.0 the strip
				// is 30px wide. A current head row is 34px tall, a current non-head row is 44px
				// tall and top-aligned, and any other state fills the row height.
				if (State.Equals("Current") && IsHead)
				{
					circleParams = new RelativeLayout.LayoutParams((int)(15f * _activity.Resources.DisplayMetrics.Density), (int)(17f * _activity.Resources.DisplayMetrics.Density));
				}
				else if (State.Equals("Current") && !IsHead)
				{
					circleParams = new RelativeLayout.LayoutParams((int)(15f * _activity.Resources.DisplayMetrics.Density), (int)(22f * _activity.Resources.DisplayMetrics.Density));
					circleParams.AddRule(LayoutRules.AlignParentTop, _gradientView.Id);
				}
				else
				{
					circleParams = new RelativeLayout.LayoutParams((int)(15f * _activity.Resources.DisplayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
				}

				// The head row starts its strip 5dp lower, which is 10px at density 2.0, and
				// anchors it to the top.
				if (IsHead)
				{
					circleParams.TopMargin = (int)(5f * _activity.Resources.DisplayMetrics.Density);
					circleParams.AddRule(LayoutRules.AlignParentTop, _gradientView.Id);
				}

				circleParams.LeftMargin = (int)(15f * _activity.Resources.DisplayMetrics.Density);
				circleParams.RightMargin = (int)(15f * _activity.Resources.DisplayMetrics.Density);
				circleParams.AddRule(LayoutRules.CenterInParent, _gradientView.Id);

				_gradientView.LayoutParameters = circleParams;

				RelativeLayout.LayoutParams gradientParams;
				// The background strip has four shapes. A tail-only row gets a 22dp top-aligned
				// cap, a head-only row fills the height and is bottom-aligned, and a middle row
				// fills the height with a plain color. A row that is both head and tail reaches
				// the final branch with a 17dp top-aligned piece.
				if (IsTail && !IsHead)
				{
					_gradientBackground.SetBackgroundResource(Resource.Drawable.tracking_status_gradient_background_top);
					gradientParams = new RelativeLayout.LayoutParams((int)(15f * _activity.Resources.DisplayMetrics.Density), (int)(22f * _activity.Resources.DisplayMetrics.Density));
					gradientParams.AddRule(LayoutRules.AlignParentTop, _gradientBackground.Id);
				}
				else if (IsHead && !IsTail)
				{
					gradientParams = new RelativeLayout.LayoutParams((int)(15f * _activity.Resources.DisplayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
					_gradientBackground.SetBackgroundResource(Resource.Drawable.tracking_status_gradient_background_bottom);
					gradientParams.AddRule(LayoutRules.AlignParentBottom, _gradientBackground.Id);
				}
				else if (!IsTail && !IsHead)
				{
					gradientParams = new RelativeLayout.LayoutParams((int)(15f * _activity.Resources.DisplayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
					_gradientBackground.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.GradientBackground));
				}
				else
				{
					gradientParams = new RelativeLayout.LayoutParams((int)(15f * _activity.Resources.DisplayMetrics.Density), (int)(17f * _activity.Resources.DisplayMetrics.Density));
					_gradientBackground.SetBackgroundResource(Resource.Drawable.tracking_status_gradient_background_middle);
					gradientParams.AddRule(LayoutRules.AlignParentTop, _gradientBackground.Id);
				}

				if (IsHead)
				{
					gradientParams.TopMargin = (int)(5f * _activity.Resources.DisplayMetrics.Density);
				}

				// The tail row gets a 20dp bottom margin on its separator, and the separator is
				// hidden below, so the last step ends with space instead of a line.
				if (IsTail)
				{
					(_separator.LayoutParameters as LinearLayout.LayoutParams).BottomMargin = (int)(20f * _activity.Resources.DisplayMetrics.Density);
				}

				gradientParams.AddRule(LayoutRules.CenterInParent, _gradientBackground.Id);

				_gradientBackground.LayoutParameters = gradientParams;

				if (IsTail)
				{
					_separator.Visibility = ViewStates.Gone;
				}
				else
				{
					_separator.Visibility = ViewStates.Visible;
				}

				// The gradient view's IsHead is set last, after its layout params are replaced.
				_gradientView.IsHead = IsHead;
			}
		}

		void UpdateSubTexts()
		{
			// All children are cleared first, so repeated calls from IsExpanded and the
			// SubTextItems setter never duplicate rows. Null or empty arrays leave the layout
			// empty.
			_subTextsLayout.RemoveAllViews();

			if (SubTextItems != null && SubTextItems.Length > 0)
			{
				foreach (var subTextItem in SubTextItems)
				{
					// Items with Type "Action" do not add a row; they set the action-required
					// label's text, and if several exist the last one wins. Type must be non-null
					// or Equals throws.
					if (subTextItem.Type.Equals("Action"))
					{
						_actionRequiredTextView.Text = subTextItem.Title;
					}
					else
					{
						var textView = new TextView(_activity);
						textView.Text = subTextItem.Title;

						// Each sub-text row wraps its content and has 5dp above and below, which
						// is 10px each at density 2.0, in a 12sp light font.
						var param = new LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
						param.TopMargin = (int)(_activity.Resources.DisplayMetrics.Density * 5f);
						param.BottomMargin = (int)(_activity.Resources.DisplayMetrics.Density * 5f);
						textView.LayoutParameters = param;

						textView.Typeface = _lightTypeface;
						textView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
						textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 12f);

						_subTextsLayout.AddView(textView);
					}
				}
			}
		}

		void UpdateActionItems()
		{
			_actionsLayout.RemoveAllViews();

			// The buttons are recreated on every call after clearing the layout, so click handlers
			// never pile up on one button.
			if (ActionItems != null && ActionItems.Length > 0)
			{
				foreach (var actionItem in ActionItems)
				{
					var button = new Button(_activity);
					button.Text = actionItem.Title;

					var param = new LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, (int)(_activity.Resources.DisplayMetrics.Density * 40f));
					param.TopMargin = (int)(_activity.Resources.DisplayMetrics.Density * 10f);
					param.RightMargin = (int)(_activity.Resources.DisplayMetrics.Density * 15f);

					button.LayoutParameters = param;

					button.SetTextSize(Android.Util.ComplexUnitType.Dip, 16f);
					button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
					button.Typeface = _regularTypeface;

					// Primary buttons get a solid highlight background with default text. All
					// others get the green outline drawable with highlight-colored text, which
					// replaces the text color set just above.
					if (actionItem.ButtonType == ButtonType.Primary)
					{
						button.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
						button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
					}
					else
					{
						button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
						button.SetBackgroundResource(Resource.Drawable.rounded_green_outline);
					}

					_actionsLayout.AddView(button);

					// The lambda captures this iteration's actionItem, so each button runs its own
					// item's command, with no parameter.
					button.Click += (sender, e) =>
					{
						actionItem.ActionButtonCommand.Execute();
					};
				}
			}
		}

		void UpdateGradient()
		{
			// Each CoreColor is converted in order, so the gradient view receives Android colors
			// in the same sequence as the view model's array.
			if (GradientColors != null && GradientColors.Length > 0)
			{
				var colors = new List<Android.Graphics.Color>();

				foreach (var coreColor in GradientColors)
				{
					colors.Add(CoreColorConverter.GetColor(coreColor));
				}

				_gradientView.GradientColors = colors.ToArray();
			}
			else
			{
				// A null or empty array clears the gradient view's colors instead of keeping the
				// old ones.
				_gradientView.GradientColors = null;
			}
		}

		void UpdateTextAlpha()
		{
			// Only the current step is fully opaque. Every other non-blank state dims the title,
			// subtitle, body, step number and sub-texts to half opacity, while the chevron and
			// action buttons keep full opacity.
			if (!string.IsNullOrWhiteSpace(State))
			{
				var isCurrentState = State.Equals("Current");

				if (isCurrentState)
				{
					_titleTextView.Alpha = 1f;
					_subTitleTextView.Alpha = 1f;
					_bodyTextView.Alpha = 1f;
					_stepNumberTextView.Alpha = 1f;
					_subTextsLayout.Alpha = 1f;
				}
				else
				{
					_titleTextView.Alpha = 0.5f;
					_subTitleTextView.Alpha = 0.5f;
					_bodyTextView.Alpha = 0.5f;
					_stepNumberTextView.Alpha = 0.5f;
					_subTextsLayout.Alpha = 0.5f;
				}

				// The title also switches font: regular for the current step and light for the
				// rest, so the active step stands out by weight as well as opacity.
				_titleTextView.Typeface = isCurrentState ? _regularTypeface : _lightTypeface;
			}
		}
	}
}
