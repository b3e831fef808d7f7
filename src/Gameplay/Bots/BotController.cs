using H.Games.DuneRacer.Configs.Store.Items;
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    /// <summary>
    /// One rival racer, with the skin it drives.
    /// </summary>
    public class BotController : MonoBehaviour
    {
        public SkinItemConfig SkinConfig;
    }
}
