/*
 * Lets any item appear in a picker by exposing a read-only Name.
 */
namespace CustomerMobile.Core.Models {
    public interface IPickerItem {
        string Name { get; }
    }
}
