/*
 * Shows the player's race position as "position/last" text. The label is shown on level start and
 * hidden on finish. Each update from the position controller fires the animator's "Update" trigger
 * and writes the new text halfway through that animation, cancelling any swap still pending.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Gameplay.Bots;

namespace H.Games.DuneRacer.Output
{
    [RequireComponent(typeof(Animator))]
    public class CurrentPositionDisplay : MonoBehaviour
    {
        [SerializeField]
        private float updatePositionDuration;

        [Header("Dependencies")]
        [SerializeField]
        private Text currentPosition;
        [SerializeField]
        private LevelBeginController levelBeginController;
        [SerializeField]
        private LevelFinishController levelFinishController;
        [SerializeField]
        private CurrentPositionController currentPositionController;

        [Header("Settings")]
        [SerializeField]
        private string format = "{0}/{1}";

        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            currentPositionController.OnPositionUpdated += ProcessPositionUpdated;
        }

        private void OnDisable()
        {
            if (levelBeginController != null)
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            if (levelFinishController != null)
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
            if (currentPositionController != null)
                currentPositionController.OnPositionUpdated -= ProcessPositionUpdated;
        }

        private void ProcessLevelStarted()
        {
            animator.SetBool("shown", true);
        }

        private void ProcessLevelFinished(int level, bool success)
        {
            animator.SetBool("shown", false);
        }

        private void ProcessPositionUpdated(int position, int lastPosition)
        {
            // Restarting the coroutine means rapid updates still end on the latest values.
            StopAllCoroutines();
            StartCoroutine(AnimatePositionChange(position, lastPosition));
        }

        IEnumerator AnimatePositionChange(int position, int lastPosition)
        {
            animator.SetTrigger("Update");
            // A new wait object is built each time, so changes to updatePositionDuration apply on
            // the next update. A duration of 0.5 swaps the text after 0.25 s.
            yield return new WaitForSeconds(updatePositionDuration / 2);
            currentPosition.text = string.Format(format, position, lastPosition);
        }
    }
}
