/*
 * Caches the Animator that RequireComponent puts on its object during Awake; Show sets that
 * Animator's "Show" trigger, so calling it before Awake finds no Animator.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Common
{
    /// <summary>
    /// Plays its animator's "Show" trigger.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class Showable : MonoBehaviour
    {
        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        public void Show()
        {
            animator.SetTrigger("Show");
        }
    }
}
