/*
 * Cape armor that carries a dodge skill id. It is built through With, because the full constructor
 * is private. Its DodgeSpell is fetched from the spell repository on first access.
 */
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.StaticData.Repositories;
using Data.Enums;
using Mechanics;

namespace Assets.CodeBase.Gameplay.Mechanics.Items
{
    public class Cape : Armor
    {
        private DodgeSpell _dodgeSpell;

        public SkillTypeId DodgeSkillId;
        public override ItemType ItemType => ItemType.Cape;
        /// <summary>
        /// Once a non-null spell is cached, later changes to DodgeSkillId are not picked up. A null
        /// result is looked up again on the next access.
        /// </summary>
        public DodgeSpell DodgeSpell => _dodgeSpell ??= Repo.Spells.GetById(DodgeSkillId) as DodgeSpell;

        private Cape(string name, int defense, int levelReq, int width, int height, string imagePath)
            : base(name, defense, levelReq, width, height, imagePath) { }

        public static Cape With(string name, int defense, int levelReq, int width, int height, string imagePath,
            SkillTypeId dodgeSkillId)
        {
            return new Cape(name, defense, levelReq, width, height, imagePath)
            {
                DodgeSkillId = dodgeSkillId
            };
        }

        public Cape() {}
    }
}
