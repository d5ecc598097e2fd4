/*
 * Holds a fight replay as a MessagePack list of ReplayRecord entries.
 */
using MessagePack;
using System.Collections.Generic;

namespace Models
{
	[MessagePackObject]
	public struct FightRecord
	{
		[Key(0)]
		public List<ReplayRecord> Data { get; set; }
	}
}
