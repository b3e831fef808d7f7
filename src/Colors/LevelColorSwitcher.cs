/*
 * Base for components that recolor something per level. At Start it picks a theme by the level
 * number modulo the theme count and applies it at once. On each level start, if the index changed,
 * it fades from the previous theme to the new one in fixed time steps. Subclasses only supply
 * SetColors for their target, and on destroy the first theme is restored.
 */
using System.Collections;
using H.Games.DuneRacer.Levels;
using UnityEngine;

namespace H.Games.DuneRacer.Output.Colors
{
    public abstract class LevelColorSwitcher : MonoBehaviour
    {
        [SerializeField]
        private float duration;
        [SerializeField]
        private float interval = 0.1f;
        [SerializeField]
        private ColorThemeData[] colorThemes;
        [SerializeField]
        private LevelController levelController;
        [SerializeField]
        private LevelBeginController levelBeginController;

        /// <summary>
        /// Cached wait object, reused for every step of the fade.
        /// </summary>
        private WaitForSeconds intervalEnumeration;
        /// <summary>
        /// Index of the theme currently applied; fades start from it.
        /// </summary>
        private int prevThemeIndex;

        private void Start()
        {
            Init();
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
            // Stops any fade first so it cannot write after the reset, then leaves the target on
            // theme 0.
            SetColors(colorThemes[0]);
        }

        protected virtual void Init()
        {
            intervalEnumeration = new WaitForSeconds(interval);
            // Levels wrap through the themes: with 3 themes, level 5 uses index 2. At least one
            // theme is required.
            var themeIndex = levelController.Level % colorThemes.Length;
            SetColors(colorThemes[themeIndex]);
            prevThemeIndex = themeIndex;
        }

        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
        }

        private void OnDisable()
        {
            if (levelBeginController != null)
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
        }

        private void ProcessLevelStarted()
        {
            var prevTheme = colorThemes[prevThemeIndex];

            var themeIndex = levelController.Level % colorThemes.Length;
            // The same index, for example levels 1 and 4 with 3 themes, means no fade.
            if (prevThemeIndex != themeIndex)
            {
                var theme = colorThemes[themeIndex];
                prevThemeIndex = themeIndex;
                StartCoroutine(SwitchColor(prevTheme, theme));
            }
        }

        protected abstract void SetColors(ColorThemeData colorTheme);

        private IEnumerator SwitchColor(ColorThemeData from, ColorThemeData to)
        {
            var time = 0f;
            // Steps by the interval, not by frame time: duration 1 and interval 0.1 apply t = 0,
            // 0.1, … 0.9, one wait apart.
            while (time < duration)
            {
                SetColors(ColorThemeData.Lerp(from, to, time / duration));
                time += interval;
                yield return intervalEnumeration;
            }

            // Lands exactly on the target theme; with a duration of 0 this is the only step.
            SetColors(ColorThemeData.Lerp(from, to, 1));
        }
    }
}
