/*
 * Runs the portrait dashboard screen and binds it to DashboardViewModel through MvvmCross. The
 * screen has a ViewPager of paged view models, a sliding-up panel of card fragments, a navigation
 * drawer menu and an account switcher overlay. OnCreate looks up every view, wires the event
 * handlers and applies the bindings, and from then on the bound property setters push view-model
 * changes straight into the views. The first reveal of the dashboard waits until a global layout
 * pass has run after the pages are set, and the _hasHadGlobalLayout flag tracks that. A static
 * page index restores the selected page on resume, and a repeating timer task drives the
 * background gradient; the task is paused and resumed with the activity.
 */
namespace CustomerMobile.Droid.Views.Dashboard
{
	using System;
	using System.Linq;
	using Adapters;
	using AndroidX.DrawerLayout.Widget;
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.Content.Res;
	using Android.Graphics;
	using Android.Graphics.Drawables;
	using Android.Runtime;
	using Android.Views;
	using Android.Views.Animations;
	using Android.Widget;
	using AndroidX.Core.Content.Resources;
	using AndroidX.Core.View;
	using AndroidX.Fragment.App;
	using AndroidX.ViewPager.Widget;
	using Animations;
	using Com.Calrato.Slidinguppanel;
	using CustomerMobile.Core.Constants;
	using CustomerMobile.Core.Messages;
	using CustomerMobile.Core.ViewModels;
	using CustomerMobile.Core.ViewModels.Dashboard;
	using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
	using CustomerMobile.Droid.Converters;
	using CustomerMobile.Droid.Helpers;
	using CustomerMobile.Droid.Services;
	using Java.Lang;
	using Java.Util;
	using MvvmCross.Binding.BindingContext;
	using MvvmCross.Commands;
	using MvvmCross.Platforms.Android;
	using MvvmCross.Platforms.Android.Views;
	using MvvmCross.Platforms.Android.Views.Fragments;
	using MvvmCross.ViewModels;
	using Views.Chat;
	using Views.Controls;
	using Views.Menu;
	using AlertDialog = Android.App.AlertDialog;
	using MvvmCross.Plugin.Messenger;
	using Android.OS;
	using MvvmCross;
	using MvvmCross.DroidX.RecyclerView;

	/// <summary>
	/// Because ConfigurationChanges lists these changes, Android calls OnConfigurationChanged for
	/// them instead of recreating the activity.
	/// </summary>
	[Activity(
		ScreenOrientation = ScreenOrientation.Portrait,
		Theme = "@style/MainTheme",
		ConfigurationChanges = ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize | ConfigChanges.Density
		)]
	public class DashboardView : MvxActivity
	{
		/// <summary>
		/// This is static, so its value outlives any one activity instance. The CurrentPageIndex
		/// setter writes it and OnResume reads it back.
		/// </summary>
		public static int CachedPageIndex { get; set; }

		private RelativeLayout _backgroundLayout;
		private ViewPager _mainViewPager;
		private DrawerLayout _menuDrawerLayout;
		private DashboardPagerAdapter _fragmentPagerAdapter;
		private SlidingUpPanelLayout _slidingUpPanelLayout;
		private LinearLayout _cardHolderLayout;
		private ImageView _hamburgerMenuIcon;
		private RelativeLayout _notificationIconLayout;
		private ImageView _notificationIcon;
		private TextView _messageCountBadgeTextView;
		private TextView _nameTextViewOnTitleBar;
		private TextView _serviceTitleTextView;
		private CustomCirclePageIndicator _circlePageIndicator;
		private ImageView _chevrconDownImageView;
		private TableLayout _accountSwitcherButtonLayout;
		private LinearLayout _appDashboardBarLayout;
		private RelativeLayout _accountSwitcherLayout;
		private MvxRecyclerView _accountSwitcherRecyclerView;
		private bool _accountSwitcherIsVisible;
		private LinearLayout _accountSwitcher;
		private View _accountSwitcherBackgroundView;
		private View _titleBar;
		private MvxFragment[] _fragments;
		private ScrollView _scrollView;
		private DashboardOnGlobalLayoutListener _globalLayoutListener;
		private LinearLayout _containerLayout;
		private RelativeLayout _mainScreenRelativeLayout;
		/// <summary>
		/// Stays false from UpdatePages until OnGlobalLayout runs, and while it is false
		/// ViewDidBecomeVisible does nothing whenever pages exist.
		/// </summary>
		private bool _hasHadGlobalLayout;
		private DashboardBackgroundGradientTimerTask _gradientAnimationTimerTask;

		/// <summary>
		/// Gives 15 density units in pixels. Density is cast to int before multiplying, so a
		/// density of 3.0 gives 45 px, while 2.625 truncates to 2 and gives 30 px.
		/// </summary>
		private int _cardsPadding => 15 * (int)Resources.DisplayMetrics.Density;

		private IRaisableScrollViewItem[] _raisableScrollViewItems;
		/// <summary>
		/// Bound to the view model's RaisableScrollViewItems. Each assignment rebuilds the card
		/// fragments shown in the sliding panel.
		/// </summary>
		public IRaisableScrollViewItem[] RaisableScrollViewItems
		{
			get => _raisableScrollViewItems;
			set
			{
				_raisableScrollViewItems = value;
				SetSlidingPanelItems(_raisableScrollViewItems);
			}
		}

		private BasePagedViewModel[] _pagedViewModels;
		/// <summary>
		/// Bound to the view model. Each assignment rebuilds the pager adapter and re-arms the
		/// layout listener in UpdatePages.
		/// </summary>
		public BasePagedViewModel[] PagedViewModels
		{
			get => _pagedViewModels;
			set
			{
				_pagedViewModels = value;
				UpdatePages();
			}
		}

		private int _currentPageIndex;
		/// <summary>
		/// An out-of-range index is still stored and cached but leaves CurrentPage unchanged. For
		/// example, with 3 pages, setting 5 keeps the current page and caches 5, and OnResume then
		/// ignores that cached 5.
		/// </summary>
		public int CurrentPageIndex
		{
			get => _currentPageIndex;
			set
			{
				_currentPageIndex = value;
				if (PagedViewModels != null && _currentPageIndex < PagedViewModels.Count())
				{
					CurrentPage = PagedViewModels[_currentPageIndex];
				}

				CachedPageIndex = CurrentPageIndex;
			}
		}

		private BasePagedViewModel _currentPage;
		public BasePagedViewModel CurrentPage
		{
			get => _currentPage;
			set
			{
				// Writes back to the view model only when the page differs, so a value that
				// arrived from the binding is not assigned to the view model again.
				_currentPage = value;
				var viewModelPage = (ViewModel as DashboardViewModel).CurrentPage;
				if (viewModelPage != _currentPage)
				{
					(ViewModel as DashboardViewModel).CurrentPage = _currentPage;
				}

				// Moves the pager, with smooth scrolling, to the page's position in
				// PagedViewModels.
				_mainViewPager.SetCurrentItem(PagedViewModels.ToList().IndexOf(CurrentPage), true);
			}
		}

		private bool _displayAccountSwitcherDialog;
		/// <summary>
		/// Bound to the view model's DisplayAccountSwitcher. Both the show and hide paths check
		/// _accountSwitcherIsVisible, so repeating the same value starts no new animation.
		/// </summary>
		public bool DisplayAccountSwitcherDialog
		{
			get => _displayAccountSwitcherDialog;
			set
			{
				_displayAccountSwitcherDialog = value;
				if (DisplayAccountSwitcherDialog)
				{
					DisplayAccountSwitcher();
				}
				else
				{
					HideAccountSwitcher();
				}
			}
		}

		private bool _isRefreshing;
		public bool IsRefreshing
		{
			get => _isRefreshing;
			set
			{
				// The old value is compared before it is stored, so only a real transition
				// animates. Setting true twice hides the dashboard once, and true then false hides
				// it and then shows it.
				if (!_isRefreshing && value)
				{
					HideDashboardAnimated();
				}
				else if (_isRefreshing && !value)
				{
					ShowDashboardAnimated();
				}

				_isRefreshing = value;
			}
		}

		private string _unreadMessageCount;
		public string UnreadMessageCount
		{
			get => _unreadMessageCount;
			set
			{
				_unreadMessageCount = value;
				// Only the badge's visibility depends on this property. Its text comes from the
				// separate binding on the badge TextView in OnCreate.
				_messageCountBadgeTextView.Visibility = !string.IsNullOrWhiteSpace(UnreadMessageCount) ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		private bool _hasImportantMessages;
		public bool HasImportantMessages
		{
			get => _hasImportantMessages;
			set
			{
				_hasImportantMessages = value;
				// Picks between the important and normal badge backgrounds.
				_messageCountBadgeTextView.Background = HasImportantMessages
					? ResourcesCompat.GetDrawable(Resources, Resource.Drawable.notification_count_badge_important, null)
					: ResourcesCompat.GetDrawable(Resources, Resource.Drawable.notification_count_badge, null);
			}
		}

		private bool _canDisplayAccountSwitcher;
		public bool CanDisplayAccountSwitcher
		{
			get => _canDisplayAccountSwitcher;
			set
			{
				_canDisplayAccountSwitcher = value;
				_chevrconDownImageView.Visibility = CanDisplayAccountSwitcher ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			// A file-selection result from the chat goes to the ChatView fragment found by its
			// tag, and every other request code goes to the base class.
			if (requestCode == ChatSession.REQUEST_SELECT_FILE)
			{
				var fragment = this.FindFragmentByTag<ChatView>(ChatNavigatorService.CHAT_DIALOG_FRAGMENT_KEY);
				fragment.OnActivityResult(requestCode, (int)resultCode, data);
			}
			else
			{
				base.OnActivityResult(requestCode, resultCode, data);
			}
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
		{
			// Camera permission results are routed the same way to the chat fragment, and all
			// others go to the base class.
			if (requestCode == ChatSession.REQUEST_CAMERA)
			{
				var fragment = this.FindFragmentByTag<ChatView>(ChatNavigatorService.CHAT_DIALOG_FRAGMENT_KEY);
				fragment.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			}
			else
			{
				base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Every view field is assigned before set.Apply, because the bound setters touch those
			// views as soon as bindings push their first values.
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.dashboard_view);

			_menuDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.menu_drawerlayout);
			// Runs right after the drawer is found, because SetupMenuFragment attaches a listener
			// to that drawer.
			SetupMenuFragment();

			_backgroundLayout = FindViewById<RelativeLayout>(Resource.Id.background_gradient_layout);

			_mainViewPager = FindViewById<ViewPager>(Resource.Id.main_viewpager);

			_cardHolderLayout = FindViewById<LinearLayout>(Resource.Id.cards_holder_layout);

			_scrollView = FindViewById<ScrollView>(Resource.Id.sliding_panel_scrollview);

			_slidingUpPanelLayout = FindViewById<SlidingUpPanelLayout>(Resource.Id.sliding_layout);

			_hamburgerMenuIcon = FindViewById<ImageView>(Resource.Id.hamburger_menu_icon);
			_notificationIcon = FindViewById<ImageView>(Resource.Id.notification_icon);
			_notificationIconLayout = FindViewById<RelativeLayout>(Resource.Id.notification_icon_relative_layout);
			_messageCountBadgeTextView = FindViewById<TextView>(Resource.Id.message_count_badge_textview);

			_nameTextViewOnTitleBar = FindViewById<TextView>(Resource.Id.animated_service_name_text_intitlebar);
			_serviceTitleTextView = FindViewById<TextView>(Resource.Id.animated_title_textview);

			_containerLayout = FindViewById<LinearLayout>(Resource.Id.bk_viewcontainertest);

			_mainScreenRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.main_screen_relativelayout);

			_accountSwitcherButtonLayout = FindViewById<TableLayout>(Resource.Id.account_seletor_layout);
			_appDashboardBarLayout = FindViewById<LinearLayout>(Resource.Id.app_dashboard_bar_Layout);

			_chevrconDownImageView = FindViewById<ImageView>(Resource.Id.account_switcher_indicator);

			_accountSwitcherLayout = FindViewById<RelativeLayout>(Resource.Id.alt_account_selector_layout);
			_accountSwitcherRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.account_switcher_recyclerview);
			_accountSwitcher = FindViewById<LinearLayout>(Resource.Id.account_switcher);

			_titleBar = FindViewById<View>(Resource.Id.title_bar);

			_accountSwitcherBackgroundView = FindViewById<View>(Resource.Id.account_switcher_background_View);

			// The title bar, panel and scroll view start hidden, and ShowDashboardAnimated later
			// makes them visible with animations.
			_titleBar.Visibility = ViewStates.Invisible;

			_slidingUpPanelLayout.Visibility = ViewStates.Invisible;
			_scrollView.Visibility = ViewStates.Invisible;

			_accountSwitcherIsVisible = false;
			_hasHadGlobalLayout = false;

			_globalLayoutListener = new DashboardOnGlobalLayoutListener(this);

			_circlePageIndicator = FindViewById<CustomCirclePageIndicator>(Resource.Id.circle_page_indicator);
			// Ties the dot indicator to the pager so it follows page changes.
			_circlePageIndicator.SetViewPager(_mainViewPager);
			_circlePageIndicator.SetPageColor(CoreColorConverter.GetColor(ColorConstants.CirclePageIndicatorSelected));
			_circlePageIndicator.SetFillColor(CoreColorConverter.GetColor(ColorConstants.CirclePageIndicatorUnselected));

			_nameTextViewOnTitleBar.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
			_serviceTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));

			var lightFont = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
			_nameTextViewOnTitleBar.Typeface = lightFont;
			_serviceTitleTextView.Typeface = lightFont;

			_mainViewPager.AddOnPageChangeListener(new DashboardOnPageChangeListener(this));

			// Starts with an empty array, so the first SetSlidingPanelItems call still has a
			// previous fragment list to pass along.
			_fragments = new MvxFragment[] { };

			_hamburgerMenuIcon.Click += MenuButtonTapped;

			// Cards start with full side padding, which matches the collapsed panel. PanelDidSlide
			// shrinks it as the panel opens.
			SetPaddingForCardView(_cardsPadding);

			// Sets Overlayed on the sliding panel before its state-change and slide events are
			// wired.
			_slidingUpPanelLayout.Overlayed = true;
			_slidingUpPanelLayout.PanelStateChanged += PanelStateChanged;
			_slidingUpPanelLayout.PanelSlide += PanelDidSlide;

			_accountSwitcherLayout.Click += HideAccountSwitcher;

			_mainViewPager.SetPageTransformer(false, new DashboardPageTransformer());

			var accountSwitcherAdapter = new AccountSwitcherRecyclerViewAdapter(this);
			_accountSwitcherRecyclerView.SetAdapter(accountSwitcherAdapter);

			var set = this.CreateBindingSet<DashboardView, DashboardViewModel>();
			set.Bind(_accountSwitcherRecyclerView).For(v => v.ItemsSource).To(vm => vm.AccountSwitcherItems);
			set.Bind(_accountSwitcherRecyclerView).For(v => v.ItemClick).To(vm => vm.ChangeAccountCommand);
			set.Bind(this).For(v => v.PagedViewModels).To(vm => vm.PagedViewModels);
			set.Bind(_nameTextViewOnTitleBar).To(vm => vm.Title);
			set.Bind(this).For(v => v.RaisableScrollViewItems).To(vm => vm.RaisableScrollViewItems);
			set.Bind(this).For(v => v.CurrentPage).To(vm => vm.CurrentPage);
			set.Bind(_accountSwitcherButtonLayout).For("Click").To(vm => vm.AccountSwitcherSelectedCommand);
			set.Bind(this).For(v => v.DisplayAccountSwitcherDialog).To(vm => vm.DisplayAccountSwitcher);
			set.Bind(this).For(v => v.IsRefreshing).To(vm => vm.IsRefreshing);
			set.Bind(_notificationIcon).For("Click").To(vm => vm.NotificationsButtonPressed);
			set.Bind(this).For(v => v.HasImportantMessages).To(vm => vm.HasImportantMessages);
			set.Bind(this).For(v => v.UnreadMessageCount).To(vm => vm.UnreadMessageCount);
			set.Bind(_messageCountBadgeTextView).To(vm => vm.UnreadMessageCount);
			set.Bind(this).For(v => v.CanDisplayAccountSwitcher).To(vm => vm.CanDisplayAccountSwitcher);
			// Applying the bindings can immediately call setters such as PagedViewModels and
			// RaisableScrollViewItems.
			set.Apply();

			var dashViewModel = DataContext as DashboardViewModel;
			// Shows the tutorial when the view model asks for it, and otherwise shows the
			// what's-new content.
			if (dashViewModel.ShouldPresentTutorial)
			{
				dashViewModel.DisplayTutorial();
			}
			else
			{
				dashViewModel.DisplayWhatsNew();
			}

			_nameTextViewOnTitleBar.Text = (ViewModel as DashboardViewModel).Title;

			// A Java timer runs the gradient task with no delay and then repeats it at the
			// gradient transition length. UpdateBackgroundGradient uses that same length for each
			// transition.
			var timer = new Timer();
			_gradientAnimationTimerTask = new DashboardBackgroundGradientTimerTask(this);
			timer.Schedule(_gradientAnimationTimerTask, 0, NumberConstants.DashboardGradientTransition.DashboardGradientTransitionLengthInMilliseconds);
		}

		/// <summary>
		/// The hamburger icon doubles as a back button. While the panel is expanded it shows the
		/// back image and collapses the panel, and otherwise it opens the drawer.
		/// </summary>
		private void MenuButtonTapped(object sender, EventArgs e)
		{
			if (_slidingUpPanelLayout.GetPanelState() == SlidingUpPanelLayout.PanelState.Expanded)
			{
				_slidingUpPanelLayout.SetPanelState(SlidingUpPanelLayout.PanelState.Collapsed);
			}
			else
			{
				_menuDrawerLayout.OpenDrawer(GravityCompat.Start);
			}
		}

		/// <summary>
		/// Attached to the title's Touch event only while the panel is expanded, so any touch on
		/// the title collapses it.
		/// </summary>
		private void ServiceTitleTapped(object sender, EventArgs e)
		{
			_slidingUpPanelLayout.SetPanelState(SlidingUpPanelLayout.PanelState.Collapsed);
		}

		/// <summary>
		/// Reacts only to the Expanded and Collapsed states. The scroll-view tap handler and the
		/// title tap handler are swapped so that each works only in the matching state.
		/// </summary>
		private void PanelStateChanged(object sender, EventArgs e)
		{
			if (_slidingUpPanelLayout.GetPanelState() == SlidingUpPanelLayout.PanelState.Expanded)
			{
				// Full-size layout params for the card holder while it fills the expanded panel.
				var layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent,
					RelativeLayout.LayoutParams.MatchParent);
				_cardHolderLayout.LayoutParameters = layoutParams;

				_hamburgerMenuIcon.SetImageResource(Resource.Drawable.back_mobile);
				_serviceTitleTextView.Text = CurrentPage != null ? CurrentPage.Title : string.Empty;
				_appDashboardBarLayout.Alpha = 1;
				_notificationIconLayout.Alpha = 0;
				_chevrconDownImageView.Alpha = 0;
				_serviceTitleTextView.Alpha = 1;
				_nameTextViewOnTitleBar.Alpha = 0;

				_accountSwitcherButtonLayout.Clickable = false;

				// Removing the handler here and adding it on collapse keeps a single subscription
				// at a time. Removing a handler that was never added is harmless.
				_scrollView.Touch -= OnScrollViewTapped;
				_serviceTitleTextView.Touch += ServiceTitleTapped;

				(ViewModel as DashboardViewModel).ShouldDisplayFloatChat(false);
			}
			else if (_slidingUpPanelLayout.GetPanelState() == SlidingUpPanelLayout.PanelState.Collapsed)
			{
				_hamburgerMenuIcon.SetImageResource(Resource.Drawable.hamburger_menu_mobile);
				_nameTextViewOnTitleBar.Text = (ViewModel as DashboardViewModel).Title;
				_appDashboardBarLayout.Alpha = 1;
				_scrollView.Touch += OnScrollViewTapped;
				_notificationIconLayout.Alpha = 1;
				_chevrconDownImageView.Alpha = 1;
				_serviceTitleTextView.Alpha = 0;
				_nameTextViewOnTitleBar.Alpha = 1;

				_accountSwitcherButtonLayout.Clickable = true;
				// Scrolls the cards back to the top so the collapsed panel always shows its first
				// item.
				_scrollView.FullScroll(FocusSearchDirection.Up);

				_serviceTitleTextView.Touch -= ServiceTitleTapped;

				(ViewModel as DashboardViewModel).ShouldDisplayFloatChat(true);
			}
		}

		private void PanelDidSlide(object sender, SlidingUpPanelLayout.PanelSlideEventArgs e)
		{
			// Side padding shrinks as P1 grows. With 45 px padding and P1 = 0.5 it becomes 22 px
			// after truncation, and at P1 = 1 it becomes 0.
			SetPaddingForCardView((int)(_cardsPadding - (_cardsPadding * e.P1)));

			// A notification icon with alpha above 0 means the slide began from the collapsed
			// state, so the bar fades out. Otherwise the slide began from expanded and the bar
			// fades back in.
			if (_notificationIconLayout.Alpha > 0)
			{
				_appDashboardBarLayout.Alpha = 1 - e.P1;
			}
			else
			{
				_appDashboardBarLayout.Alpha = e.P1;
			}

			_mainScreenRelativeLayout.Alpha = 1 - e.P1;
		}

		private void OnScrollViewTapped(object sender, View.TouchEventArgs e)
		{
			// Expands only on the finger-up event of a touch, and only while collapsed, so a
			// scroll gesture's down and move events do nothing.
			if (_slidingUpPanelLayout.GetPanelState() == SlidingUpPanelLayout.PanelState.Collapsed &&
				e.Event.Action == MotionEventActions.Up)
			{
				_slidingUpPanelLayout.SetPanelState(SlidingUpPanelLayout.PanelState.Expanded);
			}
		}

		/// <summary>
		/// The layout params are replaced on each call. The CenterHorizontal rule is added after
		/// assignment, but it still applies because it changes the same object.
		/// </summary>
		public void SetPaddingForCardView(int inputWidth)
		{
			var layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent,
				RelativeLayout.LayoutParams.MatchParent);
			_cardHolderLayout.LayoutParameters = layoutParams;

			layoutParams.AddRule(LayoutRules.CenterHorizontal);
			_cardHolderLayout.SetPadding(inputWidth, 0, inputWidth, 0);
		}

		public void CloseDrawerNavigation()
		{
			_menuDrawerLayout.CloseDrawers();
		}

		public override void OnBackPressed()
		{
			// Back closes the drawer first, then collapses the panel, then hides the account
			// switcher, and only when none of these is open does it finish the activity together
			// with its affinity tasks.
			if (_menuDrawerLayout.IsDrawerOpen(GravityCompat.Start))
			{
				CloseDrawerNavigation();
			}
			else if (_slidingUpPanelLayout.GetPanelState() == SlidingUpPanelLayout.PanelState.Expanded)
			{
				_slidingUpPanelLayout.SetPanelState(SlidingUpPanelLayout.PanelState.Collapsed);
			}
			else if (_accountSwitcherIsVisible)
			{
				HideAccountSwitcher();
			}
			else
			{
				FinishAffinity();
			}
		}

		private void SetupMenuFragment()
		{
			// Creates the menu fragment through the fragment factory and gives it a new
			// MenuViewModel built by the IoC container.
			var fragment = (MenuView)SupportFragmentManager.FragmentFactory.Instantiate(ClassLoader, nameof(MenuView));
			fragment.ViewModel = Mvx.IoCProvider.IoCConstruct<MenuViewModel>();
			// Commits with state loss allowed, so the transaction still goes through even if the
			// activity state has already been saved.
			SupportFragmentManager.BeginTransaction().Replace(Resource.Id.navigation_menu_fragment, fragment).CommitAllowingStateLoss();

			// Each call adds another drawer listener, and this method also runs from
			// OnConfigurationChanged.
			_menuDrawerLayout.AddDrawerListener(new CustomDrawerListener(fragment.ViewModel, ViewModel as DashboardViewModel));
		}

		private void UpdatePages()
		{
			// Setting the offscreen limit to the page count keeps every page alive instead of
			// recreating pages while swiping.
			_mainViewPager.OffscreenPageLimit = PagedViewModels.Length;

			_fragmentPagerAdapter = new DashboardPagerAdapter(this, SupportFragmentManager, PagedViewModels);

			_mainViewPager.Adapter = _fragmentPagerAdapter;

			// Resets the layout flag and waits for the next layout pass, so the dashboard reveal
			// happens only after the new pages have laid out.
			_hasHadGlobalLayout = false;
			_containerLayout.ViewTreeObserver.AddOnGlobalLayoutListener(_globalLayoutListener);
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Restores the page cached by an earlier instance or visit, but only when it is in
			// range of the current pages.
			if (PagedViewModels != null && CachedPageIndex < PagedViewModels.Count())
			{
				CurrentPageIndex = CachedPageIndex;
			}

			ViewDidBecomeVisible();

			AppState.ActivityResumed(this);
			_gradientAnimationTimerTask.Resume();

			// Reports the screen to analytics only when a page is selected.
			if (CurrentPage != null)
			{
				AnalyticsUtil.TrackScreen(this, CurrentPage.Title, CurrentPage.GetType().Name);
			}

			// The floating chat is offered only when neither the drawer nor the expanded panel
			// covers the dashboard.
			if (!_menuDrawerLayout.IsDrawerOpen(GravityCompat.Start) &&
				_slidingUpPanelLayout.GetPanelState() != SlidingUpPanelLayout.PanelState.Expanded)
			{
				(ViewModel as DashboardViewModel).ShouldDisplayFloatChat(true);
			}

			// When the view model asks for the chat pane, the drawer is closed first so it does
			// not cover the pane.
			if ((ViewModel as DashboardViewModel).ShouldShowChatPane())
			{
				CloseDrawerNavigation();
				(ViewModel as DashboardViewModel).ShowChatPane();
			}
		}

		public void ViewDidBecomeVisible()
		{
			// Proceeds only after a layout pass, or when no pages have been set. The animated
			// reveal happens once per view model, because its ViewDidBecomeVisible flag is set
			// afterwards.
			if (_hasHadGlobalLayout || PagedViewModels == null)
			{
				var vm = ViewModel as DashboardViewModel;
				if (!vm.ViewDidBecomeVisible)
				{
					ShowDashboardAnimated();
				}

				vm.ViewDidBecomeVisible = true;

				// A screen name stored from a push notification is acted on once and then cleared,
				// so a later resume does not navigate again.
				if (!string.IsNullOrWhiteSpace(MyFirebaseMessagingService.PushNotificationNavigationScreenName))
				{
					NavigateFromPushNotificationMessage.OpenScreenIfAuthenticated(MyFirebaseMessagingService.PushNotificationNavigationScreenName, MyFirebaseMessagingService.PushNotificationNavigationAccountNumber, this);
					MyFirebaseMessagingService.PushNotificationNavigationScreenName = null;
				}
			}
		}

		/// <summary>
		/// One-shot handler: it marks the layout done, runs the visibility logic, and then
		/// unregisters itself until UpdatePages arms it again.
		/// </summary>
		public void OnGlobalLayout()
		{
			_hasHadGlobalLayout = true;
			ViewDidBecomeVisible();

			_containerLayout.ViewTreeObserver.RemoveOnGlobalLayoutListener(_globalLayoutListener);
		}

		private void SetSlidingPanelItems(IRaisableScrollViewItem[] items)
		{
			// Both helper counters are reset to 1 before each rebuild. The previous fragment array
			// is passed in and replaced by the result.
			FragmentHelper.ParentViewCount = 1;
			FragmentHelper.ViewCount = 1;

			_fragments = FragmentHelper.AddFragmentsToView(SupportFragmentManager, this,
				Resource.Id.cards_holder_layout, Array.ConvertAll(items,
					item => (IMvxViewModel)item), _fragments);
		}

		public override void OnConfigurationChanged(Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
			// Rebuilds the menu fragment and reloads the dashboard from cache, because the
			// activity is not recreated for these changes.
			SetupMenuFragment();

			(ViewModel as DashboardViewModel).RefreshDashboardFromCache();
		}

		protected override void OnPause()
		{
			(ViewModel as DashboardViewModel).ShouldDisplayFloatChat(false);

			base.OnPause();
			AppState.ActivityPaused(this);
			_gradientAnimationTimerTask.Pause();
		}

		private void DisplayAccountSwitcher()
		{
			if (!_accountSwitcherIsVisible)
			{
				// Guarded by _accountSwitcherIsVisible so a repeated request starts no second
				// animation.
				var alphaAnimation = new ViewAlphaAnimation(_accountSwitcherBackgroundView, true)
				{
					Duration = 300
				};

				// Places the switcher one layout height above its final spot before the layout is
				// made visible, so it slides in from the top.
				_accountSwitcher.TranslationY = -_accountSwitcherLayout.Height;
				_accountSwitcherLayout.Visibility = ViewStates.Visible;

				var slideAnimation = new AccountSwitcherSlideAnimation(_accountSwitcher, true)
				{
					Duration = 500
				};

				_accountSwitcher.StartAnimation(slideAnimation);
				_accountSwitcherBackgroundView.StartAnimation(alphaAnimation);

				_accountSwitcherIsVisible = true;
			}
		}

		/// <summary>
		/// The optional sender and arguments let this method serve both as the overlay's click
		/// handler and as a direct call.
		/// </summary>
		private void HideAccountSwitcher(object sender = null, EventArgs e = null)
		{
			if (_accountSwitcherIsVisible)
			{
				var slideAnimation = new AccountSwitcherSlideAnimation(_accountSwitcher, false)
				{
					Duration = 500
				};

				// The layout is hidden only when the slide-out finishes, so the animation stays
				// visible until it ends. The flag is cleared at once, though.
				slideAnimation.SetAnimationListener(new AnimationListener(new MvxCommand(() =>
				{
					_accountSwitcherLayout.Visibility = ViewStates.Gone;
				})));

				var alphaAnimation = new ViewAlphaAnimation(_accountSwitcherBackgroundView, false)
				{
					Duration = 300
				};


				_accountSwitcherBackgroundView.StartAnimation(alphaAnimation);
				_accountSwitcher.StartAnimation(slideAnimation);

				_accountSwitcherIsVisible = false;
			}
		}

		/// <summary>
		/// The pager fades in over 500 ms while the indicator fades over 1000 ms. Only after the
		/// pager fade ends do the title bar and scroll view become visible, slide in, and the panel
		/// collapse.
		/// </summary>
		private void ShowDashboardAnimated()
		{
			var dashAlphaAnimation = new ViewAlphaAnimation(_mainViewPager, true)
			{
				Duration = 500
			};

			var circleAlphaAnimation = new ViewAlphaAnimation(_circlePageIndicator, true)
			{
				Duration = 1000
			};

			dashAlphaAnimation.SetAnimationListener(new AnimationListener(new MvxCommand(() =>
			{
				var titleBarAnimation = new TitleBarSlideAnimation(_titleBar, true)
				{
					Duration = 500
				};

				var serviceTitleSlideUpAnimation = new SlidingUpPanelSlideAnimation(this, _scrollView, false)
				{
					Duration = 500
				};

				_titleBar.Visibility = ViewStates.Visible;
				_scrollView.Visibility = ViewStates.Visible;

				_titleBar.StartAnimation(titleBarAnimation);
				_scrollView.StartAnimation(serviceTitleSlideUpAnimation);

				_slidingUpPanelLayout.SetPanelState(SlidingUpPanelLayout.PanelState.Collapsed);
			})));

			// The panel must be visible before its contents animate in, because it starts
			// invisible in OnCreate.
			_slidingUpPanelLayout.Visibility = ViewStates.Visible;
			_mainViewPager.StartAnimation(dashAlphaAnimation);
			_circlePageIndicator.StartAnimation(circleAlphaAnimation);
		}

		/// <summary>
		/// Collapses the panel first, then starts all four 1000 ms hide animations together. Unlike
		/// the show path, no visibility flags are changed here.
		/// </summary>
		private void HideDashboardAnimated()
		{
			var circleIndicatorFadeout = new ViewAlphaAnimation(_circlePageIndicator, false)
			{
				Duration = 1000
			};
			var titleBarAnimation = new TitleBarSlideAnimation(_titleBar, false)
			{
				Duration = 1000
			};

			var dashFadeout = new ViewAlphaAnimation(_mainViewPager, false)
			{
				Duration = 1000
			};

			var serviceTitleSlideDownAnimation = new SlidingUpPanelSlideAnimation(this, _scrollView, true)
			{
				Duration = 1000
			};

			_slidingUpPanelLayout.SetPanelState(SlidingUpPanelLayout.PanelState.Collapsed);
			_titleBar.StartAnimation(titleBarAnimation);
			_scrollView.StartAnimation(serviceTitleSlideDownAnimation);
			_mainViewPager.StartAnimation(dashFadeout);
			_circlePageIndicator.StartAnimation(circleIndicatorFadeout);
		}

		protected override void OnDestroy()
		{
			// Unsubscribes each handler added in code, including the scroll-view touch handler
			// that PanelStateChanged may have left attached.
			_hamburgerMenuIcon.Click -= MenuButtonTapped;
			_slidingUpPanelLayout.PanelStateChanged -= PanelStateChanged;
			_slidingUpPanelLayout.PanelSlide -= PanelDidSlide;

			_accountSwitcherLayout.Click -= HideAccountSwitcher;
			_scrollView.Touch -= OnScrollViewTapped;
			base.OnDestroy();
		}

		/// <summary>
		/// Callers may run off the UI thread, as a Java timer task does, so the background change
		/// and its transition are posted to the UI thread.
		/// </summary>
		public void UpdateBackgroundGradient(TransitionDrawable drawable)
		{
			RunOnUiThread(() =>
			{
				_backgroundLayout.Background = drawable;
				drawable.StartTransition(NumberConstants.DashboardGradientTransition.DashboardGradientTransitionLengthInMilliseconds);
			});
		}
	}
}
