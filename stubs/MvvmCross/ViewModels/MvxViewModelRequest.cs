// Stand-in for MvvmCross.ViewModels.MvxViewModelRequest (MvvmCross 6.x): what navigation hands to the view presenter.
using System;
using System.Collections.Generic;

namespace MvvmCross.ViewModels
{
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest()
        {
        }

        /// <summary>
        /// Here the second argument fills PresentationValues; in MvvmCross the second argument is
        /// the parameter bundle and the presentation bundle comes third.
        /// </summary>
        public MvxViewModelRequest(Type viewModelType, IMvxBundle presentationBundle = null)
        {
            ViewModelType = viewModelType;
            PresentationValues = presentationBundle?.Data;
        }

        public Type ViewModelType { get; set; }
        public IDictionary<string, string> PresentationValues { get; set; }
    }

    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance, IMvxBundle presentationBundle = null)
            : base(viewModelInstance.GetType(), presentationBundle)
        {
            ViewModelInstance = viewModelInstance;
        }

        public IMvxViewModel ViewModelInstance { get; set; }
    }
}
