using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Levels
{
    /// <summary>
    /// Holds the zero-based current level and tells of its changes.
    /// </summary>
    public class LevelController : MonoBehaviour
    {
        public int Level;

        public UnityAction<int> OnLevelUpdated;
    }
}
