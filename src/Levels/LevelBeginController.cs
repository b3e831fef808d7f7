using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Levels
{
    /// <summary>
    /// Tells that a level starts.
    /// </summary>
    public class LevelBeginController : MonoBehaviour
    {
        public UnityAction OnLevelStarted;
    }
}
