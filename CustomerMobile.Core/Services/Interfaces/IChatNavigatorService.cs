/*
 * Contract for showing, maximising, minimising and closing chat, and for turning a floating chat
 * element on or off.
 */
namespace CustomerMobile.Core.Services.Interfaces {
    public interface IChatNavigatorService {
        void Show();
        void MaximiseChat();
        void Close();
        void Minimise();
        void ShouldDisplayFloatChat(bool shouldDisplay);
    }
}
