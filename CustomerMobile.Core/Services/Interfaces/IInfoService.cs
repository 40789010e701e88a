/*
 * Exposes the app version code and version string, both read-only.
 */
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IInfoService
    {
        string AppVersionCode { get; }
        string AppVersionString { get;  }
    }
}
