/*
 * Shows a fixed message with the animator's "Show" trigger whenever a level finishes, whatever the
 * level number or success flag.
 */
using UnityEngine;
using UnityEngine.UI;
using H.Games.DuneRacer.Levels;

namespace H.Games.DuneRacer.Output
{
    public class FinishLevelDisplay : MonoBehaviour
    {
        [SerializeField]
        private Text text;
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private LevelFinishController levelFinishController;

        [SerializeField]
        private string finishText = "GREAT!";

        private void OnEnable()
        {
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
        }

        private void OnDisable()
        {
            if (levelFinishController != null)
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
        }

        private void ProcessLevelFinished(int level, bool success)
        {
            // The text is set before the trigger, so the animation starts with the message already
            // in place.
            text.text = finishText;
            animator.SetTrigger("Show");
        }
    }
}
