/*
 * Checks the edge rules that the HUD jobs rest on: places with culled bots, the ends of
 * FloatRange, when rival markers hide or pin, how levels pick colour themes, how fast changes
 * collapse to the latest, and the crash thresholds. Most tests build a scene through Race or
 * HudScene and advance it with Frames or single Engine.Step calls taken from JobTests.
 */
using H.Games.DuneRacer.Maths;
using HudExample;
using UnityEngine;
using Xunit;
using static Tests.JobTests;

namespace Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void BotsPlacesCountCulledBotsAndEndsGiveNull()
        {
            var scene = Race();
            // Bot 1 is culled by switching off its GameObject, yet it keeps its place in the
            // counts.
            scene.Bots[1].gameObject.SetActive(false);
            var bots = scene.BotsController;
            Assert.Equal(2, bots.GetCurrentPosition());
            Assert.Equal(4, bots.LastPosition);
            // Places are one-based and count the player: bot 1 at -15 is third, behind bot 0 and
            // the player.
            Assert.Equal(3, bots.GetBotPosition(1));
            Assert.Equal(new[] { scene.Bots[0], scene.Bots[2] }, bots.ActiveBots);
            // The index is zero-based over the bots alone, front to back, so 1 finds bot 1 even
            // while culled; -1 and 3 fall outside the three bots.
            Assert.Same(scene.Bots[1], bots.GetBotAtPosition(1));
            Assert.Null(bots.GetBotAtPosition(-1));
            Assert.Null(bots.GetBotAtPosition(3));
        }

        [Fact]
        public void FloatRangeAtItsEnds()
        {
            var range = new FloatRange { Min = 10f, Max = 20f };
            Assert.Equal(10f, range.Lerp(0f));
            // Lerp does not clamp: 10 + (20 − 10) × 1.5 = 25.
            Assert.Equal(25f, range.Lerp(1.5f));
            Assert.Equal(0f, range.GetLerp(10f));
            Assert.Equal(1f, range.GetLerp(20f));
            Assert.True(range.IsIn(10f) && range.IsIn(20f));
            Assert.False(range.IsIn(9.9f) || range.IsIn(20.1f));
        }

        [Fact]
        public void RivalMarkersHideRivalsOutOfRange()
        {
            var scene = Race();
            // The camera's zoom puts the range at 10 to 60: nearer rivals are on screen.
            scene.Bots[0].transform.position = new Vector3(61f, 0f, 0f);
            scene.Bots[1].transform.position = new Vector3(-9f, 0f, 0f);
            // Bot 0 is 61 ahead, past the upper bound, and bot 1 is 9 behind, short of the lower
            // one, so both markers hide.
            Frames(1);
            Assert.False(scene.Right.Animator.GetBool("shown"));
            Assert.False(scene.Left.Animator.GetBool("shown"));
        }

        [Fact]
        public void RivalMarkersPinCulledRivalsAtMaxDistanceAndPathHeight()
        {
            var scene = Race();
            scene.Bots[0].transform.position = new Vector3(100f, 0f, 0f);
            // With every bot culled, the markers still name bot 0 and bot 1, but at the largest
            // distance and at the path's height rather than the bots' own.
            foreach (var bot in scene.Bots)
                bot.gameObject.SetActive(false);
            Frames(2);
            Assert.Equal(new[] { "99+", "#1" }, new[] { scene.Right.Distance.text, scene.Right.Position.text });
            Assert.Equal(scene.Skins[0].SkinSprite, scene.Right.Flag.sprite);
            Assert.Equal(new[] { "99+", "#3" }, new[] { scene.Left.Distance.text, scene.Left.Position.text });
            // Sampled 10 ahead, on the segment at height -1 (viewport 0.45), and 10 behind, at -3 (0.35).
            Assert.Equal(0.475f, scene.Right.Transform.anchorMin.y, 3);
            // 0.425 is half way from the centre 0.5 to the sampled 0.35, just as 0.475 is half way
            // from 0.5 to 0.45.
            Assert.Equal(0.425f, scene.Left.Transform.anchorMin.y, 3);
        }

        [Fact]
        public void RivalMarkersHideWithNoOneBehindOrAhead()
        {
            var scene = Race();
            scene.Bots[1].transform.position = new Vector3(30f, 0f, 0f);
            scene.Bots[2].transform.position = new Vector3(40f, 0f, 0f);
            // All three bots now lead the player, so no one is behind; moving the player to 50
            // then puts them all behind.
            Frames(1);
            Assert.False(scene.Left.Animator.GetBool("shown"));
            Assert.True(scene.Right.Animator.GetBool("shown"));
            scene.Player.position = new Vector3(50f, 0f, 0f);
            Frames(1);
            Assert.False(scene.Right.Animator.GetBool("shown"));
            Assert.True(scene.Left.Animator.GetBool("shown"));
        }

        [Fact]
        public void RivalMarkersHideWhenNoLevelRuns()
        {
            var scene = new HudScene();
            scene.Bots[0].transform.position = new Vector3(20f, 0f, 0f);
            Frames(1);
            // Markers show only from level start until death, again after a continue, and not
            // after finish; each change is read one frame later.
            Assert.False(scene.Right.Animator.GetBool("shown"));
            scene.LevelBegin.OnLevelStarted();
            Frames(1);
            Assert.True(scene.Right.Animator.GetBool("shown"));
            scene.Health.OnPlayerDied();
            Frames(1);
            Assert.False(scene.Right.Animator.GetBool("shown"));
            scene.LevelContinue.ContinueLevel();
            Frames(1);
            Assert.True(scene.Right.Animator.GetBool("shown"));
            scene.LevelFinish.OnLevelFinished(0, true);
            Frames(1);
            Assert.False(scene.Right.Animator.GetBool("shown"));
        }

        [Fact]
        public void ColourThemeIsLevelModuloThemeCount()
        {
            var scene = new HudScene();
            scene.Level.Level = 4;
            Frames(1);
            // Level 4 landing on theme 1 fits 4 mod 3, since the scene holds three themes.
            Assert.Equal(scene.Themes[1].Colors[0], scene.ThemeImage.color);
        }

        [Fact]
        public void ColourThemeDoesNotFadeWhenItStays()
        {
            var scene = new HudScene();
            Frames(1);
            var repainted = new Color(0f, 0f, 0f);
            scene.ThemeImage.color = repainted;
            // Level 3 maps to the same theme as level 0 (3 mod 3), so no fade runs and the black
            // paint is left alone.
            scene.Level.Level = 3;
            scene.LevelBegin.OnLevelStarted();
            Frames(4);
            Assert.Equal(repainted, scene.ThemeImage.color);
        }

        [Fact]
        public void DestroyedColourSwitcherRestoresFirstTheme()
        {
            var scene = new HudScene();
            scene.Level.Level = 2;
            Frames(1);
            // The stub's Destroy sends OnDestroy at once, so the first theme is back before any
            // frame runs.
            Object.Destroy(scene.ImageSwitcher.gameObject);
            Assert.Equal(scene.Themes[0].Colors[0], scene.ThemeImage.color);
        }

        [Fact]
        public void LabelsKeepTheLatestValueWhenChangesComeQuickly()
        {
            var scene = Race();
            Frames(2);
            scene.Player.position = new Vector3(30f, 0f, 0f);
            // Steps of 0.125 s, half the usual, let place, level and label changes arrive on
            // consecutive steps, each replacing the one before it.
            Engine.Step(0.125f);
            scene.Level.OnLevelUpdated(1);
            scene.Player.position = new Vector3(-20f, 0f, 0f);
            Engine.Step(0.125f);
            scene.Level.OnLevelUpdated(2);
            Engine.Step(0.125f);
            // The first changes' delays have passed, but newer changes replaced them.
            Assert.Equal("LEVEL 1", scene.LevelText.text);
            Assert.Equal("2/4", scene.PlaceText.text);
            Assert.Equal("#1", scene.BotLabels[0].text);
            Engine.Step(0.125f);
            Assert.Equal("LEVEL 3", scene.LevelText.text);
            // The player at -20 falls behind bot 1 at -15, so the player is third and bot 1 moves
            // up to second; level 2 shows as LEVEL 3.
            Assert.Equal("3/4", scene.PlaceText.text);
            Assert.Equal("#2", scene.BotLabels[1].text);
        }

        [Fact]
        public void CrashPartsHaveTheirThresholds()
        {
            var scene = new HudScene();
            scene.Landing.OnCrashed(0.29f);
            Assert.Equal(Vector3.zero, scene.ShakenItem.localPosition);
            // The shake's threshold of 0.3 is inclusive; the background's and burst's 0.5 are not.
            scene.Landing.OnCrashed(0.3f);
            Assert.NotEqual(Vector3.zero, scene.ShakenItem.localPosition);
            scene.Landing.OnCrashed(0.5f);
            Assert.False(scene.CrashBackground.GetBool("Show"));
            Assert.Equal(0, Bursts(scene));
        }
    }
}
