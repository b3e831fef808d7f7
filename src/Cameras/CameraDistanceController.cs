using H.Games.DuneRacer.Maths;
using UnityEngine;

namespace H.Games.DuneRacer.Cameras
{
    /// <summary>
    /// Tells how far the camera is zoomed out within its zoom range.
    /// </summary>
    public class CameraDistanceController : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField]
        private FloatRange orthographicSizeRange;

        [Header("Dependencies")]
        [SerializeField]
        private Camera camera;

        /// <summary>
        /// 0 when the camera is closest, 1 when farthest.
        /// </summary>
        public float OrtographicSizeRatio => orthographicSizeRange.GetLerp(camera.orthographicSize);
    }
}
