/*
 * Shows a background effect through the Showable on the same object each time the landing
 * controller reports a perfect landing.
 */
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Gameplay.Player;
using UnityEngine;

namespace H.Games.DuneRacer.Output.Environment
{
    [RequireComponent(typeof(Showable))]
    public class PerfectBackground : MonoBehaviour
    {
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
            playerLandingController.OnPerfectLanded += ProcessPlayerPerfectLanded;
        }

        void OnDisable()
        {
            // Unity's null check is also true for a destroyed controller, so unsubscribing is
            // skipped when the controller is already gone.
            if (playerLandingController != null)
                playerLandingController.OnPerfectLanded -= ProcessPlayerPerfectLanded;
        }

        private void ProcessPlayerPerfectLanded()
        {
            showable.Show();
        }
    }
}
