/*
 * Holds one column mapping: a source column name, a target column name and an optional converter
 * for its values.
 */
using System;

namespace JALNOBEX.DAL.Common
{
	public class ColumnsMap
	{
		public readonly string fromColumn;
		public readonly string toColumn;
		public readonly Func<object, object> convert;

		public ColumnsMap(string fromColumn, string toColumn, Func<object, object> convert = null)
		{
			this.fromColumn = fromColumn;
			this.toColumn = toColumn;
			this.convert = convert;
		}

		/// <summary>
		/// Leaves the source column null.
		/// </summary>
		public ColumnsMap(string column, Func<object, object> convert)
			: this(null, column, convert)
		{
		}
	}
}
