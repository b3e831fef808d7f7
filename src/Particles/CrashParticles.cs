/*
 * Spawns a crash particle effect at the target plus an offset whenever the player crashes harder
 * than a threshold. The effect is tinted with a start colour that SetColor can change at runtime.
 */
using UnityEngine;
using H.Games.DuneRacer.Gameplay.Player;

namespace H.Games.DuneRacer.Output.Particles
{
    public class CrashParticles : MonoBehaviour
    {
        [SerializeField]
        private float minShowValue;
        [SerializeField]
        private Vector3 offset;
        [SerializeField]
        private GameObject template;
        [SerializeField]
        private Transform target;
        [SerializeField]
        private PlayerLandingController playerLandingController;

        /// <summary>
        /// Main module of the template's particle system. Writes through it change the template
        /// itself, which is how SetColor takes effect.
        /// </summary>
        private ParticleSystem.MainModule mainModule;


        private void Awake()
        {
            var particles = template.GetComponent<ParticleSystem>();
            mainModule = particles.main;
        }

        private void Start()
        {

        }

        private void OnEnable()
        {
            playerLandingController.OnCrashed += ProcessPlayerCrashed;
        }

        private void OnDisable()
        {
            if (playerLandingController != null)
            {
                playerLandingController.OnCrashed -= ProcessPlayerCrashed;
            }
        }


        private void ProcessPlayerCrashed(float crashValue)
        {
            // Strictly greater: a crash exactly at the threshold shows nothing.
            if (crashValue > minShowValue)
            {
                var newObject = CFX_SpawnSystem.GetNextObject(template, true);
                newObject.transform.position = target.position + offset;

                var particles = newObject.GetComponent<ParticleSystem>();
                var main = particles.main;
                // Copies the template's current colour onto the spawned system, so it reflects the
                // last SetColor call.
                main.startColor = mainModule.startColor;
            }
        }

        public void SetColor(Color color)
        {
            mainModule.startColor = color;
        }

    }
}
