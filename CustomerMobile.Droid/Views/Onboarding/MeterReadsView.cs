/*
 * Hosts the onboarding meter-read screen: MvvmCross bindings in OnCreate push view-model values
 * into the setter properties here, which build one fragment per meter item, fill the HTML title
 * and address, and switch to the success panel. The activity also acts as the camera service for
 * those items. TakePhoto and ChoosePhoto store the caller's callbacks, get any missing runtime
 * permission first, then launch the camera or a document picker. OnActivityResult hands the
 * resulting image back through the stored callbacks.
 */
using Android;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Views;
using AndroidX.Fragment.App;
using CustomerMobile.Core.Models.Onboarding;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Services;
using CustomerMobile.Droid.Views.Base;
using CustomerMobile.Droid.Views.Onboarding.ViewHolders;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace CustomerMobile.Droid.Views.Onboarding
{
    /// <summary>
    /// Locked to portrait, so rotation does not recreate the activity and rebuild the fragments.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        Theme = "@style/ActionBarActivityTheme")]
    public class MeterReadsView : BaseModalActionBarActivity, IAndroidCameraService
    {
        /// <summary>
        /// Built in OnCreate before any binding is applied, because every bound setter below reads
        /// its views.
        /// </summary>
        MeterReadMainViewHolder MeterReadMainViewHolder;
        /// <summary>
        /// Keeps the fragments added by the last load, so the next load can remove them before
        /// adding new ones.
        /// </summary>
        private List<Fragment> Fragments;
        private MeterReadItemViewModel[] _viewModels;
        private bool _isLoading;
        private MeterReadScreenType _meterReadScreenType;
        private string _titleHtmlText;
        private string _addressHtmlText;
        /// <summary>
        /// The callbacks from the latest TakePhoto or ChoosePhoto call; a newer call replaces those
        /// of an earlier one.
        /// </summary>
        private OnBitmapCaptureFailure OnBitmapCaptureFailure;
        private OnBitmapCaptureSuccess OnBitmapCaptureSuccess;
        /// <summary>
        /// Activity-result codes. REQUEST_EXTERNAL_STORAGE below shares the value 1, but permission
        /// results arrive through a separate callback, so the two do not clash.
        /// </summary>
        private const int REQUEST_CAPTURE_IMAGE = 1;
        private const int REQUEST_PICK_IMAGE = 2;
        private CameraImageFile _photoFile;
        private const int REQUEST_CAMERA = 22;
        private const int REQUEST_EXTERNAL_STORAGE = 1;
        private string[] PERMISSIONS_CAMERA = { Manifest.Permission.Camera };
        private string[] PERMISSIONS_STORAGE = { Manifest.Permission.ReadExternalStorage };
        /// <summary>
        /// Each assignment from the binding rebuilds every meter fragment.
        /// </summary>
        public MeterReadItemViewModel[] ViewModels
        {
            get => _viewModels;
            set
            {
                _viewModels = value;
                LoadMeterViewItems();
            }
        }

        /// <summary>
        /// Only the false case changes the UI by showing the meters container; setting true leaves
        /// visibility as it is.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                if (!_isLoading)
                {
                    MeterReadMainViewHolder.MetersContainerView.Visibility = ViewStates.Visible;
                }
            }
        }

        public MeterReadScreenType MeterReadScreenType
        {
            get => _meterReadScreenType;
            set
            {
                _meterReadScreenType = value;
                // Runs on every assignment, including the first value pushed when the bindings are
                // applied.
                ToogleScreen();
            }
        }

        public string TitleHtmlText
        {
            get => _titleHtmlText;
            set {
                _titleHtmlText = value;
                // A null value is stored but leaves the text view's current contents as they are.
                if (value == null)
                {
                    return;
                }
                HtmlTextViewHelper.SetHtmlString(MeterReadMainViewHolder.TitleTextView,
                    value,
                    new MvxCommand<string>((string linkText) =>
                    {
                        (ViewModel as MeterReadsViewModel).PerformHtmlAction(linkText);
                    }));
            }
        }

        public string AddressHtmlText
        {
            get => _addressHtmlText;
            set
            {
                _addressHtmlText = value;
                // Same pattern as TitleHtmlText, applied to the address view.
                if (value == null)
                {
                    return;
                }
                HtmlTextViewHelper.SetHtmlString(MeterReadMainViewHolder.AddressTextView,
                    value,
                    new MvxCommand<string>((string linkText) =>
                    {
                        (ViewModel as MeterReadsViewModel).PerformHtmlAction(linkText);
                    }));
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MeterReadMainViewHolder = new MeterReadMainViewHolder(this);
            SetUpActionBar();
            SetUpBackButton(false, false);
            // Installs a VM policy built with no options, replacing any StrictMode VM checks
            // already set for the process.
            var builder = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(builder.Build());
            Fragments = new List<Fragment>();
			
            _selectButton = MeterReadMainViewHolder.SubmitButton;

            // Applying the set below also pushes the current view-model values, so the setters
            // above run during OnCreate.
            var set = this.CreateBindingSet<MeterReadsView, MeterReadsViewModel>();
            set.Bind(this).For(v => v.TitleHtmlText).To(vm => vm.SubTitle);
            set.Bind(this).For(v => v.AddressHtmlText).To(vm => vm.Address);
            set.Bind(this).For(v => v.ViewModels).To(vm => vm.MeterReadItems);
            set.Bind(this).For(v => v.IsLoading).To(vm => vm.IsLoading);
            set.Bind(this).For(v => v.IsSubmitButtonEnabled).To(vm => vm.IsSubmitButtonEnabled);
            set.Bind(MeterReadMainViewHolder.SubmitButton).For(v => v.Text).To(vm => vm.SubmitButtonText);
            set.Bind(MeterReadMainViewHolder.SuccessViewHolder.ConfirmationTextView).For(v => v.Text).To(vm => vm.ConfirmationText);
            set.Bind(MeterReadMainViewHolder.SubmitButton).For("Click").To(vm => vm.SubmitCommand);
            set.Bind(this).For(v => v.MeterReadScreenType).To(vm => vm.MeterReadScreenType);
            set.Apply();
        }

        /// <summary>
        /// Fragment transactions committed with Commit run later, not inline, so each removal and
        /// addition takes effect afterward in the order committed.
        /// </summary>
        private void LoadMeterViewItems()
        {
            foreach (var item in Fragments)
            {
                SupportFragmentManager.BeginTransaction().Remove(item).Commit();
            }
            Fragments = new List<Fragment>();
            int iteratorIndex = 0;
            foreach (var item in ViewModels)
            {
                // The fragment class is resolved by name from the item view model and must be a
                // MeterReadItemView, or the cast throws.
                string viewName = CustomerMobile.Core.Utilities.ViewModelToViewNameConverter.GetName(item);
                var view = (MeterReadItemView)SupportFragmentManager.FragmentFactory.Instantiate(
                        ClassLoader,
                        viewName);
                view.DataContext = item;
                Fragments.Add(view);
                FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                // Fragments are tagged in list order, for example fragment_0, fragment_1 and
                // fragment_2 for three meters.
                transaction.Add(Resource.Id.container, view, "fragment_" + iteratorIndex);
                transaction.Commit();
                iteratorIndex++;
            }
        }

        /// <summary>
        /// When a permission request is sent, the camera opens only after the user grants it in
        /// OnRequestPermissionsResult.
        /// </summary>
        public void TakePhoto(OnBitmapCaptureSuccess success, OnBitmapCaptureFailure failure)
        {
            OnBitmapCaptureSuccess = success;
            OnBitmapCaptureFailure = failure;
            if (!RequestCameraPermissions())
            {
                OpenDeviceCamera();
            }
        }

        /// <summary>
        /// Same flow as TakePhoto, with the storage permission and the document picker.
        /// </summary>
        public void ChoosePhoto(OnBitmapCaptureSuccess success, OnBitmapCaptureFailure failure)
        {
            OnBitmapCaptureSuccess = success;
            OnBitmapCaptureFailure = failure;
            if (!RequestStoragePermissions())
            {
                OpenImagePicker();
            }
        }

        /// <summary>
        /// Only Success changes the layout: it shows the confirmation panel and detaches the meters
        /// container from its parent. Form and Refreshing leave the screen unchanged.
        /// </summary>
        private void ToogleScreen()
        {
            switch (MeterReadScreenType)
            {
                case MeterReadScreenType.Success:
                    MeterReadMainViewHolder.SuccessViewHolder.Container.Visibility = ViewStates.Visible;
                    ((ViewGroup) MeterReadMainViewHolder.MetersContainerView.Parent).RemoveView(MeterReadMainViewHolder.MetersContainerView);
                    break;
                case MeterReadScreenType.Form:
                    break;
                case MeterReadScreenType.Refreshing:
                    break;
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Callbacks are read with no-op fallbacks, so a result that arrives with no stored
            // callback is dropped quietly.
            OnBitmapCaptureSuccess onSuccess = GetOnBitmapCaptureSuccessOrDefault();
            OnBitmapCaptureFailure onFailure = GetOnBitmapCaptureFailureOrDefault();
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == REQUEST_CAPTURE_IMAGE || requestCode == REQUEST_PICK_IMAGE)
            {
                // A cancelled capture or pick invokes neither callback.
                if (resultCode == Result.Ok)
                {
                    try
                    {
                        if (requestCode == REQUEST_CAPTURE_IMAGE)
                        {
                            // The callback gets the file before its original is deleted, so it
                            // must finish reading the image during this call.
                            onSuccess.Invoke(_photoFile);
                            _photoFile.OriginalFile.Delete();
                            _photoFile = null;
                        }
                        else
                        {
                            // The picked document's content URI is wrapped for the callback.
                            onSuccess.Invoke(new MediaImageFile(this, data.Data));
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Exceptions thrown by the success callback or by the file delete also end
                        // up here.
                        onFailure.Invoke(e);
                    }
                }
            }
        }

        private OnBitmapCaptureSuccess GetOnBitmapCaptureSuccessOrDefault()
        {
            return OnBitmapCaptureSuccess ?? (image => { });
        }

        private OnBitmapCaptureFailure GetOnBitmapCaptureFailureOrDefault()
        {
            return OnBitmapCaptureFailure ?? (error => { });
        }
        /// <summary>
        /// True when the device API level is above 22; the same constant doubles as the camera
        /// permission request code.
        /// </summary>
        private bool ShouldAskPermission()
        {
            return (int)Build.VERSION.SdkInt > REQUEST_CAMERA;
        }
        /// <summary>
        /// Returns false on the first permission that is not granted. An empty array counts as
        /// granted.
        /// </summary>
        private bool IsPermissionGranted(string[] permissions)
        {
            foreach (string permission in permissions)
            {
                if (CheckSelfPermission(permission) != Permission.Granted)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns true only when a request was sent. False means the camera permission is already
        /// held and the caller may open the camera at once.
        /// </summary>
        public bool RequestCameraPermissions()
        {
            if (IsPermissionGranted(PERMISSIONS_CAMERA))
            {
                return false;
            }
            RequestPermissions(PERMISSIONS_CAMERA, REQUEST_CAMERA);
            return true;
        }
        /// <summary>
        /// Also returns false without asking when ShouldAskPermission is false, so the picker opens
        /// directly.
        /// </summary>
        public bool RequestStoragePermissions()
        {
            if (!ShouldAskPermission())
            {
                return false;
            }
            if (IsPermissionGranted(PERMISSIONS_STORAGE))
            {
                return false;
            }
            RequestPermissions(PERMISSIONS_STORAGE, REQUEST_EXTERNAL_STORAGE);
            return true;
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // An empty result array carries no decision, so nothing is opened.
            if (grantResults == null || grantResults.Length == 0)
            {
                return;
            }
            // Only the first grant result is checked, since each request asks for a single
            // permission. A denial opens nothing and invokes no callback.
            switch (requestCode)
            {
                case REQUEST_EXTERNAL_STORAGE:
                    if (grantResults[0] == Permission.Granted)
                    {
                        OpenImagePicker();
                    }
                    break;
                case REQUEST_CAMERA:
                    if(grantResults[0] == Permission.Granted)
                    {
                        OpenDeviceCamera();
                    }
                    break;
            }
        }

        private void OpenImagePicker()
        {
            // Opens documents with an image MIME type through a chooser; the result returns under
            // REQUEST_PICK_IMAGE.
            Intent intent = new Intent();
            intent.SetAction(Intent.ActionOpenDocument);
            intent.AddCategory(Intent.CategoryOpenable);
            intent.SetType("image/*");
            StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), REQUEST_PICK_IMAGE);
        }

        private void OpenDeviceCamera()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            // Grants read access to the URI passed to the camera app.
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            // When no app can handle image capture, nothing launches and no callback is invoked.
            if (intent.ResolveActivity(PackageManager) != null)
            {
                try
                {
                    // The full-size photo is written to this file's URI through ExtraOutput.
                    // OnActivityResult then reads and deletes it.
                    _photoFile = new CameraImageFile(ApplicationContext);
                    intent.PutExtra(MediaStore.ExtraOutput, _photoFile.GetIntentUri());
                    StartActivityForResult(intent, REQUEST_CAPTURE_IMAGE);
                }
                catch (System.Exception error)
                {
                    // A failure while creating the file or starting the camera goes to the failure
                    // callback, or to a no-op when none is stored.
                    GetOnBitmapCaptureFailureOrDefault().Invoke(error);
                }
            }
        }
    }
}
