/*
 * Groups the pool of move conductors and the pool of impacts used by hero attacks.
 */
using System;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using Object = UnityEngine.Object;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Pools
{
    public interface IMoveSetPools
    {
        MoveConductorPool MoveConductors { get; }
        ImpactPool Impacts { get; }
    }
}
