using System.Linq;
using H.Games.DuneRacer.Paths.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Paths
{
    /// <summary>
    /// The path the racers drive, as segments along x.
    /// </summary>
    public class PathController : MonoBehaviour
    {
        [Header("Dependencies")]
        [SerializeField]
        private PathSegment[] segments;

        /// <summary>
        /// The segment whose span holds x, else null.
        /// </summary>
        public PathSegment GetSegmentFor(float x)
        {
            return segments.FirstOrDefault(segment => segment.Contains(x));
        }
    }
}
