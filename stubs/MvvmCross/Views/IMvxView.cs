// Stand-in for MvvmCross.Views.IMvxView and MvvmCross.Base.IMvxDataConsumer (MvvmCross 6.x), MvvmCross.IoC's
// MvxPropertyInjector and the MvvmCross.Presenters.Attributes namespace (the Droid only imports it).
using MvvmCross.ViewModels;

namespace MvvmCross.Base
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }
}

namespace MvvmCross.Views
{
    public interface IMvxView : MvvmCross.Base.IMvxDataConsumer
    {
        IMvxViewModel ViewModel { get; set; }
    }
}

namespace MvvmCross.IoC
{
    public class MvxPropertyInjector
    {
    }
}

namespace MvvmCross.Presenters.Attributes
{
    public abstract class MvxBasePresentationAttribute : System.Attribute
    {
    }
}
