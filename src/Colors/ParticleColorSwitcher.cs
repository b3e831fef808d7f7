/*
 * Sets the start color of a particle system to the first color of the current level theme.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Output.Colors
{
    public class ParticleColorSwitcher : LevelColorSwitcher
    {
        [SerializeField]
        private ParticleSystem particleSystem;
        private ParticleSystem.MainModule mainModule;

        private void Awake()
        {
            // Awake runs before Start, so the module is cached before Init first calls SetColors.
            // Setting properties on this module struct writes through to the particle system.
            mainModule = particleSystem.main;
        }

        protected override void SetColors(ColorThemeData colorTheme)
        {
            mainModule.startColor = colorTheme.Colors[0];
        }
    }
}
