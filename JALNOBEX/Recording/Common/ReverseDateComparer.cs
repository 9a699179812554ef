/*
 * Gives DateComparer's order reversed by passing it the arguments swapped, so higher ids and later
 * dates sort first.
 */
using System.Collections.Generic;


namespace JALNOBEX.Recording.Common
{
    public class ReverseDateComparer : IComparer<string>
    {
        private DateComparer _comparer;

        public ReverseDateComparer()
        {
            _comparer = new DateComparer();
        }

        public int Compare(string x, string y)
        {
            return _comparer.Compare(y, x);
        }
    }
}
