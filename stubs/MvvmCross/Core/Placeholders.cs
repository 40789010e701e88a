// Stand-in for the MvvmCross.Base and MvvmCross.Logging namespaces (MvvmCross 6.x): the app only imports them.
namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
    }
}

namespace MvvmCross.Logging
{
    public interface IMvxLog
    {
    }
}
