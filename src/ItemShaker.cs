/*
 * Jitters this object's local x and y for a set duration, one random offset per interval, then
 * snaps it back to the local origin.
 */
using System.Collections;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    public class ItemShaker : MonoBehaviour
    {
        [SerializeField]
        private float duration;
        [SerializeField]
        private float interval;
        [SerializeField]
        private float strength;

        private WaitForSeconds shakeEnumerator;
        private Vector3 shakeVector;


        private void Awake()
        {
            // Built once, so changing interval later alters the loop step but not the actual wait.
            shakeEnumerator = new WaitForSeconds(interval);
        }


        /// <summary>
        /// Each call starts its own coroutine, so overlapping shakes all write the same local
        /// position.
        /// </summary>
        public void Shake(float strengthRatio)
        {
            StartCoroutine(ShakeCoroutine(strengthRatio));
        }

        private IEnumerator ShakeCoroutine(float strengthRatio)
        {
            for (var time = 0f; time < duration; time += interval)
            {
                transform.localPosition = GetShakeVector(strengthRatio);
                yield return shakeEnumerator;
            }
            transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// Offsets are uniform within ± half the scaled strength, and z stays 0. Example: strength
        /// 0.2 and ratio 0.5 give offsets in [-0.05, 0.05].
        /// </summary>
        private Vector3 GetShakeVector(float strengthRatio)
        {
            var realStrength = strength * strengthRatio;
            shakeVector.x = Random.value * realStrength - realStrength / 2;
            shakeVector.y = Random.value * realStrength - realStrength / 2;
            return shakeVector;
        }

    }
}
