/*
 * Runs a visible countdown once a level is prepared. For each number from countFrom down to 1, it
 * shows the number, fires the "Show" trigger, reports the number to OnCountedDown listeners and
 * then waits a fixed interval.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using H.Games.DuneRacer.Levels;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Output
{
    public class CountDownDisplay : MonoBehaviour
    {
        [SerializeField]
        private float interval;
        [SerializeField]
        private Text text;
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private LevelPrepareController levelPrepareController;

        /// <summary>
        /// Receives each number as it appears: 3, 2, 1 with the default. 0 is never shown or
        /// reported.
        /// </summary>
        public UnityAction<int> OnCountedDown;

        [SerializeField]
        private int countFrom = 3;

        void OnEnable()
        {
            levelPrepareController.OnLevelPrepared += ProcessLevelPrepared;
        }

        void OnDisable()
        {
            if (levelPrepareController != null)
                levelPrepareController.OnLevelPrepared -= ProcessLevelPrepared;
        }

        private void ProcessLevelPrepared()
        {
            StartCoroutine(CountDown());
        }

        private IEnumerator CountDown()
        {
            // A countFrom of 0 or less shows nothing. The coroutine ends after the wait that
            // follows 1.
            for (var i = countFrom; i > 0; i--)
            {
                text.text = i.ToString();
                animator.SetTrigger("Show");
                if (OnCountedDown != null)
                    OnCountedDown(i);
                yield return new WaitForSeconds(interval);
            }
        }
    }
}
