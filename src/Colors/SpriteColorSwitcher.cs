/*
 * Tints the SpriteRenderer on the same object with the first color of the current level theme.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Output.Colors
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteColorSwitcher : LevelColorSwitcher
    {
        private SpriteRenderer spriteRenderer;

        protected override void Init()
        {
            // Cached before base.Init, whose SetColors call needs the renderer.
            spriteRenderer = GetComponent<SpriteRenderer>();
            base.Init();
        }

        protected override void SetColors(ColorThemeData colorTheme)
        {
            spriteRenderer.color = colorTheme.Colors[0];
        }
    }
}
