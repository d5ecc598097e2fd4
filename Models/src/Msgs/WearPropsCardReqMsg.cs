/*
 * Request to wear a props card, named by its definition, at a given suit index and slot index.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.WearPropsCardReq)]
	[MessagePackObject]
	public struct WearPropsCardReqMsg
	{
		[Key(0)]
		public string DefineName;//NameAttribute
		
		[Key(1)]
		public int SuitIndex;//套装索引

		[Key(2)]
		public int SlotIndex;//槽索引
	}
}
