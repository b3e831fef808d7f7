using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Levels
{
    /// <summary>
    /// Tells that a level is prepared, before it starts.
    /// </summary>
    public class LevelPrepareController : MonoBehaviour
    {
        public UnityAction OnLevelPrepared;
    }
}
