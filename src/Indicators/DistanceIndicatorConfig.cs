/*
 * Holds the per-frame easing fraction DistanceIndicator uses to follow its target height; 1 snaps
 * to the target and 0 never moves.
 */
using UnityEngine;


namespace H.Games.DuneRacer.Output.Indicators
{
    [CreateAssetMenu(menuName = "Dorrania/Output/Indicators/Distance Indicator Config")]
    public class DistanceIndicatorConfig : ScriptableObject
    {
        [Range(0f, 1f)]
        public float TargetFollowSpeed;
    }
}
