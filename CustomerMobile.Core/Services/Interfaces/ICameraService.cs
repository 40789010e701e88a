/*
 * Camera contract: neither method returns a value, and the chosen image arrives through an
 * OnImageSelectedHandler callback.
 */
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.Services.Interfaces {
    public interface ICameraService {
        void TakePhoto(OnImageSelectedHandler handler);
        void PickPhoto(OnImageSelectedHandler handler);
    }
}
