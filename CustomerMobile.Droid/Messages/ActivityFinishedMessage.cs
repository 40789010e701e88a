/*
 * Defines a messenger message that carries only its sender; subscribers through the MvvmCross
 * messenger react to its type alone.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using CustomerMobile.Droid.Services;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Droid.Messages
{
    public class ActivityFinishedMessage: MvxMessage
    {
        public ActivityFinishedMessage(object sender) : base(sender)
        {
        }
    }
}
