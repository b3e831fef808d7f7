/*
 * Shakes the camera after a player crash. It listens to the landing controller's crash event and
 * passes the crash value to the item shaker as the shake strength, ignoring crashes below a
 * threshold.
 */
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;
using H.Games.DuneRacer.Core;

namespace H.Games.DuneRacer.Output
{
    public class CameraShaker : MonoBehaviour
    {
        [SerializeField]
        private float minShakeValue;

        [SerializeField]
        private PlayerLandingController playerLandingController;
        [SerializeField]
        private ItemShaker itemShaker;

        private void OnEnable()
        {
            playerLandingController.OnCrashed += ProcessPlayerCrashed;
        }

        private void OnDisable()
        {
            if (playerLandingController != null)
                playerLandingController.OnCrashed -= ProcessPlayerCrashed;
        }

        private void ProcessPlayerCrashed(float crashValue)
        {
            // The threshold is inclusive: with minShakeValue 0.5, a crash of exactly 0.5 still
            // shakes.
            if (crashValue >= minShakeValue)
            {
                itemShaker.Shake(crashValue);
            }
        }
    }
}
