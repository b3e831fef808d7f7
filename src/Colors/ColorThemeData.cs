/*
 * A serializable list of colors forming one theme, plus a color-by-color blend between two themes.
 */
using System;
using UnityEngine;

namespace H.Games.DuneRacer.Output.Colors
{
    [Serializable]
    public class ColorThemeData
    {
        public Color[] Colors;

        public static ColorThemeData Lerp(ColorThemeData from, ColorThemeData to, float t)
        {
            // The result takes its length from the first theme, so the second theme needs at least
            // as many colors. Color.Lerp clamps t to 0..1.
            var result = new ColorThemeData
            {
                Colors = new Color[from.Colors.Length]
            };

            for (var i = 0; i < result.Colors.Length; i++)
            {
                result.Colors[i] = Color.Lerp(from.Colors[i], to.Colors[i], t);
            }

            return result;
        }
    }
}
