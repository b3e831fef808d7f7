using System;
using UnityEngine;

namespace H.Games.DuneRacer.Configs.Store.Items
{
    /// <summary>
    /// A skin's colours; Default tints its flag.
    /// </summary>
    [Serializable]
    public class SkinColor
    {
        public Color Default;
    }
}
