/*
 * Identifier categories numbered from one; zero, the default value, has no name here.
 */
namespace Infrastructure.Identifiers
{
    public enum Identity
    {
        General = 1,
        Effect = 2,
        Affection = 3,
        AoeAffection = 4,
        Spell = 5,
        Fx = 6,
        Strike = 7,
        Attack = 8,
        DirectedAttack = 9,
        MonsterSpell = 10,
    }
}
