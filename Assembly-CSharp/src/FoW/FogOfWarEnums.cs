/*
 * Declares the fog-of-war option enums: blur kernel, physics mode, projection plane, software or
 * hardware rendering, viewer shape, and an internal worker thread state.
 */
namespace FoW
{
  public enum FogOfWarBlurType
  {
    Gaussian3 = 0,
    Gaussian5 = 1,
    Antialias = 2,
  }

  public enum FogOfWarPhysics
  {
    None = 0,
    Physics2D = 1,
    Physics3D = 2,
  }

  public enum FogOfWarPlane
  {
    XY = 0,
    YZ = 1,
    XZ = 2,
  }

  public enum FogOfWarRenderType
  {
    Software = 0,
    Hardware = 1,
  }

  public enum FogOfWarShapeType
  {
    Circle = 0,
    Box = 1,
  }

  internal enum FogOfWarThreadState
  {
    Running = 0,
    Stopping = 1,
    Stopped = 2,
  }
}
