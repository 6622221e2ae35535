namespace CodeBase.Gameplay.BehaviourModules.CastSpells
{
    /// <summary>
    /// Values 1 and 2 are not used; keep 3 and 4 as they are.
    /// </summary>
    public enum MonsterSpellTarget
    {
        DefinedByPicker = 0,
        SpawnPoints = 3,
        HeroPosition = 4
    }
}
