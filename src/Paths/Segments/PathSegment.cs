using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments
{
    /// <summary>
    /// A piece of the path, from its position along x for length units.
    /// </summary>
    public class PathSegment : MonoBehaviour
    {
        [SerializeField]
        private float length;

        public Vector3 RealPosition => transform.position;

        public bool Contains(float x)
        {
            return x >= RealPosition.x && x < RealPosition.x + length;
        }
    }
}
