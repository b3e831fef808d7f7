using System;

namespace H.Games.DuneRacer.Maths
{
    /// <summary>
    /// A span of floats from Min to Max, ends included.
    /// </summary>
    [Serializable]
    public struct FloatRange
    {
        public float Min;
        public float Max;

        /// <summary>
        /// Not clamped: t outside 0 to 1 gives a value past the ends.
        /// </summary>
        public float Lerp(float t)
        {
            return Min + (Max - Min) * t;
        }

        /// <summary>
        /// The inverse of Lerp: 0 at Min, 1 at Max.
        /// </summary>
        public float GetLerp(float value)
        {
            return (value - Min) / (Max - Min);
        }

        public bool IsIn(float value)
        {
            return value >= Min && value <= Max;
        }
    }
}
