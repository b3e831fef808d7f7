/*
 * Tuning for the distance indicators: for each side, a range for the window's near edge and a
 * fixed far edge, plus the range that measured gaps are mapped onto for display.
 */
using UnityEngine;
using H.Games.DuneRacer.Maths;

namespace H.Games.DuneRacer.Output.Indicators
{
    [CreateAssetMenu(menuName = "Dorrania/Output/Indicators/Distance Indicators Config")]
    public class DistanceIndicatorsConfig : ScriptableObject
    {
        public FloatRange ActiveLeftBotDistanceMin;
        public float ActiveLeftBotDistanceMax;
        public FloatRange ActiveRightBotDistanceMin;
        public float ActiveRightBotDistanceMax;
        public FloatRange DistanceDisplayRange;
    }
}
