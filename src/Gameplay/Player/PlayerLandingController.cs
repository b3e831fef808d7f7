using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Player
{
    /// <summary>
    /// Tells of perfect landings and of crashes, with the crash's strength.
    /// </summary>
    public class PlayerLandingController : MonoBehaviour
    {
        public UnityAction OnPerfectLanded;
        public UnityAction<float> OnCrashed;
    }
}
