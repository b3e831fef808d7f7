/*
 * Applies the first color of the current level theme to the UI Image on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.DuneRacer.Output.Colors
{
    [RequireComponent(typeof(Image))]
    public class ImageColorSwitcher : LevelColorSwitcher
    {
        private Image image;

        protected override void Init()
        {
            // Fetched before base.Init, because base.Init calls SetColors, which uses the image.
            image = GetComponent<Image>();
            base.Init();
        }

        protected override void SetColors(ColorThemeData colorTheme)
        {
            image.color = colorTheme.Colors[0];
        }
    }
}
