// Stand-in for MvvmCross.Platforms.Android.Binding.BindingContext (MvvmCross 6.x/7.x): the Android binding context,
// a plain binding context that also carries the layout-inflater holder; and the MvvmCross.Platforms.Android.Binding(.Views)
// namespaces that the Droid imports.
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null) : base(source)
        {
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

    }
}

namespace MvvmCross.Platforms.Android.Binding
{
    public static class MvxAndroidPropertyBinding
    {
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxLayoutInflater
    {
    }
}
