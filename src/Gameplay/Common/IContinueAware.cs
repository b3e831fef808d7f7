namespace H.Games.DuneRacer.Gameplay.Common
{
    /// <summary>
    /// A part that sets itself back before a level continues.
    /// </summary>
    public interface IContinueAware
    {
        void ResetForContinue();
    }
}
