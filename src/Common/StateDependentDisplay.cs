/*
 * Hides an animated element when the game starts, by clearing the animator's "shown" flag on the
 * gameplay controller's game-started event. It never sets the flag back itself.
 */
using H.Games.DuneRacer.Core;
using UnityEngine;

namespace H.Games.DuneRacer.Output.Common
{
    [RequireComponent(typeof(Animator))]
    public class StateDependentDisplay : MonoBehaviour
    {
        [SerializeField]
        private GameplayController gameplayController;

        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            gameplayController.OnGameStarted += ProcessGameStarted;
        }

        private void OnDisable()
        {
            // Unity's null check is also true for a destroyed controller, so teardown order does
            // not matter here.
            if (gameplayController != null)
                gameplayController.OnGameStarted -= ProcessGameStarted;
        }

        private void ProcessGameStarted()
        {
            animator.SetBool("shown", false);
        }
    }
}
