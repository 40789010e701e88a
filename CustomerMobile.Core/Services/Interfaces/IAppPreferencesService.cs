/*
 * String key-value store contract: Set saves a value under a key, and Get reads it back.
 */
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IAppPreferencesService {
        string Get(string key);
        void Set(string key, string value);
    }
}
