/*
 * Builds the table of monster templates, keyed by MonsterTypeId, and hands out Duplicate() results
 * of them. The constructor first loads every MonsterPrototype asset under Resources Data/Monsters
 * and then adds the midget monsters in code. That order matters because the throwing trainee is
 * derived from HairyMidget, which the load step must already have put in the table. Monsters added
 * through AddMonster get an AutoAttack behaviour, while AddMonsterWhithoutDefaultBehaviours leaves
 * them as built.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.BehaviourModules.Dungeons.Midgets;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using CodeBase.StaticData.Data;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories
{
    public class EnemyRepository
    {
        /// <summary>
        /// Public, so callers can reach the stored templates themselves, unlike Get, the indexer
        /// and All, which return Duplicate() results.
        /// </summary>
        public readonly GabbyDictionary<MonsterTypeId, Monster> Monsters = new();
        
        public EnemyRepository()
        {
            Load();
            AddMidgets();
        }

        private void Load()
        {
            // Assets are read from any Resources folder at the path Data/Monsters.
            foreach (MonsterPrototype monsterPrototype in Resources.LoadAll<MonsterPrototype>("Data/Monsters"))
            {
                // Unity's object truth test is false when HitBoxData is unassigned or the asset
                // was destroyed.
                if (monsterPrototype.HitBoxData)
                {
                    // The vertices are set on the template before it is stored, so every later
                    // duplicate starts from them.
                    monsterPrototype.Monster.HitboxVertices = monsterPrototype.HitBoxData.Vertices;
                }
                // Keyed by the TypeId set inside the asset's own Monster.
                Monsters[monsterPrototype.Monster.TypeId] = monsterPrototype.Monster;
            }
        }

        /// <summary>
        /// Casts the int straight to MonsterTypeId, so any int is accepted as an id.
        /// </summary>
        public Monster Get(int id) => 
            Monsters[(MonsterTypeId) id].Duplicate();

        /// <summary>
        /// Goes through the indexer, which already calls Duplicate(), and duplicates that result
        /// again.
        /// </summary>
        public Monster Get(MonsterTypeId id) => 
            this[id].Duplicate();

        public List<Monster> All() => 
            Monsters
                .Select(x => x.Value.Duplicate())
                .ToList();

        private void AddMidgets()
        {
            AddMonster(MonsterTypeId.Slumberwrath,
                new Monster("Runaway Slumberwrath", 1000)
                    .CombatParams(18, 23, 5)
                    .Animator("Gameplay/Enemies/slumberwrath/OverrideController")
                    .Level(5)
                    .XpReward(10)
                    .GoldReward(50)
                    .Scale(2f)
                    .HitboxKey("slumberwrath"));

            // The trainee starts from HairyMidget's data with an empty behaviour list and gets
            // AutoAttack from AddMonster. It then gains a knife-throwing behaviour that applies
            // MidgetKnifeBleed on reach, and ThrowingTrainee. These later additions act on the
            // same object that AddMonster stored.
            CloneExceptBehaviours(MonsterTypeId.HairyMidget, MonsterTypeId.HairyMidgetThrowingTrainee)
                .AddBehaviour(
                    new ThrowProjectileImprint
                    {
                        ProjectilePrefPath = "Gameplay/Enemies/Midgets/hairymidget_eyepatch/throwingKnife",
                        LaunchType = global::Gameplay.Projectiles.LaunchType.Linear,
                        Cooldown = 2f,
                        LinearAngularVelocity = 20,
                        LinearSpeed = 5f,
                        OnReachEffect = EffectTypeId.MidgetKnifeBleed,
                        ReachEffectAoe = 100,
                        StartPos = new Vector3(-.8f, .41f, -1),
                        StaminaDamageOnBlock = 10
                    })
                .AddSimpleBehaviour<ThrowingTrainee>();

            // These three are registered without AutoAttack and carry only the settings shown.
            AddMonsterWhithoutDefaultBehaviours(MonsterTypeId.DrMidgetUnarmed,
                new Monster("Dr. Midget", 600)
                    .Animator("Gameplay/Enemies/Midgets/dr_midget_unarmed/OverrideController")
                    .HitboxKey("fireMidget"));

            AddMonsterWhithoutDefaultBehaviours(MonsterTypeId.HairyMidgetMutantSacrifice,
                new Monster("Hairy Mutant", 60)
                    .Animator("Gameplay/Enemies/Midgets/mutant_hairy/SacrificeOverrideController")
                    .HitboxKey("hairyMutant")
                    .Scale(2f));

            AddMonsterWhithoutDefaultBehaviours(MonsterTypeId.BaldMidgetMutantSacrifice,
                new Monster("Bald Mutant", 60)
                    .Animator("Gameplay/Enemies/Midgets/mutant_bald/SacrificeOverrideController")
                    .HitboxKey("baldMutant")
                    .Scale(2f));
        }
        
        private Monster CloneExceptBehaviours(MonsterTypeId prototype, MonsterTypeId asNewId)
        {
            // Starts from the indexer's Duplicate() result, not the stored template, and then
            // swaps in a fresh empty behaviour list.
            Monster clone = this[prototype];
            clone.BehaviourModules = new List<global::CodeBase.Gameplay.BehaviourModules.Imprints.BehaviuorImprint>();

            AddMonster(asNewId, clone);

            return clone;
        }

        private Monster Clone(MonsterTypeId prototype, MonsterTypeId asNewId)
        {
            Monster clone = this[prototype];
            // Reads the stored template's modules and drops SimpleImprint<AutoAttack>, so the
            // clone does not carry the template's AutoAttack next to the one AddMonster adds.
            clone.BehaviourModules =
                Monsters[prototype].BehaviourModules
                    .Where(x => (x is global::CodeBase.Gameplay.BehaviourModules.Imprints.SimpleImprint<AutoAttack>) == false)
                    .ToList();

            AddMonster(asNewId, clone);

            return clone;
        }
        
        private void AddMonster(MonsterTypeId typeId, Monster monster)
        {
            monster.TypeId = typeId;
            // Every monster added here gets AutoAttack; the midget derivations rely on this
            // instead of adding it themselves.
            monster.AddSimpleBehaviour<AutoAttack>();
            
            Monsters.Add(monster.TypeId, monster);
        }

        private void AddMonsterWhithoutDefaultBehaviours(MonsterTypeId typeId, Monster monster)
        {
            monster.TypeId = typeId;
            Monsters.Add(monster.TypeId, monster);
        }

        /// <summary>
        /// Routes through Get(int), so indexing also returns a Duplicate() result.
        /// </summary>
        public Monster this[MonsterTypeId typeId] =>
            Get((int) typeId);
    }
}
