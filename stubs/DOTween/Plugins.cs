// Stand-in for DOTween's plug-in options (DG.Tweening.Plugins.Options) and the value plug-ins that interpolate float, int, Vector2/3/4, Color and rotations.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
        void Reset();
    }

    public struct NoOptions : IPlugOptions
    {
        public void Reset()
        {
        }
    }

    public struct FloatOptions : IPlugOptions
    {
        public bool snapping;

        public void Reset() => snapping = false;
    }

    public struct VectorOptions : IPlugOptions
    {
        public AxisConstraint axisConstraint;
        public bool snapping;

        public void Reset()
        {
            axisConstraint = AxisConstraint.None;
            snapping = false;
        }
    }

    public struct ColorOptions : IPlugOptions
    {
        public bool alphaOnly;

        public void Reset() => alphaOnly = false;
    }

    public struct QuaternionOptions : IPlugOptions
    {
        public RotateMode rotateMode;
        public AxisConstraint axisConstraint;
        public Vector3 up;

        public void Reset()
        {
            rotateMode = RotateMode.Fast;
            axisConstraint = AxisConstraint.None;
            up = Vector3.zero;
        }
    }
}

namespace DG.Tweening.Core
{
    internal static class Snap
    {
        internal static float Round(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;
    }

    internal sealed class FloatPlugin : TweenPlugin<float, float, FloatOptions>
    {
        internal static readonly FloatPlugin Instance = new FloatPlugin();

        public override float ConvertToStartValue(TweenerCore<float, float, FloatOptions> t, float value) => value;
        public override float Add(float a, float b) => a + b;
        public override float Subtract(float a, float b) => a - b;

        public override void Apply(TweenerCore<float, float, FloatOptions> t, float factor)
        {
            t.setter(Snap.Round(t.startValue + t.changeValue * factor, t.plugOptions.snapping));
        }
    }

    internal sealed class IntPlugin : TweenPlugin<int, int, NoOptions>
    {
        internal static readonly IntPlugin Instance = new IntPlugin();

        public override int ConvertToStartValue(TweenerCore<int, int, NoOptions> t, int value) => value;
        public override int Add(int a, int b) => a + b;
        public override int Subtract(int a, int b) => a - b;

        public override void Apply(TweenerCore<int, int, NoOptions> t, float factor)
        {
            t.setter((int)Math.Round(t.startValue + t.changeValue * (double)factor));
        }
    }

    internal sealed class Vector2Plugin : TweenPlugin<Vector2, Vector2, VectorOptions>
    {
        internal static readonly Vector2Plugin Instance = new Vector2Plugin();

        public override Vector2 ConvertToStartValue(TweenerCore<Vector2, Vector2, VectorOptions> t, Vector2 value) => value;
        public override Vector2 Add(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public override Vector2 Subtract(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public override void Apply(TweenerCore<Vector2, Vector2, VectorOptions> t, float factor)
        {
            var o = t.plugOptions;
            var axes = o.axisConstraint;
            var v = axes == AxisConstraint.None ? default : t.getter();
            if (axes == AxisConstraint.None || (axes & AxisConstraint.X) != 0)
            {
                v.x = Snap.Round(t.startValue.x + t.changeValue.x * factor, o.snapping);
            }
            if (axes == AxisConstraint.None || (axes & AxisConstraint.Y) != 0)
            {
                v.y = Snap.Round(t.startValue.y + t.changeValue.y * factor, o.snapping);
            }
            t.setter(v);
        }
    }

    internal sealed class Vector3Plugin : TweenPlugin<Vector3, Vector3, VectorOptions>
    {
        internal static readonly Vector3Plugin Instance = new Vector3Plugin();

        public override Vector3 ConvertToStartValue(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 value) => value;
        public override Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override Vector3 Subtract(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override void Apply(TweenerCore<Vector3, Vector3, VectorOptions> t, float factor)
        {
            var o = t.plugOptions;
            var axes = o.axisConstraint;
            var v = axes == AxisConstraint.None ? default : t.getter();
            if (axes == AxisConstraint.None || (axes & AxisConstraint.X) != 0)
            {
                v.x = Snap.Round(t.startValue.x + t.changeValue.x * factor, o.snapping);
            }
            if (axes == AxisConstraint.None || (axes & AxisConstraint.Y) != 0)
            {
                v.y = Snap.Round(t.startValue.y + t.changeValue.y * factor, o.snapping);
            }
            if (axes == AxisConstraint.None || (axes & AxisConstraint.Z) != 0)
            {
                v.z = Snap.Round(t.startValue.z + t.changeValue.z * factor, o.snapping);
            }
            t.setter(v);
        }
    }

    internal sealed class Vector4Plugin : TweenPlugin<Vector4, Vector4, VectorOptions>
    {
        internal static readonly Vector4Plugin Instance = new Vector4Plugin();

        public override Vector4 ConvertToStartValue(TweenerCore<Vector4, Vector4, VectorOptions> t, Vector4 value) => value;
        public override Vector4 Add(Vector4 a, Vector4 b) => new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        public override Vector4 Subtract(Vector4 a, Vector4 b) => new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);

        /// <summary>
        /// This stub always writes all four components and ignores plugOptions.axisConstraint,
        /// unlike DOTween's Vector4 plug-in, which honours an X, Y, Z or W constraint and leaves
        /// the other components at the target's current values.
        /// </summary>
        public override void Apply(TweenerCore<Vector4, Vector4, VectorOptions> t, float factor)
        {
            var o = t.plugOptions;
            var s = t.startValue;
            var c = t.changeValue;
            t.setter(new Vector4(
                Snap.Round(s.x + c.x * factor, o.snapping),
                Snap.Round(s.y + c.y * factor, o.snapping),
                Snap.Round(s.z + c.z * factor, o.snapping),
                Snap.Round(s.w + c.w * factor, o.snapping)));
        }
    }

    internal sealed class ColorPlugin : TweenPlugin<Color, Color, ColorOptions>
    {
        internal static readonly ColorPlugin Instance = new ColorPlugin();

        public override Color ConvertToStartValue(TweenerCore<Color, Color, ColorOptions> t, Color value) => value;
        public override Color Add(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
        public override Color Subtract(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);

        /// <summary>With alphaOnly only the alpha changes; the other channels are the target's current ones.</summary>
        public override void Apply(TweenerCore<Color, Color, ColorOptions> t, float factor)
        {
            var s = t.startValue;
            var c = t.changeValue;
            if (t.plugOptions.alphaOnly)
            {
                var current = t.getter();
                current.a = s.a + c.a * factor;
                t.setter(current);
                return;
            }
            t.setter(new Color(s.r + c.r * factor, s.g + c.g * factor, s.b + c.b * factor, s.a + c.a * factor));
        }
    }

    /// <summary>
    /// Rotations by Euler angles: Fast takes the shortest way to the end rotation, FastBeyond360 turns through the
    /// Euler angles themselves (so 360 makes a full turn), WorldAxisAdd/LocalAxisAdd add the angles to the start
    /// rotation about world/local axes.
    /// </summary>
    internal sealed class QuaternionPlugin : TweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        internal static readonly QuaternionPlugin Instance = new QuaternionPlugin();

        public override Vector3 ConvertToStartValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, Quaternion value) => value.eulerAngles;
        public override Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override Vector3 Subtract(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override void Apply(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, float factor)
        {
            var s = t.startValue;
            var c = t.changeValue;
            Quaternion value;
            switch (t.plugOptions.rotateMode)
            {
                case RotateMode.FastBeyond360:
                    value = Quaternion.Euler(s.x + c.x * factor, s.y + c.y * factor, s.z + c.z * factor);
                    break;
                case RotateMode.WorldAxisAdd:
                    value = Quaternion.Euler(t.endValue.x * factor, t.endValue.y * factor, t.endValue.z * factor) * Quaternion.Euler(s);
                    break;
                case RotateMode.LocalAxisAdd:
                    value = Quaternion.Euler(s) * Quaternion.Euler(t.endValue.x * factor, t.endValue.y * factor, t.endValue.z * factor);
                    break;
                default:
                    value = Quaternion.SlerpUnclamped(Quaternion.Euler(s), Quaternion.Euler(t.endValue), factor);
                    break;
            }
            t.setter(value);
        }
    }
}
