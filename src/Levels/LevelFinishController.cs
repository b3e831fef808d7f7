using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Levels
{
    /// <summary>
    /// Tells that a level finished, with the level and whether it was won, and that its results closed.
    /// </summary>
    public class LevelFinishController : MonoBehaviour
    {
        public UnityAction<int, bool> OnLevelFinished;
        public UnityAction OnResultHidden;
    }
}
