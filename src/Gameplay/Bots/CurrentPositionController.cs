/*
 * Polls BotsController each frame for the player's place and the racer count, and raises
 * OnPositionUpdated(position, lastPosition) only when either differs from the pair stored last
 * time. Both stored values start at 0 and a place is always at least 1, so the first Update always
 * raises.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    /// <summary>
    /// Watches the player's place and the number of racers each frame, and tells when either changes.
    /// </summary>
    public class CurrentPositionController : MonoBehaviour
    {
        [Header("Dependencies")]
        [SerializeField]
        private BotsController botsController;

        public UnityAction<int, int> OnPositionUpdated;

        private int position;
        private int lastPosition;

        private void Update()
        {
            var currentPosition = botsController.GetCurrentPosition();
            var currentLastPosition = botsController.LastPosition;
            // Both values are stored before the event is raised, so a listener reading them sees
            // the new pair.
            if (position != currentPosition || lastPosition != currentLastPosition)
            {
                position = currentPosition;
                lastPosition = currentLastPosition;
                if (OnPositionUpdated != null)
                    OnPositionUpdated(position, lastPosition);
            }
        }
    }
}
