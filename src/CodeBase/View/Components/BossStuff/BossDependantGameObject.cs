/*
 * On start, after the base setup, creates an entity tied to the parent's boss monster and attaches
 * this GameObject.
 */
using Assets.Entitas;
using CodeBase.Gameplay.BehaviourModules;

namespace CodeBase.View.Components.BossStuff
{
  public class BossDependantGameObject : EnemyDependant
  {
    protected override void OnStart()
    {
      base.OnStart();
      CreateEntity
        .AsBossDependant(Parent.Monster)
        .AddGameObj(gameObject);
    }
  }
}
