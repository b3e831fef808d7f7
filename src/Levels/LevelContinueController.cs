using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Levels
{
    /// <summary>
    /// Tells that a level goes on after the player's death.
    /// </summary>
    public class LevelContinueController : MonoBehaviour
    {
        public UnityAction OnLevelContinued;
    }
}
