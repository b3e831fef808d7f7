/*
 * Slides a marker along x to show how far the player has come through the current level. On each
 * level start it caches the level's start x and length from the path. Each frame it maps the
 * player's distance from that start onto the marker's local x range.
 */
using UnityEngine;
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Levels;

namespace H.Games.DuneRacer.Output
{
    public class MapProgressIndicator : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField]
        private FloatRange positionRange;

        [Header("Dependencies")]
        [SerializeField]
        private Transform indicator;
        [SerializeField]
        private Transform player;
        [SerializeField]
        private PathLevelController pathLevelController;
        [SerializeField]
        private LevelBeginController levelBeginController;

        private float levelStart;
        private float levelLength;


        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
        }

        private void OnDisable()
        {
            if (levelBeginController != null)
            {
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            }
        }


        /// <summary>
        /// Only a fresh start refreshes these values; a continue keeps the ones from the last
        /// start.
        /// </summary>
        private void ProcessLevelStarted()
        {
            levelStart = pathLevelController.LevelStart;
            levelLength = pathLevelController.GetLevelLength();
        }


        private void Update()
        {
            // Before the first level start there is no length to measure against, so the marker
            // stays where it is.
            if (levelLength == 0f)
            {
                return;
            }
            // Example: with start 100, length 400 and the player at x 300, the ratio passed to
            // positionRange.Lerp is 0.5.
            var distance = player.position.x - levelStart;
            var position = indicator.localPosition;
            // Ratio is not clamped, so the marker can go past the range ends.
            position.x = positionRange.Lerp(distance / levelLength);
            indicator.localPosition = position;
        }

    }
}
