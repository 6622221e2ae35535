/*
 * Ties a monster view to its gameplay Monster, ability arbiter, UI, graphics, hit detector,
 * conductor and attached behaviour modules. It also provides activation, death, cleanup and
 * battle-entry calls. SwapMonster replaces the Monster behind the same view. IPackController
 * exposes the list of monsters currently active in a pack.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Enemies.Abstract {
    public interface IGameMonster {
        AbilityArbiter Arbiter { get; }
        Monster Monster { get; set; }

        bool IsActive { get; set; }

        Transform transform { get; }
        Vector3 WorldPosition { get; set; }
        EnemyUI EnemyUI { get; }
        EnemyGraphics Graphics { get; }
        EnemyHitDetector HitDetector { get; set; }
        List<IBehaviour> AttachedModules { get; }
        bool SuppressDeathFx { get; set; }
        EnemyConductor Conductor { get; set; }
        void Activate();
        void Deactivate();
        void KillMonster();
        void CleanUp(bool destroyAfter);
        void EnteredBattle();
        /// <summary>
        /// When omitted, behavioursStays and forceToIdle both default to false.
        /// </summary>
        void SwapMonster(Monster newMonster, bool behavioursStays = false, bool forceToIdle = false);
    }

    public interface IPackController {
        List<IGameMonster> ActivePack { get; }
    }
}
