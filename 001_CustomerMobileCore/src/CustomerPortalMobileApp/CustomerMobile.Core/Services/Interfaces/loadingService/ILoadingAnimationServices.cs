using MvvmCross.Plugin;

namespace  CustomerMobile.Core.Services.Interfaces
{
    public interface ILoadingAnimationService {
        void SetLoadingMessage(string message);
        void Start(string loadingMessage, bool delay = false, bool isDarkTheme = false);
        void SetLoadDelay(int newDelay);
        void Stop();
    }
}
