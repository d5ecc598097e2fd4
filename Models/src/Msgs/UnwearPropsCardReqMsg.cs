/*
 * Request to take off a props card, named by its definition, from the suit at a given index.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UnwearPropsCardReq)]
	[MessagePackObject]
	public struct UnwearPropsCardReqMsg
	{
		[Key(0)]
		public string DefineName;//NameAttribute

		[Key(1)]
		public int SuitIndex;//套装索引
	}
}
