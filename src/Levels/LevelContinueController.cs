using System.Linq;
using H.Games.DuneRacer.Gameplay.Common;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Levels
{
    /// <summary>
    /// Continues a level after the player's death: resets every IContinueAware, then tells of it.
    /// </summary>
    public class LevelContinueController : MonoBehaviour
    {
        public UnityAction OnLevelContinued;

        public void ContinueLevel()
        {
            foreach (var continueAware in FindObjectsOfType<MonoBehaviour>().OfType<IContinueAware>())
                continueAware.ResetForContinue();
            if (OnLevelContinued != null)
                OnLevelContinued();
        }
    }
}
