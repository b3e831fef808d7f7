using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Core
{
    /// <summary>
    /// Tells that the game starts.
    /// </summary>
    public class GameplayController : MonoBehaviour
    {
        public UnityAction OnGameStarted;
    }
}
