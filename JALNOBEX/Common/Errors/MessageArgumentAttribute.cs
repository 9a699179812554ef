/*
 * Attribute carrying one message argument's order index, name and type as plain settable values,
 * stored unchecked; several may decorate the same target.
 */
namespace JALNOBEX.Common.Errors
{
    using System;

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class MessageArgumentAttribute : Attribute
	{
		public int OrderIndex { get; set; }

		public string Name { get; set; }

		public string Type { get; set; }

		public MessageArgumentAttribute(int orderIndex, string name, string type)
		{
			this.OrderIndex = orderIndex;
			this.Name = name;
			this.Type = type;
		}
	}
}
