/*
 * On every perfect landing, moves this object to the target's position and shows it through its
 * Showable component.
 */
using UnityEngine;
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Gameplay.Player;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Showable))]
    public class PerfectCircle : MonoBehaviour
    {
        [SerializeField]
        private PlayerLandingController playerLandingController;
        [SerializeField]
        private Transform target;

        private Showable showable;


        private void Awake()
        {
            showable = GetComponent<Showable>();
        }

        private void Start()
        {

        }

        private void OnEnable()
        {
            playerLandingController.OnPerfectLanded += ProcessPlayerPerfectLanded;
        }

        private void OnDisable()
        {
            if (playerLandingController != null)
            {
                playerLandingController.OnPerfectLanded -= ProcessPlayerPerfectLanded;
            }
        }


        private void ProcessPlayerPerfectLanded()
        {
            // The move comes before Show, so the circle appears at the landing spot rather than
            // where it last was.
            transform.position = target.transform.position;
            showable.Show();
        }

    }
}
