/*
 * Shows one meter-read card as a fragment and keeps it in step with a MeterReadItemViewModel.
 * OnCreateView builds the card's widgets through MeterReadCardViewHolder, binds them and three of
 * the fragment's own properties to the view model, and returns the card root. When a bound value
 * changes, the CardType, SelectedImage and BrowseText setters write straight into the holder's
 * views. The holder therefore has to exist before the bindings are applied. CardType chooses which
 * of the three sub-panels is shown: choosing a photo, previewing it, or uploading it.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Onboarding.ViewHolders;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using CustomerMobile.Core.Models.Onboarding;
using CustomerMobile.Core.Services.Interfaces;
using System;

namespace CustomerMobile.Droid.Views.Onboarding
{
    /// <summary>
    /// Registered with the Android runtime under this name so the Java side can refer to the
    /// fragment.
    /// </summary>
    [Register ("MeterReadItemView")]
    public class MeterReadItemView : MvxFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        public MeterReadItemView () { }
        /// <summary>
        /// Null until OnCreateView runs; the property setters below dereference it.
        /// </summary>
        MeterReadCardViewHolder CardViewHolder;
        MeterReadCardType _cardType;
        IImage _selectedImage;
        string _browseText;

        public void OnGlobalLayout () { }

        /// <summary>
        /// Each assignment, even of an unchanged value, re-applies the panel visibility.
        /// </summary>
        public MeterReadCardType CardType
        {
            get { return _cardType; }
            set { _cardType = value; UpdateCardView (); }
        }

        /// <summary>
        /// Each assignment refreshes the preview; null clears it.
        /// </summary>
        public IImage SelectedImage
        {
            get { return _selectedImage; }
            set { _selectedImage = value; UpdateImage (); }
        }

        public string BrowseText
        {
            get { return _browseText; }
            // A null value is stored but leaves the text view as it was. Otherwise the text is
            // rendered as HTML, and tapping any link in it runs SelectPhotoCommand whatever the
            // link's text, since the handler ignores its argument.
            set
            {
                _browseText = value;
                if (value == null)
                {
                    return;
                }

                HtmlTextViewHelper.SetHtmlString (CardViewHolder.MeterReadSelectImageViewHolder.BrowsePhotoTextView, value, new MvvmCross.Commands.MvxCommand<string>((linkText) =>
                {
                    (ViewModel as MeterReadItemViewModel).SelectPhotoCommand.Execute ();
                }));
            }
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Sets up the binding context from the inflater, which CreateBindingSet below relies
            // on.
            this.EnsureBindingContextIsSet (inflater);

            CardViewHolder = new MeterReadCardViewHolder (inflater, container);

            var set = this.CreateBindingSet<MeterReadItemView, MeterReadItemViewModel> ();
            _ = set.Bind (CardViewHolder.MeterIdTextView).To (vm => vm.MeterSerialNo);
            _ = set.Bind (CardViewHolder.MeterIdTitleTextView).To (vm => vm.MeterNumberText);

            // These bind the view model to the fragment's own properties, so their setters run on
            // every change from the view model.
            _ = set.Bind (this).For (v => v.BrowseText).To (vm => vm.BrowsePhotoText);
            _ = set.Bind (this).For (v => v.CardType).To (vm => vm.CardType);

            // The camera icon runs SelectCameraCommand, while the link in the browse text runs
            // SelectPhotoCommand.
            _ = set.Bind (CardViewHolder.MeterReadSelectImageViewHolder.BrowsePhotoButton).For ("Click").To (vm => vm.SelectCameraCommand);

            _ = set.Bind (CardViewHolder.MeterReadUploadImageViewHolder.CancelUploadButton).For (v => v.Text).To (vm => vm.CancelButtonTitle);
            _ = set.Bind (CardViewHolder.MeterReadUploadImageViewHolder.CancelUploadButton).For ("Click").To (vm => vm.CancelUploadCommand);
            _ = set.Bind (CardViewHolder.MeterReadUploadImageViewHolder.FileNameUploadTextView).To (vm => vm.FileName);
            _ = set.Bind (CardViewHolder.MeterReadUploadImageViewHolder.ProgressBar).For (v => v.Progress).To (vm => vm.UploadProgress);

            // The close button and the cancel-upload button run the same command.
            _ = set.Bind (CardViewHolder.CloseButton).For ("Click").To (vm => vm.CancelUploadCommand);
            _ = set.Bind (this).For (v => v.SelectedImage).To (vm => vm.UploadedImage);

            // Applying pushes the current view-model values into the setters above, which is why
            // CardViewHolder is assigned first.
            set.Apply ();
            return CardViewHolder.MainView;
        }

        /// <summary>
        /// Shows exactly one of the three panel containers. The close button is shown only in
        /// Selected. For example, Selected shows the preview panel and the close button and hides
        /// the other two panels. Any value other than Upload or Selected falls to the default, the
        /// choose-photo panel.
        /// </summary>
        void UpdateCardView ()
        {
            switch (CardType)
            {
                case MeterReadCardType.Upload:
                    CardViewHolder.MeterReadUploadImageViewHolder.container.Visibility = ViewStates.Visible;
                    CardViewHolder.MeterReadSelectedImageViewHolder.container.Visibility = ViewStates.Gone;
                    CardViewHolder.MeterReadSelectImageViewHolder.container.Visibility = ViewStates.Gone;
                    CardViewHolder.CloseButton.Visibility = ViewStates.Gone;
                    break;
                case MeterReadCardType.Selected:
                    CardViewHolder.MeterReadUploadImageViewHolder.container.Visibility = ViewStates.Gone;
                    CardViewHolder.MeterReadSelectedImageViewHolder.container.Visibility = ViewStates.Visible;
                    CardViewHolder.MeterReadSelectImageViewHolder.container.Visibility = ViewStates.Gone;
                    CardViewHolder.CloseButton.Visibility = ViewStates.Visible;
                    break;
                default:
                    CardViewHolder.MeterReadUploadImageViewHolder.container.Visibility = ViewStates.Gone;
                    CardViewHolder.MeterReadSelectedImageViewHolder.container.Visibility = ViewStates.Gone;
                    CardViewHolder.MeterReadSelectImageViewHolder.container.Visibility = ViewStates.Visible;
                    CardViewHolder.CloseButton.Visibility = ViewStates.Gone;
                    break;
            }
        }

        void UpdateImage ()
        {
            if (SelectedImage != null)
            {
                // The platform image object from GetImage is cast to an Android Bitmap for the
                // ImageView.
                Bitmap image = (Bitmap)SelectedImage.GetImage ();
                CardViewHolder.MeterReadSelectedImageViewHolder.SelectedImage.SetImageBitmap (image);
                return;
            }
            CardViewHolder.MeterReadSelectedImageViewHolder.SelectedImage.SetImageBitmap (null);
        }
    }
}
