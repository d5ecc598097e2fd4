/*
 * Request to use the disguise named by its definition name.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UseDisguiseReq)]
	[MessagePackObject]
	public struct UseDisguiseReqMsg
	{
		[Key(0)]
		public string DefineName;
	}
}
