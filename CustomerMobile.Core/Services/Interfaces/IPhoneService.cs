/*
 * Places a call to the given phone number string.
 */
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IPhoneService {
        void Call(string phoneNumber);
    }
}
