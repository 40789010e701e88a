/*
 * Looks up a localised string by its key.
 */
namespace CustomerMobile.Core.Services.Interfaces {
    public interface ILocalizableStringsService {
        string GetStringForKey(string key);
    }
}
