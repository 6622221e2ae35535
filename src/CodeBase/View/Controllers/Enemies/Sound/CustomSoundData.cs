/*
 * On start, pushes its serialized EnemySoundData into the referenced EnemySound once through
 * RefreshData, after the base start logic has run.
 */
using CodeBase.Gameplay.BehaviourModules;
using StaticData.Data;
using UnityEngine;
using View.Controllers.Enemies.Sound;

namespace CodeBase.View.Controllers.Enemies.Sound
{
  public class CustomSoundData : EnemyDependant
  {
    public EnemySoundData SoundData;
    public EnemySound EnemySound;

    protected override void OnStart()
    {
      base.OnStart();
      EnemySound.RefreshData(SoundData);
    }
  }
}
