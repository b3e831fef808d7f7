/*
 * Writes the first numOfColors theme colors into numbered color properties of a material.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Output.Colors
{
    public class MaterialColorSwitcher : LevelColorSwitcher
    {
        [SerializeField]
        private int numOfColors;
        [SerializeField]
        private Material material;
        [SerializeField]
        private int firstColor = 1;
        [SerializeField]
        private string colorNameFormat = "_Color{0}";

        protected override void SetColors(ColorThemeData colorTheme)
        {
            // With the defaults, theme color 0 goes to "_Color1", color 1 to "_Color2", and so on.
            // The theme needs at least numOfColors entries.
            for (var i = 0; i < numOfColors; i++)
                material.SetColor(string.Format(colorNameFormat, i + firstColor), colorTheme.Colors[i]);
        }
    }
}
