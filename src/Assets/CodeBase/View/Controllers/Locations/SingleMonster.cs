/*
 * Places one preset monster. On Awake it looks up the monster data for MonsterTypeId and assigns
 * it to a MinionController; unless DoNotMorph is set or the data has no prefab, it then morphs
 * into that monster through MorphToAnotherMonster. During injection it checks the saved dungeon
 * state and sets DoNotMorph for actors recorded as dead, which OnAwake checks before morphing.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Hero;
using Data.Services;
using Gameplay.BehaviourModules;
using Infrastructure.Identifiers;
using UnityEngine;
using View.Controllers.Locations.SpawnPoints.Enemies;
using View.Controllers.StageDialogs;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class SingleMonster : ControllerBase
  {
    public MinionController MinionController;
    public MonsterTypeId MonsterTypeId;
    public TurnedState TurnedState;
    public bool DoNotMorph;

    private EnemyPackController _enemyPack;
    private HeroController _hero;

    [Inject]
    private void Construct(EnemyPackController enemyPack, HeroController hero,
      LocationContainer location,
      IProgressService progressService)
    {
      _hero = hero;
      _enemyPack = enemyPack;
      DeadActorMorphingPreventionHack(location, progressService);
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      // Falls back to a MinionController on the same GameObject when none is assigned in the
      // inspector.
      if (!MinionController)
        MinionController = GetComponent<MinionController>();
      var monster = Repo.Enemies.Get(MonsterTypeId);
      MinionController.SetMonster(monster);

      if (!DoNotMorph && monster.Prefab != null)
        MorphToAnotherMonster.AddComponentAndMorph(MinionController, MonsterTypeId, gameObject.name);
    }

    private void DeadActorMorphingPreventionHack(LocationContainer location, IProgressService progressService)
    {
      bool MorphNeeded()
      {
        return !DoNotMorph;
      }

      if (MorphNeeded())
      {
        var uniqueId = GetComponent<UniqueId>();
        // An object without a UniqueId has no saved actor state, so it keeps its inspector value.
        if (!uniqueId)
          return;

        var dungeonState = progressService.Progress.DungeonData.GetDungeonState(location.LocationName);

        // A missing entry, or any state other than Dead, leaves DoNotMorph unchanged.
        if (dungeonState.ActorStates.TryGetValue(uniqueId.Id, out DialogActorState actorState)
            && actorState == DialogActorState.Dead)
          DoNotMorph = true;
      }
    }
  }
}
