/*
 * Shows one bot's race position as an animated "#N" label. Each frame it polls the bots controller
 * for the bot at Id. When the number changes, it restarts a coroutine that fires the animator's
 * "Update" trigger and swaps the text halfway through the animation. Level start and level finish
 * events set and clear the animator's "shown" flag.
 */
using System.Collections;
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Gameplay.Bots;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    public class BotPositionDisplay : MonoBehaviour
    {
        [SerializeField]
        private float updatePositionDuration;
        public int Id;

        [Header("Dependencies")]
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private TextMesh currentPosition;
        public LevelBeginController LevelBeginController;
        public LevelFinishController LevelFinishController;
        public BotsController BotsController;

        [Header("Settings")]
        [SerializeField]
        private string format = "#{0}";

        /// <summary>
        /// Last position written. It starts at 0, so the first nonzero position read in Update
        /// starts an animation.
        /// </summary>
        private int position;

        private void OnEnable()
        {
            LevelBeginController.OnLevelStarted += ProcessLevelStarted;
            LevelFinishController.OnLevelFinished += ProcessLevelFinished;
        }

        private void OnDisable()
        {
            if (LevelBeginController != null)
                LevelBeginController.OnLevelStarted -= ProcessLevelStarted;
            if (LevelFinishController != null)
                LevelFinishController.OnLevelFinished -= ProcessLevelFinished;
        }

        private void ProcessLevelStarted()
        {
            Show();
        }

        private void ProcessLevelFinished(int level, bool success)
        {
            Hide();
        }

        public void Show()
        {
            animator.SetBool("shown", true);
        }

        public void Hide()
        {
            animator.SetBool("shown", false);
        }

        private void Update()
        {
            var pos = BotsController.GetBotPosition(Id);
            if (position != pos)
            {
                position = pos;
                // Cancels any pending text swap, so only the newest position is ever written.
                StopAllCoroutines();
                StartCoroutine(AnimatePositionChange(position));
            }
        }

        IEnumerator AnimatePositionChange(int pos)
        {
            animator.SetTrigger("Update");
            // The text changes at the midpoint of the animation: a duration of 0.4 s swaps it 0.2
            // s after the trigger.
            yield return new WaitForSeconds(updatePositionDuration / 2f);
            // With the default format, position 3 becomes "#3".
            currentPosition.text = string.Format(format, pos);
        }
    }
}
