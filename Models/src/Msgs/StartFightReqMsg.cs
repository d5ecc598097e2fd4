/*
 * Request to start a fight on a named map, with a list of passive skill props given by name.
 */
using System.Collections.Generic;
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.StartFightReq)]
	[MessagePackObject]
	public struct StartFightReqMsg
	{
		[Key(0)]
		public string MapName;//NameAttribute 地图名称
		
		[Key(1)]
		public List<string> PassiveSkillsProps;//NameAttribute 被动技能道具
	}
}
