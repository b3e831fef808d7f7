/*
 * Builds, entirely in code, the scene a Unity loader would produce for the HUD. Each GameObject
 * comes from Make, which creates it inactive and records it in objects. Components are added to
 * it, and their private serialized fields are filled by name through Set. Only the constructor's
 * last loop activates everything, so every component already holds its references when it becomes
 * active. The readonly fields expose the controllers, texts, animators, transforms and colour
 * targets, so a driver can raise events and read back what each display shows.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using H.Games.DuneRacer.Cameras;
using H.Games.DuneRacer.Configs.Store.Items;
using H.Games.DuneRacer.Core;
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Gameplay.Common;
using H.Games.DuneRacer.Gameplay.Player;
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Output;
using H.Games.DuneRacer.Output.Colors;
using H.Games.DuneRacer.Output.Common;
using H.Games.DuneRacer.Output.Environment;
using H.Games.DuneRacer.Output.Indicators;
using H.Games.DuneRacer.Output.Particles;
using H.Games.DuneRacer.Paths;
using H.Games.DuneRacer.Paths.Segments;
using HFramework.GameplayUI;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HudExample
{
    /// <summary>
    /// What the Unity scene would hold: every controller and display on GameObjects, their
    /// [SerializeField] fields filled as scene loading fills them, then activated.
    /// </summary>
    public class HudScene
    {
        /// <summary>
        /// One rival distance marker and the parts it shows.
        /// </summary>
        public class Marker
        {
            /// <summary>
            /// All five parts live on one GameObject built by MakeMarker; Transform is the
            /// RectTransform whose anchorMin.y is printed as the marker's height.
            /// </summary>
            public Animator Animator;
            public Text Distance;
            public Text Position;
            public Image Flag;
            public RectTransform Transform;
        }

        /// <summary>
        /// Sizes Bots, Skins, BotLabels and BotLabelAnimators, and bounds both bot loops in the
        /// constructor; the colors array there has three entries, so a larger count would index
        /// past its end.
        /// </summary>
        public const int BotCount = 3;

        public readonly GameplayController Gameplay;
        public readonly LevelController Level;
        public readonly LevelPrepareController LevelPrepare;
        public readonly LevelBeginController LevelBegin;
        public readonly LevelContinueController LevelContinue;
        public readonly LevelFinishController LevelFinish;
        public readonly PlayerHealthController Health;
        public readonly PlayerLandingController Landing;
        public readonly PathLevelController PathLevel;
        public readonly Camera Camera;
        public readonly Transform Player;
        public readonly BotsController BotsController;
        /// <summary>
        /// This array object itself is stored into BotsController's private bots field by Set, so
        /// BotsController and this field refer to the same three controllers.
        /// </summary>
        public readonly BotController[] Bots = new BotController[BotCount];
        public readonly SkinItemConfig[] Skins = new SkinItemConfig[BotCount];
        /// <summary>
        /// The only material the MaterialColorSwitcher is given; its _Color1 and _Color2 are what
        /// gets printed for the material theme.
        /// </summary>
        public readonly Material Material = new Material { name = "Dunes" };
        /// <summary>
        /// Created outside Make, so it is not in objects and the final activation loop never turns
        /// it on.
        /// </summary>
        public readonly GameObject CrashTemplate;

        public readonly Image HealthFill;
        public readonly Text LevelText;
        public readonly Animator LevelAnimator;
        public readonly CountDownDisplay CountDown;
        public readonly Text CountDownText;
        public readonly Animator TitleAnimator;
        public readonly Animator MapAnimator;
        public readonly Transform MapMarker;
        public readonly Text PlaceText;
        public readonly Animator PlaceAnimator;
        public readonly TextMesh[] BotLabels = new TextMesh[BotCount];
        public readonly Animator[] BotLabelAnimators = new Animator[BotCount];
        public readonly Marker Left;
        public readonly Marker Right;
        public readonly Text FinishText;
        public readonly Animator FinishAnimator;
        public readonly Animator PauseButton;
        public readonly Animator Perfect;
        public readonly Animator PerfectBackground;
        public readonly Animator PerfectCircle;
        public readonly Animator CrashBackground;
        public readonly Transform ShakenItem;
        public readonly ColorThemeData[] Themes;
        public readonly ParticleSystem ThemeParticles;
        public readonly Image ThemeImage;
        public readonly SpriteRenderer ThemeSprite;
        public readonly ImageColorSwitcher ImageSwitcher;

        /// <summary>
        /// Every GameObject made through Make, in creation order; the constructor's closing loop
        /// activates exactly these.
        /// </summary>
        private readonly List<GameObject> objects = new List<GameObject>();

        public HudScene()
        {
            // A new scene replaces the one loaded before.
            Engine.Reset();

            // One GameObject carries every controller, so their GetComponent lookups and the
            // references handed to displays all point at this object.
            var game = Make("Game");
            Gameplay = game.AddComponent<GameplayController>();
            Level = game.AddComponent<LevelController>();
            LevelPrepare = game.AddComponent<LevelPrepareController>();
            LevelBegin = game.AddComponent<LevelBeginController>();
            LevelContinue = game.AddComponent<LevelContinueController>();
            LevelFinish = game.AddComponent<LevelFinishController>();
            Health = game.AddComponent<PlayerHealthController>();
            // The driver restores health to this value on continue, so the bar's full value comes
            // from here.
            Health.MaxHealth = 100f;
            Landing = game.AddComponent<PlayerLandingController>();
            // Set returns the component it filled, which lets creation, field filling and
            // assignment happen in one expression.
            PathLevel = Set(game.AddComponent<PathLevelController>(), "levelLength", 200f);

            // With size 10 inside the range 5 to 15 set below,
            // CameraDistanceController.OrtographicSizeRatio is (10 - 5) / (15 - 5) = 0.5.
            Camera = Set(Make("Main Camera").AddComponent<Camera>(), "orthographicSize", 10f);
            var cameraDistance = Set(game.AddComponent<CameraDistanceController>(), "camera", Camera,
                "orthographicSizeRange", new FloatRange { Min = 5f, Max = 15f });
            Player = Make("Player").transform;

            // One colour per bot, indexed by the same i as Skins and Bots.
            var colors = new[] { new Color(0.9f, 0.3f, 0.2f), new Color(0.2f, 0.6f, 0.9f), new Color(0.3f, 0.8f, 0.3f) };
            for (var i = 0; i < BotCount; i++)
            {
                Skins[i] = ScriptableObject.CreateInstance<SkinItemConfig>();
                // Each skin gets its own sprite object; the driver identifies which bot a marker's
                // flag belongs to by comparing against these, so they must stay distinct.
                Skins[i].SkinSprite = new Sprite { name = "Flag " + i };
                Skins[i].SkinColor = new SkinColor { Default = colors[i] };
                Bots[i] = Make("Bot " + i).AddComponent<BotController>();
                Bots[i].SkinConfig = Skins[i];
            }
            // Fills BotsController's private player and bots fields; every place it computes
            // depends on these two references.
            BotsController = Set(game.AddComponent<BotsController>(), "player", Player, "bots", Bots);
            var positionController = Set(game.AddComponent<CurrentPositionController>(), "botsController",
                BotsController);

            // The path rises and falls every 20 units, from x -100 to 300.
            var segments = new PathSegment[20];
            for (var i = 0; i < segments.Length; i++)
            {
                segments[i] = Set(Make("Segment " + i).AddComponent<PathSegment>(), "length", 20f);
                // Segment i starts at x = -100 + 20i, so segment 19 starts at 280 and ends at 300;
                // y cycles through -3, -1, 1, 3 as i % 4 goes 0 to 3, e.g. segment 5 sits at (0,
                // -1).
                segments[i].transform.position = new Vector3(-100f + 20f * i, i % 4 * 2f - 3f, 0f);
            }
            var path = Set(game.AddComponent<PathController>(), "segments", segments);

            var display = Make("Health Bar");
            HealthFill = display.AddComponent<Image>();
            // HealthFill is both the ProgressBar's fill and what the driver prints as the health
            // bar, through its fillAmount.
            var progressBar = Set(display.AddComponent<ProgressBar>(), "fill", HealthFill);
            Set(display.AddComponent<PlayerHealthDisplay>(), "progressBar", progressBar,
                "playerHealthController", Health);

            display = Make("Level Label");
            LevelText = display.AddComponent<Text>();
            // Set takes any number of name and value pairs; here one call wires the level label to
            // the level, health, begin, continue and finish controllers.
            Set(display.AddComponent<CurrentLevelDisplay>(), "updateLevelDuration", 0.5f, "currentLevel", LevelText,
                "levelController", Level, "playerHealthController", Health, "levelBeginController", LevelBegin,
                "levelContinueController", LevelContinue, "levelFinishController", LevelFinish);
            // The Animator is fetched, not added, so it has to be present on the object once the
            // display is added; otherwise SetBool here would hit null.
            LevelAnimator = display.GetComponent<Animator>();
            LevelAnimator.SetBool("shown", true);

            display = Make("Count Down");
            CountDownText = display.AddComponent<Text>();
            // Unlike the level label, the countdown's Animator is added explicitly and passed in
            // as a field.
            CountDown = Set(display.AddComponent<CountDownDisplay>(), "interval", 1f, "text", CountDownText,
                "animator", display.AddComponent<Animator>(), "levelPrepareController", LevelPrepare);

            display = Make("Title");
            Set(display.AddComponent<StateDependentDisplay>(), "gameplayController", Gameplay);
            TitleAnimator = display.GetComponent<Animator>();
            TitleAnimator.SetBool("shown", true);

            display = Make("Map");
            Set(display.AddComponent<MapProgressDisplay>(), "levelBeginController", LevelBegin,
                "levelContinueController", LevelContinue, "levelFinishController", LevelFinish,
                "playerHealthController", Health);
            MapAnimator = display.GetComponent<Animator>();
            MapMarker = Make("Map Marker").transform;
            // The map marker is a separate GameObject whose localPosition.x the driver prints;
            // positionRange bounds it between -100 and 100.
            Set(display.AddComponent<MapProgressIndicator>(), "positionRange", new FloatRange { Min = -100f, Max = 100f },
                "indicator", MapMarker, "player", Player, "pathLevelController", PathLevel,
                "levelBeginController", LevelBegin);

            display = Make("Place");
            PlaceText = display.AddComponent<Text>();
            Set(display.AddComponent<CurrentPositionDisplay>(), "updatePositionDuration", 0.5f,
                "currentPosition", PlaceText, "levelBeginController", LevelBegin,
                "levelFinishController", LevelFinish, "currentPositionController", positionController);
            PlaceAnimator = display.GetComponent<Animator>();

            for (var i = 0; i < BotCount; i++)
            {
                display = Make("Bot Label " + i);
                BotLabels[i] = display.AddComponent<TextMesh>();
                BotLabelAnimators[i] = display.AddComponent<Animator>();
                // Private fields are filled through Set, while Id and the controllers below go
                // through public members of the same component.
                var label = Set(display.AddComponent<BotPositionDisplay>(), "updatePositionDuration", 0.5f,
                    "animator", BotLabelAnimators[i], "currentPosition", BotLabels[i]);
                // Id ties label i to Bots[i], the index that BotsController.GetBotPosition takes.
                label.Id = i;
                label.LevelBeginController = LevelBegin;
                label.LevelFinishController = LevelFinish;
                label.BotsController = BotsController;
            }

            // One DistanceIndicatorConfig instance is shared by both markers, so changing it
            // affects left and right alike.
            var indicatorConfig = ScriptableObject.CreateInstance<DistanceIndicatorConfig>();
            indicatorConfig.TargetFollowSpeed = 0.5f;
            // MakeMarker hands back the DistanceIndicator through out, because DistanceIndicators
            // needs the indicator while the driver needs the Marker parts.
            Left = MakeMarker("Left Marker", indicatorConfig, out var leftIndicator);
            Right = MakeMarker("Right Marker", indicatorConfig, out var rightIndicator);
            var indicatorsConfig = ScriptableObject.CreateInstance<DistanceIndicatorsConfig>();
            indicatorsConfig.ActiveLeftBotDistanceMin = new FloatRange { Min = 8f, Max = 12f };
            indicatorsConfig.ActiveLeftBotDistanceMax = 60f;
            indicatorsConfig.ActiveRightBotDistanceMin = new FloatRange { Min = 8f, Max = 12f };
            indicatorsConfig.ActiveRightBotDistanceMax = 60f;
            indicatorsConfig.DistanceDisplayRange = new FloatRange { Min = 0f, Max = 99f };
            // The only display given the path and camera distance controllers alongside the bots
            // and the player.
            Set(Make("Distance Indicators").AddComponent<DistanceIndicators>(), "config", indicatorsConfig,
                "leftIndicator", leftIndicator, "rightIndicator", rightIndicator, "levelBeginController", LevelBegin,
                "levelContinueController", LevelContinue, "levelFinishController", LevelFinish,
                "playerHealthController", Health, "botsController", BotsController, "player", Player, "pathController", path,
                "cameraDistanceController", cameraDistance);

            display = Make("Finish");
            FinishText = display.AddComponent<Text>();
            FinishAnimator = display.AddComponent<Animator>();
            Set(display.AddComponent<FinishLevelDisplay>(), "text", FinishText, "animator", FinishAnimator,
                "levelFinishController", LevelFinish);

            // The Animator is read from the PauseButton's GameObject right after adding it, then
            // preset to "shown".
            PauseButton = Make("Pause Button").AddComponent<PauseButton>().GetComponent<Animator>();
            PauseButton.SetBool("shown", true);
            Set(Make("Pause Button Controller").AddComponent<PauseButtonController>(), "showButtonDelay", 0.5f,
                "levelFinishController", LevelFinish);

            // Each landing display is fetched as its Animator, whose "Show" bool the driver
            // reports as played or idle.
            Perfect = Set(Make("Perfect").AddComponent<PerfectDisplay>(), "delay", 0.25f,
                "playerLandingController", Landing).GetComponent<Animator>();
            PerfectBackground = Set(Make("Perfect Background").AddComponent<PerfectBackground>(),
                "playerLandingController", Landing).GetComponent<Animator>();
            PerfectCircle = Set(Make("Perfect Circle").AddComponent<PerfectCircle>(),
                "playerLandingController", Landing, "target", Player).GetComponent<Animator>();
            CrashBackground = Set(Make("Crash Background").AddComponent<CrashBackground>(), "minShowValue", 0.5f,
                "playerLandingController", Landing).GetComponent<Animator>();

            // The particle template is a prefab: it stays inactive, and the pool copies it.
            CrashTemplate = new GameObject("Crash Burst", typeof(ParticleSystem));
            // Left inactive here, and since it is not in objects the activation loop never turns
            // it on.
            CrashTemplate.SetActive(false);
            Set(Make("Crash Particles").AddComponent<CrashParticles>(), "minShowValue", 0.5f,
                "offset", new Vector3(0f, 1f, 0f), "template", CrashTemplate, "target", Player,
                "playerLandingController", Landing);
            var shaker = Set(Make("Shaken Item").AddComponent<ItemShaker>(), "duration", 0.5f, "interval", 0.25f,
                "strength", 1f);
            // The shaker's own transform is exposed; the driver prints its localPosition to show
            // the shake.
            ShakenItem = shaker.transform;
            // The camera shaker does not move the camera itself here; it is wired to the
            // ItemShaker above.
            Set(Make("Camera Shaker").AddComponent<CameraShaker>(), "minShakeValue", 0.3f,
                "playerLandingController", Landing, "itemShaker", shaker);

            // Three themes of two colours: sand, dusk and night.
            Themes = new[]
            {
                new ColorThemeData { Colors = new[] { new Color(0.9f, 0.8f, 0.5f), new Color(0.6f, 0.4f, 0.2f) } },
                new ColorThemeData { Colors = new[] { new Color(0.8f, 0.4f, 0.3f), new Color(0.3f, 0.2f, 0.4f) } },
                new ColorThemeData { Colors = new[] { new Color(0.2f, 0.2f, 0.4f), new Color(0.1f, 0.1f, 0.2f) } }
            };
            // Shared name and value pairs for all four colour switchers; each is filled from them
            // first, then by an outer Set with its own fields.
            object[] switcherFields = { "duration", 1f, "interval", 0.25f, "colorThemes", Themes,
                "levelController", Level, "levelBeginController", LevelBegin };
            // numOfColors is 2, matching the two colours in each theme above; the boxed int must
            // match the field's type for SetValue to accept it.
            Set(Set(Make("Material Colors").AddComponent<MaterialColorSwitcher>(), switcherFields),
                "numOfColors", 2, "material", Material);
            ThemeParticles = Make("Dust").AddComponent<ParticleSystem>();
            Set(Set(ThemeParticles.gameObject.AddComponent<ParticleColorSwitcher>(), switcherFields),
                "particleSystem", ThemeParticles);
            // Set returns the ImageColorSwitcher itself, and its Image is read from the same
            // GameObject.
            ImageSwitcher = Set(Make("Sky").AddComponent<ImageColorSwitcher>(), switcherFields);
            ThemeImage = ImageSwitcher.GetComponent<Image>();
            ThemeSprite = Set(Make("Dune").AddComponent<SpriteColorSwitcher>(), switcherFields)
                .GetComponent<SpriteRenderer>();

            // Activation comes last, in creation order, after every field in the scene has been
            // filled.
            foreach (var gameObject in objects)
                gameObject.SetActive(true);
        }

        private Marker MakeMarker(string name, DistanceIndicatorConfig config, out DistanceIndicator indicator)
        {
            // Passing RectTransform makes the new object's transform a RectTransform, so the cast
            // below succeeds.
            var gameObject = Make(name, typeof(RectTransform));
            var marker = new Marker
            {
                Animator = gameObject.AddComponent<Animator>(),
                Distance = gameObject.AddComponent<Text>(),
                Position = gameObject.AddComponent<Text>(),
                Flag = gameObject.AddComponent<Image>(),
                Transform = (RectTransform)gameObject.transform
            };
            // Distance and Position are two Text components on the same GameObject and are told
            // apart only by the field each is assigned to.
            indicator = Set(gameObject.AddComponent<DistanceIndicator>(), "animator", marker.Animator,
                "distance", marker.Distance, "position", marker.Position, "flag", marker.Flag, "config", config);
            return marker;
        }

        /// <summary>
        /// An inactive GameObject, activated once the whole scene is filled.
        /// </summary>
        private GameObject Make(string name, params Type[] components)
        {
            var gameObject = new GameObject(name, components);
            // Deactivated at once, so nothing on it runs while its fields are still being filled.
            gameObject.SetActive(false);
            objects.Add(gameObject);
            return gameObject;
        }

        /// <summary>
        /// Fills fields by name, in pairs of name and value, as the inspector's values are loaded.
        /// </summary>
        private static T Set<T>(T target, params object[] fields)
        {
            // Names sit at even indices and values at odd ones; an odd-length array would read
            // past the end at fields[i + 1].
            for (var i = 0; i < fields.Length; i += 2)
            {
                // The search restarts from the runtime type for every pair, because the previous
                // pair may have walked up the hierarchy.
                var type = target.GetType();
                FieldInfo field;
                // DeclaredOnly with NonPublic makes each class in the chain be checked on its own;
                // a private field declared on a base class is not returned from the derived type,
                // so the loop climbs BaseType until it finds it. A name found nowhere leaves type
                // null, and the next GetField throws.
                while ((field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) == null)
                    type = type.BaseType;
                // The boxed value must be assignable to the field's type, e.g. float 20f for
                // length, or SetValue throws.
                field.SetValue(target, fields[i + 1]);
            }
            return target;
        }
    }
}
