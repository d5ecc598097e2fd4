/*
 * Wraps a FogOfWarUnit with its transform, team and an optional destination, so position reads and
 * writes go straight to the Unity transform.
 */
using UnityEngine;

namespace FoW
{
  internal class FOWUnit
  {
    public Transform transform { get; private set; }
    public Vector3? destination;
    public FogOfWarUnit unit;
    public Vector3 position
          {
      get => transform.position;
      set => transform.position = value;
    }
    public int team => unit.team;

    public FOWUnit(FogOfWarUnit u)
    {
      unit = u;
      transform = unit.transform;
      // Starts destination at the current position, so it holds a value until other code sets it
      // to null.
      destination = unit.transform.position;
    }
  }
}
