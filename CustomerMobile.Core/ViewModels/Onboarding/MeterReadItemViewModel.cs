/*
 * Backs one card in a meter-photo list: SetData fills it from a server entry, the user takes or
 * picks a photo, and the photo's bytes are uploaded to the card's upload URL while progress is
 * reported. ChangeState moves CardType between Initial, Uploading and Completed, and returning to
 * Initial clears progress and the image and cancels the upload service. When the stored image
 * changes, the card notifies a weakly held callback so a parent can re-check its state. SetData
 * must run before a photo is chosen, because UploadImage sends to the URL it stores.
 */
using System;
using CustomerMobile.Core.Models.Onboarding;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Onboarding
{
    public class MeterReadItemViewModel : MvxViewModel
    {
        readonly ILocalizableStringsService _localizableStringsService;
        readonly IOnboardingService _onboardingService;
        readonly ICameraService _cameraService;
        readonly IUploadFileService _uploadFileService;
        readonly IAlertService _alertService;

        /// <summary>
        /// Held weakly so the card does not keep its parent alive. The getter returns null when
        /// nothing was set, when null was set, or once the target has been collected.
        /// </summary>
        WeakReference<MeterReadItemViewModelCallBack> _callback;
        public MeterReadItemViewModelCallBack CallBack
        {
            get
            {
                if (_callback != null && _callback.TryGetTarget(out MeterReadItemViewModelCallBack target))
                {
                    return target;
                }
                return null;
            }
            set => _callback = new WeakReference<MeterReadItemViewModelCallBack>(value);
        }

        string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        string _meterNumberText;
        public string MeterNumberText
        {
            get => _meterNumberText;
            set
            {
                _meterNumberText = value;
                RaisePropertyChanged(() => MeterNumberText);
            }
        }

        string _browsePhotoText;
        public string BrowsePhotoText
        {
            get => _browsePhotoText;
            set
            {
                _browsePhotoText = value;
                RaisePropertyChanged(() => BrowsePhotoText);
            }
        }

        string _cancelButtonTitle;
        public string CancelButtonTitle
        {
            get => _cancelButtonTitle;
            set
            {
                _cancelButtonTitle = value;
                RaisePropertyChanged(() => CancelButtonTitle);
            }
        }

        string _meterSerialNo;
        public string MeterSerialNo
        {
            get => _meterSerialNo;
            set
            {
                _meterSerialNo = value;
                RaisePropertyChanged(() => MeterSerialNo);
            }
        }

        string _fileName;
        public string FileName
        {
            get => _fileName;
            set
            {
                _fileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        string _uploadUrl;
        public string UploadUrl
        {
            get => _uploadUrl;
            set
            {
                _uploadUrl = value;
                RaisePropertyChanged(() => UploadUrl);
            }
        }

        MeterReadCardType _cardType;
        public MeterReadCardType CardType
        {
            get => _cardType;
            set
            {
                _cardType = value;
                RaisePropertyChanged(() => CardType);
            }
        }

        int _uploadProgress;
        public int UploadProgress
        {
            get => _uploadProgress;
            set
            {
                _uploadProgress = value;
                RaisePropertyChanged(() => UploadProgress);
            }
        }

        IImage _uploadedImage;
        /// <summary>
        /// Holds an image only after a successful upload, and null after any reset to Initial; a
        /// parent can count non-null images as finished cards.
        /// </summary>
        public IImage UploadedImage
        {
            get => _uploadedImage;
            set
            {
                // The previous image's memory is freed before it is replaced, including when
                // ChangeState sets null, so the old object must not be used after the swap.
                if (_uploadedImage != null)
                {
                    _uploadedImage.FreeMemory();
                }
                _uploadedImage = value;
                // The callback runs on every assignment, including resets to null, so a parent can
                // disable its submit action again after a cancel.
                if (CallBack != null)
                {
                    CallBack.DidUploadImage();
                }
                RaisePropertyChanged(() => UploadedImage);
            }
        }

        /// <summary>
        /// A new command is built on each read; both photo commands pass UploadImage as the handler
        /// that receives the chosen image.
        /// </summary>
        public IMvxCommand SelectCameraCommand => new MvxCommand(() => _cameraService.TakePhoto(UploadImage));

        public IMvxCommand SelectPhotoCommand => new MvxCommand(() => _cameraService.PickPhoto(UploadImage));

        /// <summary>
        /// Cancelling goes through ChangeState, which also stops any running upload and frees the
        /// current image.
        /// </summary>
        public IMvxCommand CancelUploadCommand => new MvxCommand(() => ChangeState(MeterReadCardType.Initial));

        /// <summary>
        /// Switches to Uploading and sends the image bytes to the stored upload URL. The progress
        /// handler mirrors each value into UploadProgress. On error only an alert is shown, so the
        /// card stays in Uploading until the user cancels.
        /// </summary>
        public void UploadImage(IImage image)
        {
            ChangeState(MeterReadCardType.Uploading);
            _uploadFileService.Upload(_uploadUrl, image.GetImageBytes(), (progress) =>
            {
                UploadProgress = progress;
            }, (hasError) =>
            {
                if (hasError)
                {
                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), new MvxCommand(() =>
                    {

                    }));
                    return;
                }

                // The image is stored before the state becomes Completed, so the callback fires
                // while CardType still reads Uploading.
                UploadedImage = image;
                ChangeState(MeterReadCardType.Completed);
            });
        }

        /// <summary>
        /// Resets the card before anything else, so reused cards lose old progress and images. A
        /// null response leaves the texts from earlier calls unchanged.
        /// </summary>
        public void SetData(MeterByPhotosWebResponse meterByPhotos)
        {
            ChangeState(MeterReadCardType.Initial);

            if (meterByPhotos != null)
            {
                Title = meterByPhotos.Title;
                MeterSerialNo = meterByPhotos.MeterSerialNo;
                UploadUrl = meterByPhotos.UploadUrl;
                FileName = meterByPhotos.FileName;
            }
        }

        public MeterReadItemViewModel(ILocalizableStringsService localizableStringService, IOnboardingService onboardingService, ICameraService cameraService, IUploadFileService uploadFileService, IAlertService alertService)
        {
            _alertService = alertService;
            _localizableStringsService = localizableStringService;
            _onboardingService = onboardingService;
            _cameraService = cameraService;
            _uploadFileService = uploadFileService;
            // The fixed labels are looked up once from localized strings; only the per-meter
            // fields come from SetData.
            MeterNumberText = _localizableStringsService.GetStringForKey("MeterReadText");
            BrowsePhotoText = _localizableStringsService.GetStringForKey("MeterReadBrowsePhotoText");
            CancelButtonTitle = _localizableStringsService.GetStringForKey("MeterReadCancelButtonTitle");
        }

        /// <summary>
        /// Only Initial has side effects. Cancel is called on every reset, including the one at the
        /// start of SetData, whether or not an upload is running.
        /// </summary>
        void ChangeState(MeterReadCardType state)
        {
            CardType = state;
            if (state == MeterReadCardType.Initial)
            {
                UploadProgress = 0;
                UploadedImage = null;
                _uploadFileService.Cancel();
            }
        }
    }
}
