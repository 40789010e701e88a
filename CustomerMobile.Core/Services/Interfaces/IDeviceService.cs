/*
 * Contract that exposes a device id and a platform name as strings.
 */
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IDeviceService {
        string GetDeviceId();
        string GetPlatform();
    }
}
