/*
 * Orders names like "<id>.<date>..." by the unsigned integer before the first dot, then by the
 * text after it parsed with FilesUtils.DateFormat in the invariant culture. Any later
 * dot-separated parts are ignored.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Recording.Common.Files;

namespace JALNOBEX.Recording.Common
{
    public class DateComparer : IComparer<string>
    {
        #region IComparer<string> Members

        public int Compare(string x, string y)
        {

            string[] xs = x.Split(new[] { '.' });
            string[] ys = y.Split(new[] { '.' });

            ulong id1 = ulong.Parse(xs[0]);
            ulong id2 = ulong.Parse(ys[0]);

            // Ids compare as numbers, so "9.x" sorts before "10.y". Dates are parsed only when the
            // ids are equal.
            int idComapre = id1.CompareTo(id2);
            if (idComapre != 0)
                return idComapre;

            DateTime d1 = DateTime.ParseExact(xs[1], FilesUtils.DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
            DateTime d2 = DateTime.ParseExact(ys[1], FilesUtils.DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);

            return d1.CompareTo(d2);

        }

        #endregion
    }
}
