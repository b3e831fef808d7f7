/*
 * Shows and hides the map progress panel through the Animator bool "shown". The bool goes true
 * when a level starts or is continued. It goes false when the level finishes, when the player
 * dies, or when the continue flow resets this component through IContinueAware.
 */
using UnityEngine;
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Gameplay.Player;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Animator))]
    public class MapProgressDisplay : MonoBehaviour, IContinueAware
    {
        [Header("Dependencies")]
        [SerializeField]
        private LevelBeginController levelBeginController;
        [SerializeField]
        private LevelContinueController levelContinueController;
        [SerializeField]
        private LevelFinishController levelFinishController;
        [SerializeField]
        private PlayerHealthController playerHealthController;

        private Animator animator;
        

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            levelContinueController.OnLevelContinued += ProcessLevelContinued;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            playerHealthController.OnPlayerDied += ProcessPlayerDied;
        }

        private void OnDisable()
        {
            // Unity's null check is true for destroyed controllers, so unsubscribing from one that
            // is already gone is skipped.
            if (levelBeginController != null)
            {
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            }
            if (levelContinueController != null)
            {
                levelContinueController.OnLevelContinued -= ProcessLevelContinued;
            }
            if (levelFinishController != null)
            {
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
            }
            if (playerHealthController != null)
            {
                playerHealthController.OnPlayerDied -= ProcessPlayerDied;
            }
        }


        private void ProcessLevelStarted()
        {
            animator.SetBool("shown", true);
        }

        private void ProcessLevelContinued()
        {
            animator.SetBool("shown", true);
        }

        /// <summary>
        /// The level number and outcome are ignored: any finish hides the panel, win or lose.
        /// </summary>
        private void ProcessLevelFinished(int level, bool success)
        {
            animator.SetBool("shown", false);
        }

        private void ProcessPlayerDied()
        {
            animator.SetBool("shown", false);
        }


        /// <summary>
        /// Hides the panel for a continue. Only a later OnLevelContinued event makes it visible
        /// again.
        /// </summary>
        public void ResetForContinue()
        {
            animator.SetBool("shown", false);
        }

    }
}
