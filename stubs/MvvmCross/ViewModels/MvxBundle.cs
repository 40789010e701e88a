// Stand-in for MvvmCross.ViewModels bundles and presentation hints (MvvmCross 6.x).
using System.Collections.Generic;

namespace MvvmCross.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle() : this(new Dictionary<string, string>())
        {
        }

        public MvxBundle(IDictionary<string, string> data)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }
    }

    public class MvxPresentationHint
    {
        public MvxPresentationHint() : this(new MvxBundle())
        {
        }

        public MvxPresentationHint(MvxBundle body)
        {
            Body = body ?? new MvxBundle();
        }

        public MvxPresentationHint(IDictionary<string, string> hints) : this(new MvxBundle(hints))
        {
        }

        public MvxBundle Body { get; }
    }

    /// <summary>
    /// Only the constructors of ObservableCollection; MvvmCross's class also adds range methods
    /// such as AddRange, which this stub lacks.
    /// </summary>
    public class MvxObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        public MvxObservableCollection()
        {
        }

        public MvxObservableCollection(IEnumerable<T> items) : base(items)
        {
        }
    }
}
