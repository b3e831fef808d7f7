/*
 * Drives a HudScene through the engine loop to check one HUD job per test. Each test builds a
 * fresh scene, either directly or through Race, and calls the level, health and landing handlers
 * by hand. Where needed it steps frames of a quarter second, then asserts on the texts, fills,
 * colours and animator parameters the scene exposes. RuleTests reuses Frames, Race and Bursts
 * through a static import. The engine's objects, clock and coroutines are static state, so the
 * assembly turns off parallel test runs.
 */
using System.Collections.Generic;
using System.Linq;
using HudExample;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One test a job, driving HudScene as the game does.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Each step adds 0.25 s to the engine clock, so four frames make one second; active
        /// behaviours get Start once and Update every frame.
        /// </summary>
        internal static void Frames(int count)
        {
            for (var i = 0; i < count; i++)
                Engine.Step(0.25f);
        }

        /// <summary>
        /// Bot 0 ahead of the player at x 20, bot 1 behind at -15, bot 2 far behind at -40.
        /// </summary>
        internal static HudScene Race()
        {
            var scene = new HudScene();
            scene.Bots[0].transform.position = new Vector3(20f, 2f, 0f);
            scene.Bots[1].transform.position = new Vector3(-15f, 0f, 0f);
            scene.Bots[2].transform.position = new Vector3(-40f, 0f, 0f);
            // This first frame runs Start on the scene's behaviours, so the level begins on a
            // scene that is already set up.
            Frames(1);
            scene.LevelBegin.OnLevelStarted();
            return scene;
        }

        internal static int Bursts(HudScene scene)
        {
            // FindObjectsOfType sees only active GameObjects, so burst effects that were pooled
            // and switched off drop out of the count.
            return Object.FindObjectsOfType<ParticleSystem>().Count(p => p != scene.ThemeParticles);
        }

        [Fact]
        public void HealthBarFillsByShareOfMaxHealth()
        {
            var scene = new HudScene();
            scene.Health.OnPlayerHealthUpdated(25f);
            // 25 filling a quarter of the bar means the scene divides by a max health of 100.
            Assert.Equal(0.25f, scene.HealthFill.fillAmount);
        }

        [Fact]
        public void LevelLabelShowsOneBasedLevelAndMovesWithTheLevel()
        {
            var scene = new HudScene();
            Frames(1);
            Assert.Equal("LEVEL 1", scene.LevelText.text);
            scene.Level.OnLevelUpdated(1);
            // A trigger reads true until the next Step plays it, while the text waits for that
            // frame; the zero-based level 1 shows as LEVEL 2.
            Assert.True(scene.LevelAnimator.GetBool("Update"));
            Assert.Equal("LEVEL 1", scene.LevelText.text);
            Frames(1);
            Assert.Equal("LEVEL 2", scene.LevelText.text);
            scene.LevelBegin.OnLevelStarted();
            Assert.True(scene.LevelAnimator.GetBool("lower"));
            scene.LevelFinish.OnLevelFinished(1, true);
            Assert.False(scene.LevelAnimator.GetBool("lower"));
            scene.Health.OnPlayerDied();
            Assert.False(scene.LevelAnimator.GetBool("shown"));
        }

        [Fact]
        public void CountDownShowsThreeTwoOne()
        {
            var scene = new HudScene();
            var counted = new List<int>();
            scene.CountDown.OnCountedDown += counted.Add;
            scene.LevelPrepare.OnLevelPrepared();
            Assert.Equal("3", scene.CountDownText.text);
            // Four frames are one second of clock; eight more bring the count to 1, and each value
            // shown is also raised through OnCountedDown.
            Frames(4);
            Assert.Equal("2", scene.CountDownText.text);
            Frames(8);
            Assert.Equal("1", scene.CountDownText.text);
            Assert.Equal(new[] { 3, 2, 1 }, counted);
        }

        [Fact]
        public void TitleHidesOnGameStart()
        {
            var scene = new HudScene();
            scene.Gameplay.OnGameStarted();
            Assert.False(scene.TitleAnimator.GetBool("shown"));
        }

        [Fact]
        public void MapShowsWhileLevelRunsAndMarkerFollowsPlayer()
        {
            var scene = new HudScene();
            scene.PathLevel.LevelStart = 20f;
            Frames(1);
            Assert.False(float.IsNaN(scene.MapMarker.localPosition.x));
            scene.LevelBegin.OnLevelStarted();
            Assert.True(scene.MapAnimator.GetBool("shown"));
            scene.Player.position = new Vector3(170f, 0f, 0f);
            Frames(1);
            // The player is 150 units past the level start of 20, and the marker is expected at x
            // 50 for that.
            Assert.Equal(50f, scene.MapMarker.localPosition.x);
            scene.LevelFinish.OnLevelFinished(0, true);
            Assert.False(scene.MapAnimator.GetBool("shown"));
        }

        [Fact]
        public void PlayerPlaceShowsPositionOfRacers()
        {
            var scene = Race();
            Assert.True(scene.PlaceAnimator.GetBool("shown"));
            Frames(2);
            Assert.Equal("2/4", scene.PlaceText.text);
        }

        [Fact]
        public void BotLabelsShowPlacesWhileLevelRuns()
        {
            var scene = Race();
            Frames(2);
            // Places count the player too: bot 0 leads and the player is second, so bots 1 and 2
            // are third and fourth.
            Assert.Equal(new[] { "#1", "#3", "#4" }, scene.BotLabels.Select(l => l.text));
            Assert.True(scene.BotLabelAnimators[0].GetBool("shown"));
            scene.LevelFinish.OnLevelFinished(0, true);
            Assert.False(scene.BotLabelAnimators[0].GetBool("shown"));
        }

        [Fact]
        public void RivalMarkersShowNearestRivalBehindAndAhead()
        {
            var scene = Race();
            scene.Bots[0].transform.position = new Vector3(30f, 2f, 0f);
            // Bot 0, now 30 ahead, gives (30 − 10) / 50 × 99 = 39.6, shown as 40; bot 1, 15
            // behind, gives 9.9, shown as 10.
            Frames(2);
            // The range 10 to 60 maps onto the display range 0 to 99.
            Assert.Equal(new[] { "40", "#1" }, new[] { scene.Right.Distance.text, scene.Right.Position.text });
            Assert.Equal(scene.Skins[0].SkinSprite, scene.Right.Flag.sprite);
            Assert.Equal(scene.Skins[0].SkinColor.Default, scene.Right.Flag.color);
            // Bot 0 at height 2 is at viewport 0.6; the marker closes half the gap a frame.
            Assert.Equal(0.55f, scene.Right.Transform.anchorMin.y, 3);
            Assert.True(scene.Left.Animator.GetBool("shown"));
            Assert.Equal(new[] { "10", "#3" }, new[] { scene.Left.Distance.text, scene.Left.Position.text });
            Assert.Equal(scene.Skins[1].SkinSprite, scene.Left.Flag.sprite);
        }

        [Fact]
        public void FinishTextShowsOnFinish()
        {
            var scene = new HudScene();
            scene.LevelFinish.OnLevelFinished(0, false);
            Assert.Equal("GREAT!", scene.FinishText.text);
            Assert.True(scene.FinishAnimator.GetBool("Show"));
        }

        [Fact]
        public void PauseButtonHidesOnFinishAndReturnsAfterDelay()
        {
            var scene = new HudScene();
            Frames(1);
            scene.LevelFinish.OnLevelFinished(0, true);
            Assert.False(scene.PauseButton.GetBool("shown"));
            scene.LevelFinish.OnResultHidden();
            // The button is still hidden one frame (0.25 s) after the result hides and is back
            // after the second, so its return waits on the clock.
            Frames(1);
            Assert.False(scene.PauseButton.GetBool("shown"));
            Frames(1);
            Assert.True(scene.PauseButton.GetBool("shown"));
        }

        [Fact]
        public void PerfectLandingPlaysItsEffects()
        {
            var scene = new HudScene();
            scene.Player.position = new Vector3(7f, 3f, 0f);
            scene.Landing.OnPerfectLanded();
            Assert.True(scene.PerfectBackground.GetBool("Show"));
            Assert.True(scene.PerfectCircle.GetBool("Show"));
            Assert.Equal(scene.Player.position, scene.PerfectCircle.transform.position);
            // The Perfect trigger comes a frame later than the other two; Step clears old triggers
            // before the Updates, so one set during that frame still reads true.
            Assert.False(scene.Perfect.GetBool("Show"));
            Frames(1);
            Assert.True(scene.Perfect.GetBool("Show"));
        }

        [Fact]
        public void CrashShowsBackgroundBurstAndShake()
        {
            var scene = new HudScene();
            scene.Player.position = new Vector3(7f, 3f, 0f);
            scene.Landing.OnCrashed(0.8f);
            Assert.True(scene.CrashBackground.GetBool("Show"));
            Assert.Equal(1, Bursts(scene));
            // The single burst is expected one unit above the player, who stands at (7, 3, 0).
            Assert.Equal(new Vector3(7f, 4f, 0f), Object.FindObjectsOfType<ParticleSystem>()
                .Single(p => p != scene.ThemeParticles).transform.position);
            Assert.NotEqual(Vector3.zero, scene.ShakenItem.localPosition);
            Frames(2);
            // After two frames, half a second, the shaken item is expected to be back at rest.
            Assert.Equal(Vector3.zero, scene.ShakenItem.localPosition);
        }

        [Fact]
        public void ColourThemesFadeToTheLevelsTheme()
        {
            var scene = new HudScene();
            Frames(1);
            scene.Level.Level = 1;
            scene.LevelBegin.OnLevelStarted();
            Frames(2);
            // Two frames, 0.5 s after the level starts, are expected to bring the fade halfway
            // from theme 0 to theme 1, and two more frames to finish it.
            var halfway = Color.Lerp(scene.Themes[0].Colors[0], scene.Themes[1].Colors[0], 0.5f);
            Assert.Equal(halfway, scene.ThemeImage.color);
            Frames(2);
            var target = scene.Themes[1].Colors;
            // The fade reaches every target: image, sprite and particle colours take the theme's
            // first colour, and the material's _Color2 takes its second.
            Assert.Equal(target[0], scene.ThemeImage.color);
            Assert.Equal(target[0], scene.ThemeSprite.color);
            Assert.Equal(target[0], scene.ThemeParticles.main.startColor);
            Assert.Equal(target[1], scene.Material.GetColor("_Color2"));
        }

        [Fact]
        public void ContinueResetsTheHudAndResumes()
        {
            var scene = Race();
            var continued = false;
            scene.LevelContinue.OnLevelContinued += () => continued = true;
            // Death hides the map; continuing raises OnLevelContinued and brings back the lowered
            // level label and the map.
            scene.Health.OnPlayerDied();
            Assert.False(scene.MapAnimator.GetBool("shown"));
            scene.LevelContinue.ContinueLevel();
            Assert.True(continued);
            Assert.True(scene.LevelAnimator.GetBool("shown"));
            Assert.True(scene.LevelAnimator.GetBool("lower"));
            Assert.True(scene.MapAnimator.GetBool("shown"));
        }
    }
}
