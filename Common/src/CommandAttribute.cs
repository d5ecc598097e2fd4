/*
 * Tags a struct as a command with a ushort id, which is 0 when omitted.
 */
using System;

namespace Common
{
	[AttributeUsage(AttributeTargets.Struct)]
	public class CommandAttribute : Attribute
	{
		public ushort Id { get; private set; }
		public CommandAttribute(ushort id = 0)
		{
			Id = id;
		}
	}
}
