/*
 * Optional current-HP and stamina values for a monster. HpChange and StaminaChange each set one
 * value through the private constructor and leave the other null. ToString prints both, empty
 * where null.
 */
namespace Gameplay.Dialogs.StageDialogs
{
    public class MonsterStatChange
    {
        public float? CurrentHp;
        public float? Stamina;

        public MonsterStatChange(float? currentHp, float? stamina)
        {
            CurrentHp = currentHp;
            Stamina = stamina;
        }

        private MonsterStatChange()
        {
            
        }

        public static MonsterStatChange HpChange(float hp) =>
            new MonsterStatChange{CurrentHp = hp};

        public static MonsterStatChange StaminaChange(float stamina) =>
            new MonsterStatChange {Stamina = stamina};

        public override string ToString() => $"{nameof(CurrentHp)}: {CurrentHp}, {nameof(Stamina)}: {Stamina}"; 
    }
}
