/*
 * Small float structs that MessagePack can serialize, with implicit conversions both ways to
 * Unity's Vector2 and Vector3 so they can be used wherever those types are expected.
 */
using MessagePack;
using UnityEngine;

namespace UnityEngine
{
	[MessagePackObject]
	public struct Vec2
	{
		/// <summary>
		/// Key numbers fix each field's position in the serialized array, so renumbering them
		/// changes how existing data is read.
		/// </summary>
		[Key(0)]
		public float x;
		[Key(1)]
		public float y;

		public static implicit operator Vector2(Vec2 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vec2(Vector2 v)
		{
			return new Vec2 { x = v.x, y = v.y };
		}
	}

	[MessagePackObject]
	public struct Vec3
	{
		[Key(0)]
		public float x;
		[Key(1)]
		public float y;
		[Key(2)]
		public float z;

		public static implicit operator Vector3(Vec3 v)
		{
			return new Vector3(v.x, v.y, v.z);
		}

		public static implicit operator Vec3(Vector3 v)
		{
			return new Vec3 { x = v.x, y = v.y, z = v.z };
		}
	}
}
