using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    /// <summary>
    /// Race places of the player and all the bots, by x: 1 is the racer farthest ahead. Bots whose
    /// GameObject is inactive still hold their places but are not among ActiveBots.
    /// </summary>
    public class BotsController : MonoBehaviour
    {
        [Header("Dependencies")]
        [SerializeField]
        private Transform player;
        [SerializeField]
        private BotController[] bots;

        public IEnumerable<BotController> ActiveBots => bots.Where(bot => bot.gameObject.activeSelf);

        /// <summary>
        /// The number of racers, the player included.
        /// </summary>
        public int LastPosition => bots.Length + 1;

        public int GetCurrentPosition()
        {
            return GetPositionAt(player.position.x);
        }

        /// <summary>
        /// The place of bot number id, counting the player.
        /// </summary>
        public int GetBotPosition(int id)
        {
            var x = bots[id].transform.position.x;
            return GetPositionAt(x) + (player.position.x > x ? 1 : 0);
        }

        /// <summary>
        /// The bot at the zero-based index in the race order of the bots alone; null past either end.
        /// </summary>
        public BotController GetBotAtPosition(int index)
        {
            return bots.OrderByDescending(bot => bot.transform.position.x).ElementAtOrDefault(index);
        }

        private int GetPositionAt(float x)
        {
            return bots.Count(bot => bot.transform.position.x > x) + 1;
        }
    }
}
