/*
 * Inspector data for one monster spell, copied into MonsterSpell by its constructor. SpawnPoints
 * is not read by MonsterSpell.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.BehaviourModules.CastSpells.Conditions;
using CodeBase.Gameplay.BehaviourModules.CastSpells.TargetPicking;
using Gameplay.EffectProcessing;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells
{
  [Serializable]
  public class SpellSetup
  {
    public List<EffectDescription> Effects;
    public float Cooldown;
    public MonsterSpellTarget Target;
    public List<SpawnPoint> SpawnPoints;
    public float CastDuration;
    public int CastIndex = 1;
    /// <summary>
    /// SerializeReference lets the list hold instances of concrete SpellCondition subclasses, which
    /// the abstract base type requires.
    /// </summary>
    [SerializeReference]
    public List<SpellCondition> Conditions;
    [SerializeReference]
    public SpellTargetPicker TargetPicker;
  }
}
