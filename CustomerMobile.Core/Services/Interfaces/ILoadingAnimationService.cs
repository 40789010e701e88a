/*
 * Loading indicator contract: Start takes a message and eight flags, each false by default except
 * isOpaque, and Stop ends the indicator.
 */
using MvvmCross.Plugin;

namespace  CustomerMobile.Core.Services.Interfaces
{
    public interface ILoadingAnimationService {
        void SetLoadingMessage(string message);
        void Start(string loadingMessage, bool delay = false, bool isDarkTheme = false, bool isOverlay = false, bool isOpaque = true, bool shouldAllowInteraction = false, bool overrideIfAlreadyRunning = false, bool topHalfOfScreen = false, bool showCancelButton = false);
        void SetLoadDelay(int newDelay);
        void Stop();
    }
}
