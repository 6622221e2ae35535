/*
 * Holds a spell list built at construction from every SkillPrototype asset under the Resources
 * path "Data/Skills". Lookups by int or SkillTypeId scan that list for a matching PrototypeId.
 * They return OdinClone of the first match, or null when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using CodeBase.StaticData.Data;
using Assets.CodeBase.StaticData.EntityIds;
using Common.Serialization;
using UnityEngine;

namespace StaticData.Repositories
{
    public class SpellRepository
    {
        public SpellRepository()
        {
            Skills = new List<Spell>();
            Load();
        }

        /// <summary>
        /// Populated only by Load during construction.
        /// </summary>
        public List<Spell> Skills { get; }

        public Spell this[int typeId] =>
            GetById(typeId);

        public Spell this[SkillTypeId typeId] =>
            GetById(typeId);

        /// <summary>
        /// A missing id yields null instead of throwing, so callers must check the result.
        /// </summary>
        public Spell GetById(int id)
        {
            var item = Skills.FirstOrDefault(x => x.PrototypeId == id);

            return item == null ? null : item.OdinClone();
        }

        /// <summary>
        /// Casts the SkillTypeId to int and compares it against PrototypeId, exactly as the int
        /// overload does.
        /// </summary>
        public Spell GetById(SkillTypeId id)
        {
            var item = Skills.FirstOrDefault(x => x.PrototypeId == (int) id);

            return item == null ? null : item.OdinClone();
        }

        private void Load()
        {
            var skills = Resources.LoadAll<SkillPrototype>("Data/Skills");

            foreach (var skill in skills)
                Skills.Add(skill.Type);
        }
    }
}
