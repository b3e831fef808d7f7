/*
 * Runs one scripted session against a freshly built HudScene. Each step either raises a controller
 * event, moves racers or steps the engine through Frames, and then prints what every display
 * holds. Time advances only inside Frames, at FrameTime per engine step, while event raises and
 * moves are instant. The order follows a race: game start, level prepare and countdown, level
 * start on the first round, landing and crash, health loss and death, continue, finish, then the
 * next level.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HudExample
{
    /// <summary>
    /// Plays one session through HudScene, raising the game's events as the rest of the game would,
    /// and prints what the HUD shows after each step.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Four frames make one second and two frames half a second, which is how the step captions
        /// count time.
        /// </summary>
        private const float FrameTime = 0.25f;

        public static void Main()
        {
            var scene = new HudScene();
            Frames(scene, 1);
            Print(scene, "scene loaded");

            scene.Gameplay.OnGameStarted?.Invoke();
            Print(scene, "game start");

            // Subscribed before OnLevelPrepared is raised, so any number counted from then on is
            // printed.
            scene.CountDown.OnCountedDown += number => Console.WriteLine("  (counted down: " + number + ")");
            scene.LevelPrepare.OnLevelPrepared?.Invoke();
            Print(scene, "level prepared");
            for (var second = 0; second < 2; second++)
            {
                Frames(scene, 4);
                Print(scene, "a second later");
            }

            // The player drives at 8 units a round, the bots at 6, 11 and 3.
            float[] botSpeeds = { 6f, 11f, 3f };
            // Racer x is start + speed × round; at round 1 the player is at 8 and the bots at 26,
            // 7 and -9, so only bot 0 is ahead and the player is 2nd. At round 4 the player is at
            // 32 against 44, 40 and 0, making 3rd.
            float[] botStarts = { 20f, -4f, -12f };
            for (var round = 0; round <= 5; round++)
            {
                // The level starts only after round 0 has been printed with everyone on the grid.
                if (round == 1)
                {
                    scene.LevelBegin.OnLevelStarted?.Invoke();
                    Print(scene, "level start");
                }
                Move(scene.Player, 8f * round);
                for (var i = 0; i < HudScene.BotCount; i++)
                    Move(scene.Bots[i].transform, botStarts[i] + botSpeeds[i] * round);
                // Bot 2 drops out of ActiveBots but is still counted in places, so LastPosition
                // stays 4.
                if (round == 4)
                {
                    // The rest of the game culls a bot that drops far behind; it keeps its place.
                    scene.Bots[2].gameObject.SetActive(false);
                }
                Frames(scene, 2);
                Print(scene, round == 0 ? "on the grid" : "race, round " + round + (round == 4 ? ", bot 2 culled" : ""));
            }

            scene.Landing.OnPerfectLanded?.Invoke();
            Print(scene, "perfect landing");
            Frames(scene, 1);
            Print(scene, "a frame later");

            // 0.8 is above both the 0.5 show threshold and the 0.3 shake threshold set in
            // HudScene.
            scene.Landing.OnCrashed?.Invoke(0.8f);
            Print(scene, "crash of 0.8");

            scene.Health.OnPlayerHealthUpdated?.Invoke(60f);
            Print(scene, "health 60");
            // Health is driven to zero before the death event, matching the order a display would
            // see in play.
            scene.Health.OnPlayerHealthUpdated?.Invoke(0f);
            scene.Health.OnPlayerDied?.Invoke();
            Frames(scene, 1);
            Print(scene, "death");

            // ContinueLevel first resets every IContinueAware, then raises OnLevelContinued; full
            // health is reported only after that.
            scene.LevelContinue.ContinueLevel();
            scene.Health.OnPlayerHealthUpdated?.Invoke(scene.Health.MaxHealth);
            Frames(scene, 1);
            Print(scene, "continue");

            scene.LevelFinish.OnLevelFinished?.Invoke(0, true);
            Print(scene, "level finished");
            Frames(scene, 1);
            scene.LevelFinish.OnResultHidden?.Invoke();
            Print(scene, "results hidden");
            Frames(scene, 2);
            Print(scene, "half a second later");

            // Level is assigned before OnLevelUpdated is raised, so a listener reading Level.Level
            // sees the new value.
            scene.Level.Level = 1;
            scene.Level.OnLevelUpdated?.Invoke(1);
            // The new level's start is recorded as the player's current x before OnLevelStarted is
            // raised.
            scene.PathLevel.LevelStart = scene.Player.position.x;
            scene.LevelBegin.OnLevelStarted?.Invoke();
            Frames(scene, 1);
            Print(scene, "next level");
            for (var step = 0; step < 2; step++)
            {
                Frames(scene, 2);
                Print(scene, "half a second later");
            }
        }

        private static void Move(Transform racer, float x)
        {
            // Only x changes; y is kept and z is forced to 0.
            racer.position = new Vector3(x, racer.position.y, 0f);
        }

        /// <summary>
        /// Steps the engine; the camera follows the player, as the rest of the game does.
        /// </summary>
        private static void Frames(HudScene scene, int count)
        {
            for (var i = 0; i < count; i++)
            {
                // The camera is moved before each step, with z at -10, so the frame sees it
                // already over the player.
                scene.Camera.transform.position = new Vector3(scene.Player.position.x, 0f, -10f);
                Engine.Step(FrameTime);
            }
        }

        private static void Print(HudScene scene, string step)
        {
            Console.WriteLine("== {0} (t = {1:0.00} s)", step, Engine.Time);
            Console.WriteLine("  title {0} | level label \"{1}\" {2} | countdown \"{3}\" | health bar {4:0%}",
                State(scene.TitleAnimator), scene.LevelText.text, State(scene.LevelAnimator, "lower", "Update"),
                scene.CountDownText.text, scene.HealthFill.fillAmount);
            Console.WriteLine("  place \"{0}\" {1} | bot labels {2} | map {3}, marker x {4:0.0}",
                scene.PlaceText.text, State(scene.PlaceAnimator), string.Join(" ", scene.BotLabels.Select(
                    (label, i) => string.Format("\"{0}\" {1}", label.text, State(scene.BotLabelAnimators[i])))),
                State(scene.MapAnimator), scene.MapMarker.localPosition.x);
            Console.WriteLine("  left marker {0} | right marker {1}", Marker(scene, scene.Left), Marker(scene, scene.Right));
            // Counts every ParticleSystem found except the theme Dust system, leaving the crash
            // bursts.
            var bursts = Object.FindObjectsOfType<ParticleSystem>().Where(p => p.gameObject != scene.ThemeParticles.gameObject);
            Console.WriteLine("  perfect {0}, background {1}, circle {2} | crash background {3}, bursts {4}, shaken item ({5:0.00}, {6:0.00})",
                Played(scene.Perfect), Played(scene.PerfectBackground), Played(scene.PerfectCircle),
                Played(scene.CrashBackground), bursts.Count(), scene.ShakenItem.localPosition.x,
                scene.ShakenItem.localPosition.y);
            Console.WriteLine("  finish \"{0}\" {1} | pause button {2}", scene.FinishText.text,
                Played(scene.FinishAnimator), State(scene.PauseButton));
            Console.WriteLine("  themes: material _Color1 {0}, _Color2 {1} | particles {2} | image {3} | sprite {4}",
                scene.Material.GetColor("_Color1"), scene.Material.GetColor("_Color2"),
                scene.ThemeParticles.main.startColor, scene.ThemeImage.color, scene.ThemeSprite.color);
        }

        private static string Marker(HudScene scene, HudScene.Marker marker)
        {
            // A marker whose "shown" bool is false prints nothing else.
            if (!marker.Animator.GetBool("shown"))
                return "hidden";
            // FindIndex gives -1 when the flag's sprite matches no skin.
            var skin = Array.FindIndex(scene.Skins, s => s.SkinSprite == marker.Flag.sprite);
            return string.Format("\"{0}\" \"{1}\" flag of bot {2}, height {3:0.00}", marker.Distance.text,
                marker.Position.text, skin, marker.Transform.anchorMin.y);
        }

        private static string Played(Animator animator)
        {
            // Reads "Show" through GetBool, the name Showable also uses for its trigger.
            return animator.GetBool("Show") ? "plays Show" : "idle";
        }

        /// <summary>
        /// "shown" or "hidden", then the other parameters that are set.
        /// </summary>
        private static string State(Animator animator, params string[] parameters)
        {
            // Extra names are appended only when their bool is set, e.g. "shown, lower".
            return (animator.GetBool("shown") ? "shown" : "hidden") +
                string.Concat(parameters.Where(animator.GetBool).Select(p => ", " + p));
        }
    }
}
