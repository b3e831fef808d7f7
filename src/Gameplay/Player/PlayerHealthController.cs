using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Player
{
    /// <summary>
    /// Tells of the player's health, out of MaxHealth, and of the player's death.
    /// </summary>
    public class PlayerHealthController : MonoBehaviour
    {
        public float MaxHealth;

        public UnityAction<float> OnPlayerHealthUpdated;
        public UnityAction OnPlayerDied;
    }
}
