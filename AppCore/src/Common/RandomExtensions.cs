/*
 * Returns a point reached from center by moving a random distance between minRange and maxRange
 * along a random horizontal direction.
 */
using System;
using Common;
using UnityEngine;

namespace AppCore.Common
{
	public static class RandomExtensions
	{
		public static Vector3 Next(this System.Random random, Vector3 center, float minRange, float maxRange)
		{
            Vector3 random3Dposition = Vector3.zero;

            // A random point in the XZ square of half-width maxRange around center only supplies
            // the direction, and its y stays level with center.
            if (maxRange > 0)
            {
                random3Dposition.x = random.Next(center.x - maxRange, center.x + maxRange);
                random3Dposition.z = random.Next(center.z - maxRange, center.z + maxRange);
                random3Dposition.y = center.y;
            }
            else
            {
                random3Dposition = center;
            }
            
            // If maxRange is not positive, or the sample lands exactly on center, this is zero and
            // Normalize leaves it zero.
            Vector3 _Direction3D = random3Dposition - center;
            _Direction3D.Normalize();

            var random3df = random.Next(minRange, maxRange);
            random3Dposition = center.Translate(_Direction3D, random3df);
			
			return random3Dposition;
		}
	}
}
