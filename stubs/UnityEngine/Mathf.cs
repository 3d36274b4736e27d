// Stand-in for part of Unity's UnityEngine module (Mathf); it is not that library.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Abs(float f) { return Math.Abs(f); }

        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }

        public static float Max(params float[] values)
        {
            if (values.Length == 0)
                return 0;
            float m = values[0];
            for (int i = 1; i < values.Length; i++)
                if (values[i] > m)
                    m = values[i];
            return m;
        }

        // Halfway values go to the even integer, as Math.Round does by default.
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
                value = min;
            else if (value > max)
                value = max;
            return value;
        }

        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
                value = min;
            else if (value > max)
                value = max;
            return value;
        }

        public static float Clamp01(float value)
        {
            if (value < 0f)
                return 0f;
            if (value > 1f)
                return 1f;
            return value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        // Takes the short way round: the difference is wrapped into -180..180 first.
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360f);
            if (delta > 180f)
                delta -= 360f;
            return a + delta * Clamp01(t);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta)
                return target;
            return current + Math.Sign(target - current) * maxDelta;
        }

        // Like t modulo length, but never negative: the result is in 0..length.
        public static float Repeat(float t, float length)
        {
            return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
        }

        // 2D gradient noise. Returns about 0..1 (it can go a little outside), 0.5 at whole
        // coordinates, and the same value for the same input on every run.
        public static float PerlinNoise(float x, float y)
        {
            double fx = Math.Floor(x), fy = Math.Floor(y);
            int xi = (int)fx & 255, yi = (int)fy & 255;
            double dx = x - fx, dy = y - fy;
            double u = Fade(dx), v = Fade(dy);
            double n00 = Grad(Hash(xi, yi), dx, dy);
            double n10 = Grad(Hash(xi + 1, yi), dx - 1, dy);
            double n01 = Grad(Hash(xi, yi + 1), dx, dy - 1);
            double n11 = Grad(Hash(xi + 1, yi + 1), dx - 1, dy - 1);
            double nx0 = n00 + (n10 - n00) * u;
            double nx1 = n01 + (n11 - n01) * u;
            double n = nx0 + (nx1 - nx0) * v;
            return (float)(0.5 + n * 0.5);
        }

        static int[] perm;

        static int Hash(int x, int y)
        {
            if (perm == null)
            {
                // A fixed shuffle of 0..255, repeated once so that index + 1 never runs off the end.
                int[] p = new int[512];
                for (int i = 0; i < 256; i++)
                    p[i] = i;
                uint s = 2463534242u;
                for (int i = 255; i > 0; i--)
                {
                    s ^= s << 13; s ^= s >> 17; s ^= s << 5;
                    int j = (int)(s % (uint)(i + 1));
                    int tmp = p[i]; p[i] = p[j]; p[j] = tmp;
                }
                for (int i = 0; i < 256; i++)
                    p[256 + i] = p[i];
                perm = p;
            }
            return perm[perm[x & 255] + (y & 255)];
        }

        static double Fade(double t) { return t * t * t * (t * (t * 6 - 15) + 10); }

        static double Grad(int hash, double x, double y)
        {
            // Eight directions: the four axes and the four diagonals.
            switch (hash & 7)
            {
                case 0: return x + y;
                case 1: return -x + y;
                case 2: return x - y;
                case 3: return -x - y;
                case 4: return x;
                case 5: return -x;
                case 6: return y;
                default: return -y;
            }
        }
    }
}
