/*
 * Drops loot when the enemy this component depends on is killed. Awake caches the required
 * EnemyDependant, and Start subscribes to its parent's MonsterKilled event. Each kill generates a
 * LootContainer from LootData, with this object as the loot context. Gold and items then go into
 * two separate pooled containers placed on either side of the enemy. DropBomb separately spawns a
 * bomb thrown away from the player.
 */
using Gameplay.Managers.Loot;
using Gameplay.Mechanics.Loot;
using UnityEngine;
using Assets.CodeBase.View.Controllers.Enemies;
using Zenject;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Gameplay.Mechanics.Loot.Lootables;

namespace Gameplay.BehaviourModules.Objects
{
  [RequireComponent(typeof(EnemyDependant))]
  public class DropLootController : 
    Assets.CodeBase.View.Controllers.ControllerBase,
    ILootContext
  {
    public LootData LootData;
    private EnemyDependant _enemyDependant;
    public DroppedObject BombPrefab;
    public bool LootForeground;
    public bool LootAutoLayer = true;
    public IItemStatsGenerator ItemStatsGenerator { get; private set; }

    [Inject]
    private void Construct(IItemStatsGenerator itemStatsGenerator) => ItemStatsGenerator = itemStatsGenerator;
    
    protected override void OnAwake()
    {
      base.OnAwake();
      _enemyDependant = GetComponent<EnemyDependant>();
    }

    protected override void OnStart()
    {
      base.OnStart();
      _enemyDependant.Parent.MonsterKilled += MonsterKilled;
    }

    protected override void OnDestroying()
    {
      base.OnDestroying();
      _enemyDependant.Parent.MonsterKilled -= MonsterKilled;
    }

    private void MonsterKilled(MonsterKilledArgs args) => Drop();

    private void Drop()
    {
      var container = LootData.Generate(this);
      DropGold(container.Gold);
      // Gold is zeroed after it drops, so the container passed on next carries only items.
      container.Gold = 0;
      DropLoot(container);
    }

    private void DropLoot(LootContainer container)
    {
      if (container.Items.IsNullOrEmpty())
        return;

      // Items appear 0.75 to the right of the enemy and 0.3 up, while gold appears 0.75 to the
      // left and 0.4 up, so the two containers spawn apart.
      var dropPos = transform.position.XY() + new Vector2(0.75f, 0.3f);
      EnemyPackController.ItemLootContainerPool.Get().Drop(dropPos, container, LootAutoLayer, LootForeground);
    }

    private void DropGold(int amount)
    {
      if (amount <= 0)
        return;

      var dropPos = transform.position.XY() + new Vector2(-0.75f, 0.4f);
      EnemyPackController.GoldLootContainerPool.Get().Drop(dropPos, amount, LootAutoLayer, LootForeground);
    }

    public void DropBomb()
    {
      Instantiate(BombPrefab, transform.position, Quaternion.identity).Drop(
        Mathf.Sign(transform.position.x - Player.Appearance.transform.position.x));
    }
  }
}
