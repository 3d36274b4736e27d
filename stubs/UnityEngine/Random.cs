// Stand-in for part of Unity's UnityEngine module (Random); it is not that library.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // 0..1, both ends included.
        public static float value
        {
            get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min included, max excluded; min when the two are equal. With min above max the
        // roles swap: the result is in max + 1 .. min.
        public static int Range(int min, int max)
        {
            if (min < max)
                return rng.Next(min, max);
            if (min == max)
                return min;
            return min - rng.Next(0, min - max);
        }

        // A random point on the sphere of radius 1, every direction equally likely.
        public static Vector3 onUnitSphere
        {
            get
            {
                double z = rng.NextDouble() * 2.0 - 1.0;
                double phi = rng.NextDouble() * 2.0 * Math.PI;
                double r = Math.Sqrt(1.0 - z * z);
                return new Vector3((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)), (float)z);
            }
        }
    }
}
