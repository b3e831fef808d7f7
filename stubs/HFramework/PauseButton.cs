// Stand-in for the pause button of the maker's outside UI framework (HFramework), used by PauseButtonController.
using System.Collections;
using UnityEngine;

namespace HFramework.GameplayUI
{
    /// <summary>
    /// Shown and hidden through its animator's "shown" bool.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class PauseButton : MonoBehaviour
    {
        public void Hide(bool animate)
        {
            StopAllCoroutines();
            GetComponent<Animator>().SetBool("shown", false);
        }

        public void Show(float delay)
        {
            StartCoroutine(ShowDelayed(delay));
        }

        private IEnumerator ShowDelayed(float delay)
        {
            yield return new WaitForSeconds(delay);
            GetComponent<Animator>().SetBool("shown", true);
        }
    }
}
