/*
 * Fires the Animator trigger "Show" after a configurable delay each time the player lands
 * perfectly.
 */
using System.Collections;
using UnityEngine;
using H.Games.DuneRacer.Gameplay.Player;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Animator))]
    public class PerfectDisplay : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField]
        private float delay;

        [Header("Dependencies")]
        [SerializeField]
        private PlayerLandingController playerLandingController;

        private Animator animator;

        private WaitForSeconds showDelayEnumerator;


        private void Awake()
        {
            animator = GetComponent<Animator>();

            // Built once from delay, so later edits to delay change whether the wait happens but
            // not how long it lasts.
            showDelayEnumerator = new WaitForSeconds(delay);
        }

        private void Start()
        {

        }

        private void OnEnable()
        {
            playerLandingController.OnPerfectLanded += ProcessPerfectLanded;
        }

        private void OnDisable()
        {
            if (playerLandingController != null)
            {
                playerLandingController.OnPerfectLanded -= ProcessPerfectLanded;
            }
        }


        private void ProcessPerfectLanded()
        {
            StartCoroutine(ShowDelayed());
        }

        private IEnumerator ShowDelayed()
        {
            // A zero delay skips the wait and triggers in the same frame. Each landing starts its
            // own coroutine, so rapid landings fire the trigger once each.
            if (delay > Mathf.Epsilon)
            {
                yield return showDelayEnumerator;
            }
            animator.SetTrigger("Show");
        }

    }
}
