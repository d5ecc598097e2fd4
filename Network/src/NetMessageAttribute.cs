/*
 * Tags a struct as a network message with a numeric id that defaults to 0.
 */
using System;

namespace Network
{
    [AttributeUsage(AttributeTargets.Struct)]
	public class NetMessageAttribute : Attribute
	{
		public ushort Id { get; private set; }
		
		public NetMessageAttribute(ushort id = 0)
		{
			Id = id;
		}
	}
}
