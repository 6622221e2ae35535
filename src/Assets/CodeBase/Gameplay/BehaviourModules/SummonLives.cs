namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    /// <summary>
    /// How long summoned helpers live: until their summoner dies, until the battle ends, or as
    /// normal enemies of the pack.
    /// </summary>
    public enum SummonLives
    {
        UntilMasterLives = 0,
        UntilBattleEnd = 1,
        OnItsOwn = 2
    }
}
