using UnityEngine;

namespace H.Games.DuneRacer.Configs.Store.Items
{
    /// <summary>
    /// A skin in the store: its flag sprite and colours.
    /// </summary>
    public class SkinItemConfig : ScriptableObject
    {
        public Sprite SkinSprite;
        public SkinColor SkinColor;
    }
}
