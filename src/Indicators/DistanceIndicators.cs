/*
 * Drives two edge-of-screen markers for the race: the left one for the nearest active bot behind
 * the player along x, the right one for the nearest active bot ahead. Level events set or clear a
 * shared active flag. While it is set, each Update picks the closest bot on each side. It then
 * either maps that bot's real x gap onto a display number or, with no bot on that side, pins the
 * marker at the display maximum and labels it from the race position. Each side keeps a distance
 * window whose lower bound follows the camera's orthographic size ratio.
 */
using UnityEngine;
using H.Games.DuneRacer.Cameras;
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Gameplay.Player;
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Paths.Segments;

namespace H.Games.DuneRacer.Output.Indicators
{
    public class DistanceIndicators : MonoBehaviour
    {
        [SerializeField]
        private DistanceIndicatorsConfig config;

        [SerializeField]
        private DistanceIndicator leftIndicator;
        [SerializeField]
        private DistanceIndicator rightIndicator;

        [SerializeField]
        private LevelBeginController levelBeginController;
        [SerializeField]
        private LevelContinueController levelContinueController;
        [SerializeField]
        private LevelFinishController levelFinishController;
        [SerializeField]
        private PlayerHealthController playerHealthController;
        [SerializeField]
        private BotsController botsController;
        [SerializeField]
        private Transform player;
        [SerializeField]
        private PathController pathController;
        [SerializeField]
        private CameraDistanceController cameraDistanceController;

        /// <summary>
        /// Per-side distance window in world x. Min is rewritten from the camera ratio only when a
        /// bot on that side is found. The no-bot path reads whatever Min was last set, starting
        /// from the value copied in Awake.
        /// </summary>
        private FloatRange activeLeftBotDistanceRange;
        private FloatRange activeRightBotDistanceRange;

        private bool levelActive;


        private void Awake()
        {
            // Min starts at the lower end of the configured Min range. Max is set only here, so it
            // stays fixed for the component's lifetime.
            activeLeftBotDistanceRange = new FloatRange()
            {
                Min = config.ActiveLeftBotDistanceMin.Min,
                Max = config.ActiveLeftBotDistanceMax
            };
            activeRightBotDistanceRange = new FloatRange()
            {
                Min = config.ActiveRightBotDistanceMin.Min,
                Max = config.ActiveRightBotDistanceMax
            };
        }

        /// <summary>
        /// A continue counts the same as a fresh start, so both events turn the indicators back on.
        /// </summary>
        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
            levelContinueController.OnLevelContinued += ProcessLevelStarted;
            levelFinishController.OnLevelFinished += ProcessLevelFinished;
            playerHealthController.OnPlayerDied += ProcessPlayerDied;
        }

        private void OnDisable()
        {
            // Unity's null check is also true for destroyed components, so unsubscribing is
            // skipped when a controller is already gone, for example during scene teardown.
            if (levelBeginController != null)
            {
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            }
            if (levelContinueController != null)
            {
                levelContinueController.OnLevelContinued -= ProcessLevelStarted;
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
            levelActive = true;
        }

        private void ProcessLevelFinished(int level, bool victory)
        {
            levelActive = false;
        }

        private void ProcessPlayerDied()
        {
            levelActive = false;
        }


        /// <summary>
        /// Both sides refresh every frame. While the level is inactive, each is hidden straight
        /// away.
        /// </summary>
        private void Update()
        {
            UpdateLeftIndicator();
            UpdateRightIndicator();
        }

        private void UpdateLeftIndicator()
        {
            if (!levelActive)
            {
                leftIndicator.Shown = false;
                return;
            }

            var currentPosition = botsController.GetCurrentPosition();
            var closestBot = GetTheClosestLeftBot();
            if (closestBot == null)
            {
                UpdateLeftIndicator(currentPosition);
            }
            else
            {
                UpdateLeftIndicator(closestBot, currentPosition);
            }
        }

        /// <summary>
        /// With no active bot behind, the marker still appears unless the player is last. It is
        /// labelled with the next place and the pinned maximum distance, passed with the true flag.
        /// Example: in position 3 of 5 it shows place 4; in position 5 it is hidden.
        /// </summary>
        private void UpdateLeftIndicator(int position)
        {
            leftIndicator.Shown = position < botsController.LastPosition;
            if (leftIndicator.Shown)
            {
                // If no bot comes back for that index there is no flag to show, so the marker is
                // hidden after all.
                var previousBot = botsController.GetBotAtPosition(position - 1);
                if (previousBot != null)
                {
                    var distance = Mathf.RoundToInt(config.DistanceDisplayRange.Max);
                    leftIndicator.UpdateDistance(distance, true);
                    leftIndicator.UpdatePosition(position + 1);
                    leftIndicator.SetFlag(previousBot.SkinConfig);

                    // Height is sampled from the path behind the player at the window's current
                    // near edge. It falls back to the player's own height when no segment covers
                    // that x.
                    var x = player.position.x - activeLeftBotDistanceRange.Min;
                    var segment = pathController.GetSegmentFor(x);
                    if (segment != null)
                    {
                        leftIndicator.UpdateHeight(segment.RealPosition);
                    }
                    else
                    {
                        leftIndicator.UpdateHeight(player.position);
                    }
                }
                else
                {
                    leftIndicator.Shown = false;
                }
            }
        }

        private void UpdateLeftIndicator(BotController bot, int position)
        {
            // The window's near edge follows the camera zoom: Min is interpolated across the
            // configured Min range by the orthographic size ratio, so zooming changes where a bot
            // starts to count.
            var ratio = cameraDistanceController.OrtographicSizeRatio;
            activeLeftBotDistanceRange.Min = config.ActiveLeftBotDistanceMin.Lerp(ratio);
            // Positive when the bot is behind. A bot outside the window, too near or too far,
            // hides the marker.
            var distance = player.position.x - bot.transform.position.x;
            var shown = activeLeftBotDistanceRange.IsIn(distance);
            leftIndicator.Shown = shown;
            if (shown)
            {
                // Normalises the distance within the range and maps it onto the display range, so
                // the far end of the range shows the same number as the pinned maximum.
                var lerp = activeLeftBotDistanceRange.GetLerp(distance);
                var realDistance = Mathf.RoundToInt(config.DistanceDisplayRange.Lerp(lerp));
                leftIndicator.UpdateDistance(realDistance, false);
                // A bot behind the player holds the next place, hence position + 1.
                leftIndicator.UpdatePosition(position + 1);
                leftIndicator.SetFlag(bot.SkinConfig);
                leftIndicator.UpdateHeight(bot.transform.position);
            }
        }

        /// <summary>
        /// Scans active bots strictly left of the player and keeps the one with the largest x. On
        /// equal x the first one found stays. A bot level with the player counts for neither side.
        /// Returns null if none qualify.
        /// </summary>
        private BotController GetTheClosestLeftBot()
        {
            BotController closestBot = null;
            foreach (var bot in botsController.ActiveBots)
            {
                if (bot.transform.position.x < player.position.x)
                {
                    if (closestBot == null ||
                        closestBot.transform.position.x < bot.transform.position.x)
                    {
                        closestBot = bot;
                    }
                }
            }
            return closestBot;
        }

        private void UpdateRightIndicator()
        {
            if (!levelActive)
            {
                rightIndicator.Shown = false;
                return;
            }

            var currentPosition = botsController.GetCurrentPosition();
            var closestBot = GetTheClosestRightBot();
            if (closestBot == null)
            {
                UpdateRightIndicator(currentPosition);
            }
            else
            {
                UpdateRightIndicator(closestBot, currentPosition);
            }
        }

        /// <summary>
        /// Mirror of the left fallback: shown unless the player is in position 1, labelled with the
        /// place ahead. Example: position 3 shows place 2.
        /// </summary>
        private void UpdateRightIndicator(int position)
        {
            rightIndicator.Shown = position > 1;
            if (rightIndicator.Shown)
            {
                // The bot ahead is looked up at position - 2, one index below the left side's
                // lookup. A null result hides the marker.
                var nextBot = botsController.GetBotAtPosition(position - 2);
                if (nextBot != null)
                {
                    var distance = Mathf.RoundToInt(config.DistanceDisplayRange.Max);
                    rightIndicator.UpdateDistance(distance, true);
                    rightIndicator.UpdatePosition(position - 1);
                    rightIndicator.SetFlag(nextBot.SkinConfig);

                    // Height comes from the path just off screen on the right, ahead of the
                    // player, falling back to the player's height if no segment covers that x.
                    var x = player.position.x + activeRightBotDistanceRange.Min;
                    var segment = pathController.GetSegmentFor(x);
                    if (segment != null)
                    {
                        rightIndicator.UpdateHeight(segment.RealPosition);
                    }
                    else
                    {
                        rightIndicator.UpdateHeight(player.position);
                    }
                }
                else
                {
                    rightIndicator.Shown = false;
                }
            }
        }

        private void UpdateRightIndicator(BotController bot, int position)
        {
            var ratio = cameraDistanceController.OrtographicSizeRatio;
            // Same camera-driven near edge as the left side, taken from the right-side config.
            activeRightBotDistanceRange.Min = config.ActiveRightBotDistanceMin.Lerp(ratio);
            // Positive when the bot is ahead of the player.
            var distance = bot.transform.position.x - player.position.x;
            var shown = activeRightBotDistanceRange.IsIn(distance);
            rightIndicator.Shown = shown;
            if (shown)
            {
                var lerp = activeRightBotDistanceRange.GetLerp(distance);
                var realDistance = Mathf.RoundToInt(config.DistanceDisplayRange.Lerp(lerp));
                rightIndicator.UpdateDistance(realDistance, false);
                rightIndicator.UpdatePosition(position - 1);
                rightIndicator.SetFlag(bot.SkinConfig);
                rightIndicator.UpdateHeight(bot.transform.position);
            }
        }

        /// <summary>
        /// Scans active bots strictly right of the player and keeps the smallest x, with the first
        /// one found winning ties. Returns null when none are ahead.
        /// </summary>
        private BotController GetTheClosestRightBot()
        {
            BotController closestBot = null;
            foreach (var bot in botsController.ActiveBots)
            {
                if (bot.transform.position.x > player.position.x)
                {
                    if (closestBot == null ||
                        closestBot.transform.position.x > bot.transform.position.x)
                    {
                        closestBot = bot;
                    }
                }
            }
            return closestBot;
        }

    }
}
