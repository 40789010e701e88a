/*
 * Creates MvvmCross fragments from view models and swaps them into a container in one fragment
 * transaction. Two static counters, shared across calls, hand out layout ids to tracking parents
 * and a container id to tracking fragments.
 */
using System.Collections.Generic;

using AndroidX.Fragment.App;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Droid.Views.Controls;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using Java.Lang;

namespace CustomerMobile.Droid.Helpers
{
    public class FragmentHelper
    {
        public static int ParentViewCount = 0;
        public static int ViewCount = 0;

        public static MvxFragment[] AddFragmentsToView(FragmentManager fragmentManager, Android.Content.Context context, int fragmentsContainerId, IMvxViewModel[] viewModelsToAdd, MvxFragment[] fragmentsToRemove)
        {
            var containerId = fragmentsContainerId;
            var position = 0;
            var transaction = fragmentManager.BeginTransaction();
            
            if (fragmentsToRemove != null)
            {
                foreach (var fragment in fragmentsToRemove)
                {
                    transaction.Remove(fragment);
                }
            }

            var result = new List<MvxFragment>();
            bool trackingFragmentAdded = false;

            foreach (var viewModel in viewModelsToAdd)
            {
                var className = ViewModelToViewNameConverter.GetName(viewModel);
                var fragment = (MvxFragment)fragmentManager.FragmentFactory.Instantiate(context.ClassLoader, className);
                fragment.DataContext = viewModel;
                // A fragment that implements both interfaces is handled only as a parent. Each
                // parent takes the next ParentViewCount as its LayoutId.
                if (fragment is ITrackingFragmentParent) //Add the parent for the tracking as a separate view control
                {
                    (fragment as ITrackingFragmentParent).LayoutId = ParentViewCount;
                    ParentViewCount++;
                }
                else if (fragment is ITrackingFragment)
                {
                    trackingFragmentAdded = true;
                    // containerId is never reset, so this container id also applies to every later
                    // fragment in the same call.
                    containerId = ViewCount;
                }
                result.Add(fragment);
                // The tag joins the class name, the position and ViewCount; for example,
                // "BillView", 2 and 3 give "BillView23".
                var addtionalId = string.Format("{0}{1}{2}", className, position, ViewCount);
                transaction.Add(containerId, fragment, addtionalId);
                position++;
            }

            if (trackingFragmentAdded)
            {
                // Incremented once per call, however many tracking fragments were added.
                ViewCount++;
            }

            // Committing with state loss allowed avoids an exception when the host state is
            // already saved, but the change may not survive restoration.
            transaction.CommitAllowingStateLoss();
            return result.ToArray();            
        }
    }
}
