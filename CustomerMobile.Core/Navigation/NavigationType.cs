/*
 * Navigation styles, valued from Push as 0 to NewTask as 6.
 */
namespace CustomerMobile.Core.Navigation {
    public enum NavigationType {
        Push,
        Modal,
        Custom,
        Root,
        ModalPresentationStyleFullScreen,
        None,
        NewTask
    }
}
