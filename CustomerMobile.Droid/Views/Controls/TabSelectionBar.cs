/*
 * Draws a filled highlight rectangle over one tab's share of the view's width, for a row of
 * equal-width tabs. Every constructor runs CustomInit, so the paint exists before OnDraw whichever
 * way the view was created. Callers set NumberOfTabs and SelectedTab, and nothing here redraws the
 * view when they change.
 */
namespace CustomerMobile.Droid.Views.Controls
{
	using Android.Content;
	using Android.Graphics;
	using Android.Runtime;
	using Android.Util;
	using Android.Views;

	using CustomerMobile.Core.Constants;
	using CustomerMobile.Droid.Converters;

	public class TabSelectionBar : View
	{
		private Paint _paint;

		public float NumberOfTabs
		{
			get;
			set;
		}

		public float SelectedTab
		{
			get;
			set;
		}

		public TabSelectionBar(Context context) : base(context)
		{
			CustomInit();
		}

		public TabSelectionBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			CustomInit();
		}

		public TabSelectionBar(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			CustomInit();
		}

		public TabSelectionBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			CustomInit();
		}

		public TabSelectionBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			CustomInit();
		}

		private void CustomInit()
		{
			_paint = new Paint(PaintFlags.AntiAlias);
			_paint.Color = CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor);
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			// Width is an int, but NumberOfTabs is a float, so this division keeps fractions. A
			// fractional SelectedTab therefore places the bar partway between two tabs.
			var tabWidth = Width / NumberOfTabs;
			// SelectedTab counts from 1. With a width of 300 and 3 tabs, tabWidth is 100, and
			// SelectedTab 2 gives a left edge of 100 and a right edge of 200. SelectedTab 1 starts
			// at 0.
			var selectedTabLeft = tabWidth * SelectedTab - tabWidth;
			var selectedTabRight = selectedTabLeft + tabWidth;
			canvas.DrawRect(selectedTabLeft, 0, selectedTabRight, Height, _paint);
		}
	}
}
