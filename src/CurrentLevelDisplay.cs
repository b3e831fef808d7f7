/*
 * Shows the level number as "LEVEL N" and moves the label with the game flow. A level change fires
 * the animator's "Update" trigger and swaps the text halfway through. Level start or continue sets
 * "lower", level finish clears it, player death hides the label, and a continue reset shows it
 * again in the raised position. The stored level is zero-based and displayed plus one.
 */
using UnityEngine;
using UnityEngine.UI;
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Gameplay.Player;
using System.Collections;
using H.Games.DuneRacer.Gameplay.Common;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Animator))]
    public class CurrentLevelDisplay : MonoBehaviour, IContinueAware
    {
        [Header("Settings")]
        [SerializeField]
        private float interval;
        [SerializeField]
        private float updateLevelDuration;
        [SerializeField]
        private string format = "LEVEL {0}";

        [Header("Dependencies")]
        [SerializeField]
        private Text currentLevel;
        [SerializeField]
        private LevelController levelController;
        [SerializeField]
        private PlayerHealthController playerHealthController;
        [SerializeField]
        private LevelBeginController levelBeginController;
        [SerializeField]
        private LevelContinueController levelContinueController;
        [SerializeField]
        private LevelFinishController levelFinishController;

        private Animator animator;
        /// <summary>
        /// Built once in Awake from half of updateLevelDuration, so later changes to that field
        /// have no effect.
        /// </summary>
        private WaitForSeconds updateLevelEnumerator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
            updateLevelEnumerator = new WaitForSeconds(updateLevelDuration / 2);
        }

        private void Start()
        {
            // Sets the text directly, without animation; level 0 shows "LEVEL 1".
            currentLevel.text = string.Format(format, levelController.Level + 1);
        }

        private void OnEnable()
        {
            levelController.OnLevelUpdated += ProcessLevelUpdated;
            playerHealthController.OnPlayerDied += ProcessPlayerDied;
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            levelContinueController.OnLevelContinued += ProcessLevelContinued;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
        }

        private void OnDisable()
        {
            if (levelController != null)
                levelController.OnLevelUpdated -= ProcessLevelUpdated;
            if (playerHealthController != null)
                playerHealthController.OnPlayerDied -= ProcessPlayerDied;
            if (levelBeginController != null)
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            if (levelContinueController != null)
                levelContinueController.OnLevelContinued -= ProcessLevelContinued;
            if (levelFinishController != null)
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
        }

        private void ProcessLevelUpdated(int level)
        {
            // A newer level cancels a pending swap, so the label always ends on the last level
            // reported.
            StopAllCoroutines();
            StartCoroutine(AnimateLevelChange(level));
        }

        private IEnumerator AnimateLevelChange(int level)
        {
            animator.SetTrigger("Update");
            // With updateLevelDuration 0.6, the text changes 0.3 s after the trigger.
            yield return updateLevelEnumerator;
            currentLevel.text = string.Format(format, level + 1);
        }

        private void ProcessPlayerDied()
        {
            animator.SetBool("shown", false);
        }

        private void ProcessLevelStarted()
        {
            animator.SetBool("lower", true);
        }

        private void ProcessLevelContinued()
        {
            animator.SetBool("lower", true);
        }

        private void ProcessLevelFinished(int level, bool success)
        {
            animator.SetBool("lower", false);
        }

        /// <summary>
        /// Part of the IContinueAware contract: undoes the hiding from ProcessPlayerDied and
        /// returns the label to its raised position.
        /// </summary>
        public void ResetForContinue()
        {
            animator.SetBool("shown", true);
            animator.SetBool("lower", false);
        }
    }
}
