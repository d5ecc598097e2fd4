/*
 * Request to take an achievement award, named by its definition name.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeAchievementAwardReq)]
	[MessagePackObject]
	public struct TakeAchievementAwardReqMsg
	{
		[Key(0)]
		public string DefineName;//NameAttribute
	}
}
