namespace CodeBase.Gameplay.BehaviourModules.CastSpells
{
    /// <summary>
    /// EnemyPack and AttackArea (1 and 2) produce no effects; keep 3 and 4 as they are.
    /// </summary>
    public enum MonsterSpellTarget
    {
        DefinedByPicker = 0,
        EnemyPack = 1,
        AttackArea = 2,
        SpawnPoints = 3,
        HeroPosition = 4
    }
}
