/*
 * Per-weapon asset bundling the move graph, the miss sound clips and FastSequenceResetTime, which
 * defaults to 1.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.Gameplay.WeaponMoveSets
{
  [CreateAssetMenu(menuName = "Greedventory/Weapon MoveSet Config", fileName = "moveSetConfig")]
  public class MoveSetConfig : SerializedScriptableObject
  {
    public MoveSequence MoveSequence;
    public List<AudioClip> Misses;
    public float FastSequenceResetTime = 1f;
  }
}
