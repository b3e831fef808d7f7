using UnityEngine;

namespace H.Games.DuneRacer.Paths
{
    /// <summary>
    /// Where the running level starts along x and how long it is.
    /// </summary>
    public class PathLevelController : MonoBehaviour
    {
        public float LevelStart;

        [SerializeField]
        private float levelLength;

        public float GetLevelLength()
        {
            return levelLength;
        }
    }
}
