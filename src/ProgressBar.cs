using UnityEngine;
using UnityEngine.UI;

namespace H.Games.DuneRacer.Output
{
    /// <summary>
    /// Fills its image by a share from 0 to 1.
    /// </summary>
    public class ProgressBar : MonoBehaviour
    {
        [Header("Dependencies")]
        [SerializeField]
        private Image fill;

        public void SetProgress(float progress)
        {
            fill.fillAmount = progress;
        }
    }
}
