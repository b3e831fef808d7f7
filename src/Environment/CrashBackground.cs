/*
 * Shows a background effect through the Showable on the same object when the player crashes hard
 * enough, judged by the crash value from the landing controller.
 */
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;

namespace H.Games.DuneRacer.Output.Environment
{
    [RequireComponent(typeof(Showable))]
    public class CrashBackground : MonoBehaviour
    {
        [SerializeField]
        private float minShowValue;

        [SerializeField]
        private PlayerLandingController playerLandingController;

        private Showable showable;

        void Awake()
        {
            showable = GetComponent<Showable>();
        }

        void Start()
        {

        }

        void OnEnable()
        {
            playerLandingController.OnCrashed += ProcessPlayerCrashed;
        }

        void OnDisable()
        {
            if (playerLandingController != null)
                playerLandingController.OnCrashed -= ProcessPlayerCrashed;
        }

        private void ProcessPlayerCrashed(float crashValue)
        {
            // The threshold is strict: with minShowValue 0.5, a crash of exactly 0.5 shows
            // nothing, unlike CameraShaker's inclusive check.
            if (crashValue > minShowValue)
                showable.Show();
        }
    }
}
