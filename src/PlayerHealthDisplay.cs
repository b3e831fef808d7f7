/*
 * Mirrors player health on a progress bar as a fraction of maximum health whenever health changes.
 */
using UnityEngine;
using H.Games.DuneRacer.Gameplay.Player;

namespace H.Games.DuneRacer.Output
{
    public class PlayerHealthDisplay : MonoBehaviour
    {
        [Header("Dependencies")]
        [SerializeField]
        private ProgressBar progressBar;
        [SerializeField]
        private PlayerHealthController playerHealthController;


        private void OnEnable()
        {
            playerHealthController.OnPlayerHealthUpdated += ProcessPlayerHealthUpdated;
        }

        private void OnDisable()
        {
            if (playerHealthController != null)
            {
                playerHealthController.OnPlayerHealthUpdated -= ProcessPlayerHealthUpdated;
            }
        }


        private void ProcessPlayerHealthUpdated(float health)
        {
            // Updates that arrive while the bar is inactive are dropped, so the bar keeps the last
            // value it saw while active. Example: health 30 of 120 sets 0.25.
            if (progressBar.isActiveAndEnabled)
            {
                progressBar.SetProgress(health / playerHealthController.MaxHealth);
            }
        }

    }
}
