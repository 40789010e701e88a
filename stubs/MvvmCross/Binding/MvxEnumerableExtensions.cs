// Stand-in for MvvmCross.Binding.Extensions.MvxEnumerableExtensions (MvvmCross 6.x).
using System.Collections;

namespace MvvmCross.Binding.Extensions
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable enumerable)
        {
            var count = 0;
            if (enumerable != null)
                foreach (var _ in enumerable) count++;
            return count;
        }

        public static object ElementAt(this IEnumerable items, int position)
        {
            foreach (var item in items)
                if (position-- == 0) return item;
            return null;
        }

        public static int GetPosition(this IEnumerable items, object item)
        {
            var position = 0;
            foreach (var candidate in items)
            {
                if (Equals(candidate, item)) return position;
                position++;
            }
            return -1;
        }
    }
}
