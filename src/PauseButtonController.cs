/*
 * Hides the pause button when a level finishes and shows it again, after a delay, once the result
 * screen is hidden. The button is looked up in the scene lazily. If that fails, the lookup is
 * retried on each event until it succeeds.
 */
using UnityEngine;
using HFramework.GameplayUI;
using H.Games.DuneRacer.Levels;

namespace H.Games.DuneRacer.Output
{
    public class PauseButtonController : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField]
        private float showButtonDelay;

        [Header("Dependencies")]
        [SerializeField]
        private LevelFinishController levelFinishController;

        private PauseButton pauseButton;


        private void Start()
        {
            InitButton();
        }

        private void InitButton()
        {
            // Searches the scene only while no button is cached, since FindObjectOfType walks all
            // loaded objects.
            if (pauseButton == null)
            {
                pauseButton = FindObjectOfType<PauseButton>();
            }
        }

        private void OnEnable()
        {
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            levelFinishController.OnResultHidden += ProcessResultHidden;
        }

        private void OnDisable()
        {
            // One check covers both unsubscriptions because they share the same controller.
            if (levelFinishController != null)
            {
                levelFinishController.OnLevelFinished -= ProcessLevelFinished;
                levelFinishController.OnResultHidden -= ProcessResultHidden;
            }
        }


        private void ProcessLevelFinished(int level, bool success)
        {
            InitButton();
            if (pauseButton != null)
            {
                pauseButton.Hide(true);
            }
        }

        private void ProcessResultHidden()
        {
            InitButton();
            if (pauseButton != null)
            {
                pauseButton.Show(showButtonDelay);
            }
        }

    }
}
