/*
 * String store keyed by name, with calls to store, read and delete a value.
 */
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface ISecureStorageService {
        void Store(string key, string value);
        void Delete(string key);
        string GetValue(string key);
    }
}
