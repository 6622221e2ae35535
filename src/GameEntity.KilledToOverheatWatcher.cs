/// <summary>
/// Конкретный тип сущности в контексте Game.<br/>
/// Расширяет базовый класс сущности.<br/>
/// Содержит весь сгенерированный код.<br/>
/// Реализует связанные интерфейсы сущностей.
/// </summary>
public sealed partial class GameEntity : Entitas.Entity
{
  /// <summary>
  /// Marker flag backed by component index 139; the getter only asks whether the entity holds that
  /// index, so it carries no data. Setting true attaches an instance and setting false detaches it,
  /// which makes membership in index-139 groups follow the bool.
  /// </summary>
  public bool isKilled
  {
    get { return HasComponent(139); }
    set
    {
      // Comparing with the current state first means setting true twice attaches only once, and
      // setting false on an entity without the flag calls nothing, so RemoveComponent is never
      // reached for an absent index.
      if (value != isKilled)
      {
        var index = 139;
        if (value)
        {
          // In Entitas, components that are removed or replaced are pushed into this per-index
          // pool, so a flag that is toggled off and on again picks up the released instance
          // instead of allocating.
          var componentPool = GetComponentPool(index);
          // When the pool is empty, for example on the first isKilled = true, the fallback
          // instance held in killedComponent is attached. Because a marker has no fields, reusing
          // one instance changes nothing observable.
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : killedComponent;

          // AddComponent is what notifies groups and reactive systems watching index 139, so code
          // reacting to the flag runs here, inside the setter.
          AddComponent(index, component);
        }
        else
        {
          // After removal HasComponent(139) returns false, so a following isKilled read reports
          // false and a second false assignment stops at the comparison.
          RemoveComponent(index);
        }
      }
    }
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.KnowledgeComponent для указанной сущности.
  /// </summary>
  public Gameplay.Components.KnowledgeComponent knowledge { get { return (Gameplay.Components.KnowledgeComponent)GetComponent(140); } }
  /// <summary>
  /// Unwraps the DialogKnowledge stored in the index-140 component; check hasKnowledge first, since
  /// the getter just casts whatever GetComponent(140) returns.
  /// </summary>
  public Data.Knowledge.DialogKnowledge Knowledge { get { return knowledge.Value; } }
  /// <summary>
  /// Presence test for index 140, used to pick between AddKnowledge and ReplaceKnowledge or to
  /// guard reads of Knowledge.
  /// </summary>
  public bool hasKnowledge { get { return HasComponent(140); } }
  /// <summary>
  /// Attaches a knowledge component for the first time. Index 140 must not already be present; use
  /// ReplaceKnowledge for an entity that may already hold one.
  /// </summary>
  public GameEntity AddKnowledge(Data.Knowledge.DialogKnowledge newValue)
  {
    var index = 140;
    // CreateComponent takes an instance from the pool for index 140 when one exists, otherwise a
    // new KnowledgeComponent, so the cast matches the type passed in.
    var component = (Gameplay.Components.KnowledgeComponent)CreateComponent(index, typeof(Gameplay.Components.KnowledgeComponent));
    // Value is filled before the component is attached, so listeners triggered by the add see the
    // new DialogKnowledge, not the previous content of a recycled instance.
    component.Value = newValue;
    AddComponent(index, component);
    // Returning the entity lets calls chain, for example AddKnowledge(k).AddLocalPosition(p).
    return this;
  }

  /// <summary>
  /// Swaps in a fresh component instead of editing the old one in place. In Entitas,
  /// ReplaceComponent on an entity lacking index 140 falls back to adding, so this also works on
  /// first use.
  /// </summary>
  public GameEntity ReplaceKnowledge(Data.Knowledge.DialogKnowledge newValue)
  {
    var index = 140;
    var component = (Gameplay.Components.KnowledgeComponent)CreateComponent(index, typeof(Gameplay.Components.KnowledgeComponent));
    component.Value = newValue;
    // Replacing, rather than changing knowledge.Value directly, is what raises the replaced event,
    // so reactive systems watching index 140 notice the change.
    ReplaceComponent(index, component);
    return this;
  }

  /// <summary>
  /// Detaches index 140; afterwards hasKnowledge is false and Knowledge must not be read until it
  /// is added again.
  /// </summary>
  public GameEntity RemoveKnowledge()
  {
    RemoveComponent(140);
    return this;
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.LastDamageSourceComponent для указанной сущности.
  /// </summary>
  public Gameplay.Components.LastDamageSourceComponent lastDamageSource { get { return (Gameplay.Components.LastDamageSourceComponent)GetComponent(141); } }
  /// <summary>
  /// Unwraps the LastDamageSource value held at index 141; the lowercase lastDamageSource returns
  /// the component object itself.
  /// </summary>
  public Gameplay.Combat.Attacks.LastDamageSource LastDamageSource { get { return lastDamageSource.Value; } }
  public bool hasLastDamageSource { get { return HasComponent(141); } }
  /// <summary>
  /// Same pattern as AddKnowledge with index 141: pooled or new instance, value written, then
  /// attached and the entity returned.
  /// </summary>
  public GameEntity AddLastDamageSource(Gameplay.Combat.Attacks.LastDamageSource newValue)
  {
    var index = 141;
    var component = (Gameplay.Components.LastDamageSourceComponent)CreateComponent(index, typeof(Gameplay.Components.LastDamageSourceComponent));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Use this each time a new damage source is recorded; writing into the existing component's
  /// Value would skip the replace notification for index 141.
  /// </summary>
  public GameEntity ReplaceLastDamageSource(Gameplay.Combat.Attacks.LastDamageSource newValue)
  {
    var index = 141;
    var component = (Gameplay.Components.LastDamageSourceComponent)CreateComponent(index, typeof(Gameplay.Components.LastDamageSourceComponent));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  /// <summary>
  /// Clears index 141; reading LastDamageSource afterwards would go through GetComponent(141) on an
  /// entity without it.
  /// </summary>
  public GameEntity RemoveLastDamageSource()
  {
    RemoveComponent(141);
    return this;
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.LastHeatAddedTime для указанной сущности.
  /// </summary>
  public Gameplay.Components.LastHeatAddedTime lastHeatAddedTime { get { return (Gameplay.Components.LastHeatAddedTime)GetComponent(142); } }
  /// <summary>
  /// Float stored at index 142; its unit and time base are set by whoever calls
  /// AddLastHeatAddedTime or ReplaceLastHeatAddedTime.
  /// </summary>
  public float LastHeatAddedTime { get { return lastHeatAddedTime.Value; } }
  public bool hasLastHeatAddedTime { get { return HasComponent(142); } }
  /// <summary>
  /// Attaches index 142 with the given float; for an entity that already has it,
  /// ReplaceLastHeatAddedTime must be used instead.
  /// </summary>
  public GameEntity AddLastHeatAddedTime(float newValue)
  {
    var index = 142;
    var component = (Gameplay.Components.LastHeatAddedTime)CreateComponent(index, typeof(Gameplay.Components.LastHeatAddedTime));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Repeated updates go through replace, for instance 2.5f and later 3.1f, each producing a fresh
  /// component and a replaced event on index 142.
  /// </summary>
  public GameEntity ReplaceLastHeatAddedTime(float newValue)
  {
    var index = 142;
    var component = (Gameplay.Components.LastHeatAddedTime)CreateComponent(index, typeof(Gameplay.Components.LastHeatAddedTime));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveLastHeatAddedTime()
  {
    RemoveComponent(142);
    return this;
  }
  /// <summary>
  /// Возвращает компонент Gameplay.DirectedAttacks.LastShuffledPosition для указанной сущности.
  /// </summary>
  public Gameplay.DirectedAttacks.LastShuffledPosition lastShuffledPosition { get { return (Gameplay.DirectedAttacks.LastShuffledPosition)GetComponent(207); } }
  /// <summary>
  /// Index 207 sits outside the 139–162 run in this file; each accessor must keep using the same
  /// literal in its getter, has-check, add, replace and remove.
  /// </summary>
  public Gameplay.DirectedAttacks.Systems.DirectedAttackPointerPosition LastShuffledPosition { get { return lastShuffledPosition.Value; } }
  public bool hasLastShuffledPosition { get { return HasComponent(207); } }
  /// <summary>
  /// Stores a DirectedAttackPointerPosition at index 207, with the value set before the component
  /// is attached.
  /// </summary>
  public GameEntity AddLastShuffledPosition(Gameplay.DirectedAttacks.Systems.DirectedAttackPointerPosition newValue)
  {
    var index = 207;
    var component = (Gameplay.DirectedAttacks.LastShuffledPosition)CreateComponent(index, typeof(Gameplay.DirectedAttacks.LastShuffledPosition));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Replaces the index-207 component; the previous instance goes back to the pool for that index.
  /// </summary>
  public GameEntity ReplaceLastShuffledPosition(Gameplay.DirectedAttacks.Systems.DirectedAttackPointerPosition newValue)
  {
    var index = 207;
    var component = (Gameplay.DirectedAttacks.LastShuffledPosition)CreateComponent(index, typeof(Gameplay.DirectedAttacks.LastShuffledPosition));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveLastShuffledPosition()
  {
    RemoveComponent(207);
    return this;
  }

  /// <summary>
  /// Marker at index 143, toggled the same way as isKilled, with lightShakeComponent as the
  /// fallback when the pool is empty.
  /// </summary>
  public bool isLightShake
  {
    get { return HasComponent(143); }
    set
    {
      if (value != isLightShake)
      {
        var index = 143;
        if (value)
        {
          // The pool is looked up per index, so an instance released from index 143 never serves
          // another flag.
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : lightShakeComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.LocalPosition для указанной сущности.
  /// </summary>
  public Gameplay.Components.LocalPosition localPosition { get { return (Gameplay.Components.LocalPosition)GetComponent(144); } }
  /// <summary>
  /// Returns the Vector3 held at index 144 by value, so editing the returned vector does not change
  /// the component; call ReplaceLocalPosition to store a change.
  /// </summary>
  public UnityEngine.Vector3 LocalPosition { get { return localPosition.Value; } }
  public bool hasLocalPosition { get { return HasComponent(144); } }
  public GameEntity AddLocalPosition(UnityEngine.Vector3 newValue)
  {
    var index = 144;
    var component = (Gameplay.Components.LocalPosition)CreateComponent(index, typeof(Gameplay.Components.LocalPosition));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Each move should go through here so groups watching index 144 receive a replaced event.
  /// </summary>
  public GameEntity ReplaceLocalPosition(UnityEngine.Vector3 newValue)
  {
    var index = 144;
    var component = (Gameplay.Components.LocalPosition)CreateComponent(index, typeof(Gameplay.Components.LocalPosition));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveLocalPosition()
  {
    RemoveComponent(144);
    return this;
  }

  /// <summary>
  /// Marker at index 145; the inequality check keeps repeated true assignments from attaching a
  /// second instance.
  /// </summary>
  public bool isLockedOnTarget
  {
    get { return HasComponent(145); }
    set
    {
      if (value != isLockedOnTarget)
      {
        var index = 145;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : lockedOnTargetComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 146, separate from isLockedOnTarget (145) and isLockTargets (149); each name
  /// maps to its own index and can be set independently.
  /// </summary>
  public bool isLockTarget
  {
    get { return HasComponent(146); }
    set
    {
      if (value != isLockTarget)
      {
        var index = 146;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : lockTargetComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.LockTargetMark для указанной сущности.
  /// </summary>
  public Gameplay.Components.LockTargetMark lockTargetMark { get { return (Gameplay.Components.LockTargetMark)GetComponent(147); } }
  /// <summary>
  /// Returns the GameObject reference held at index 147; the component stores the reference only,
  /// so the object's lifetime is managed outside this entity.
  /// </summary>
  public UnityEngine.GameObject LockTargetMark { get { return lockTargetMark.Value; } }
  public bool hasLockTargetMark { get { return HasComponent(147); } }
  public GameEntity AddLockTargetMark(UnityEngine.GameObject newValue)
  {
    var index = 147;
    var component = (Gameplay.Components.LockTargetMark)CreateComponent(index, typeof(Gameplay.Components.LockTargetMark));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Changing the mark object goes through replace so observers of index 147 see the swap.
  /// </summary>
  public GameEntity ReplaceLockTargetMark(UnityEngine.GameObject newValue)
  {
    var index = 147;
    var component = (Gameplay.Components.LockTargetMark)CreateComponent(index, typeof(Gameplay.Components.LockTargetMark));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveLockTargetMark()
  {
    RemoveComponent(147);
    return this;
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.LockTargetParent для указанной сущности.
  /// </summary>
  public Gameplay.Components.LockTargetParent lockTargetParent { get { return (Gameplay.Components.LockTargetParent)GetComponent(148); } }
  /// <summary>
  /// Transform reference held at index 148, read the same way as LockTargetMark.
  /// </summary>
  public UnityEngine.Transform LockTargetParent { get { return lockTargetParent.Value; } }
  public bool hasLockTargetParent { get { return HasComponent(148); } }
  public GameEntity AddLockTargetParent(UnityEngine.Transform newValue)
  {
    var index = 148;
    var component = (Gameplay.Components.LockTargetParent)CreateComponent(index, typeof(Gameplay.Components.LockTargetParent));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Replaces the index-148 component; the value is written before ReplaceComponent so observers
  /// see the new Transform.
  /// </summary>
  public GameEntity ReplaceLockTargetParent(UnityEngine.Transform newValue)
  {
    var index = 148;
    var component = (Gameplay.Components.LockTargetParent)CreateComponent(index, typeof(Gameplay.Components.LockTargetParent));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveLockTargetParent()
  {
    RemoveComponent(148);
    return this;
  }

  /// <summary>
  /// Marker at index 149, toggled like the other flags, with lockTargetsComponent as the fallback
  /// instance.
  /// </summary>
  public bool isLockTargets
  {
    get { return HasComponent(149); }
    set
    {
      if (value != isLockTargets)
      {
        var index = 149;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : lockTargetsComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 150; set true to attach and false to detach, with no value to carry.
  /// </summary>
  public bool isLongZoomLightShake
  {
    get { return HasComponent(150); }
    set
    {
      if (value != isLongZoomLightShake)
      {
        var index = 150;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : longZoomLightShakeComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 54, well away from the 139+ range here, so the literal must not be confused
  /// with neighbouring flags when editing.
  /// </summary>
  public bool isMagicianBoss
  {
    get { return HasComponent(54); }
    set
    {
      if (value != isMagicianBoss)
      {
        var index = 54;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : magicianBossComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 11; the pool pop and masterOfTheMillBossComponent fallback follow the same
  /// order as the other flags.
  /// </summary>
  public bool isMasterOfTheMillBoss
  {
    get { return HasComponent(11); }
    set
    {
      if (value != isMasterOfTheMillBoss)
      {
        var index = 11;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : masterOfTheMillBossComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 12, adjacent to isMasterOfTheMillBoss at 11; the two are distinct components
  /// and can both be true.
  /// </summary>
  public bool isMasterRaven
  {
    get { return HasComponent(12); }
    set
    {
      if (value != isMasterRaven)
      {
        var index = 12;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : masterRavenComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.MaterialComponent для указанной сущности.
  /// </summary>
  public Gameplay.Components.MaterialComponent material { get { return (Gameplay.Components.MaterialComponent)GetComponent(151); } }
  /// <summary>
  /// Returns the Material reference stored at index 151; editing the returned object changes that
  /// shared Material, but no replaced event is raised for index 151.
  /// </summary>
  public UnityEngine.Material Material { get { return material.Value; } }
  public bool hasMaterial { get { return HasComponent(151); } }
  public GameEntity AddMaterial(UnityEngine.Material newValue)
  {
    var index = 151;
    var component = (Gameplay.Components.MaterialComponent)CreateComponent(index, typeof(Gameplay.Components.MaterialComponent));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// To point the entity at another Material and notify observers, replace the component rather
  /// than assign to material.Value.
  /// </summary>
  public GameEntity ReplaceMaterial(UnityEngine.Material newValue)
  {
    var index = 151;
    var component = (Gameplay.Components.MaterialComponent)CreateComponent(index, typeof(Gameplay.Components.MaterialComponent));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveMaterial()
  {
    RemoveComponent(151);
    return this;
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.MaxRage для указанной сущности.
  /// </summary>
  public Gameplay.Components.MaxRage maxRage { get { return (Gameplay.Components.MaxRage)GetComponent(152); } }
  /// <summary>
  /// Float at index 152; this file imposes no range on it.
  /// </summary>
  public float MaxRage { get { return maxRage.Value; } }
  public bool hasMaxRage { get { return HasComponent(152); } }
  /// <summary>
  /// Attaches index 152 once; later changes go through ReplaceMaxRage.
  /// </summary>
  public GameEntity AddMaxRage(float newValue)
  {
    var index = 152;
    var component = (Gameplay.Components.MaxRage)CreateComponent(index, typeof(Gameplay.Components.MaxRage));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  public GameEntity ReplaceMaxRage(float newValue)
  {
    var index = 152;
    var component = (Gameplay.Components.MaxRage)CreateComponent(index, typeof(Gameplay.Components.MaxRage));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveMaxRage()
  {
    RemoveComponent(152);
    return this;
  }

  /// <summary>
  /// Marker at index 153, toggled like isKilled; reading it costs only a HasComponent check.
  /// </summary>
  public bool isMaxReached
  {
    get { return HasComponent(153); }
    set
    {
      if (value != isMaxReached)
      {
        var index = 153;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : maxReachedComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 57, with midgetBossComponent used only when the pool for 57 is empty.
  /// </summary>
  public bool isMidgetBoss
  {
    get { return HasComponent(57); }
    set
    {
      if (value != isMidgetBoss)
      {
        var index = 57;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : midgetBossComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.MousePosition для указанной сущности.
  /// </summary>
  public Gameplay.Components.MousePosition mousePosition { get { return (Gameplay.Components.MousePosition)GetComponent(154); } }
  /// <summary>
  /// Vector2 held at index 154, returned by value like LocalPosition.
  /// </summary>
  public UnityEngine.Vector2 MousePosition { get { return mousePosition.Value; } }
  public bool hasMousePosition { get { return HasComponent(154); } }
  public GameEntity AddMousePosition(UnityEngine.Vector2 newValue)
  {
    var index = 154;
    var component = (Gameplay.Components.MousePosition)CreateComponent(index, typeof(Gameplay.Components.MousePosition));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Per-frame updates belong here; for example ReplaceMousePosition(new Vector2(120, 45)) makes a
  /// new component and the old one goes back to the pool.
  /// </summary>
  public GameEntity ReplaceMousePosition(UnityEngine.Vector2 newValue)
  {
    var index = 154;
    var component = (Gameplay.Components.MousePosition)CreateComponent(index, typeof(Gameplay.Components.MousePosition));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveMousePosition()
  {
    RemoveComponent(154);
    return this;
  }

  /// <summary>
  /// Marker at index 208, outside the contiguous run like LastShuffledPosition at 207.
  /// </summary>
  public bool isMoveCompleted
  {
    get { return HasComponent(208); }
    set
    {
      if (value != isMoveCompleted)
      {
        var index = 208;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : moveCompletedComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 221; the guard makes repeated false assignments cost only a HasComponent
  /// check.
  /// </summary>
  public bool isMutedSounds
  {
    get { return HasComponent(221); }
    set
    {
      if (value != isMutedSounds)
      {
        var index = 221;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : mutedSoundsComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 155, toggled with the same pool-then-fallback order.
  /// </summary>
  public bool isNailedPointIgnored
  {
    get { return HasComponent(155); }
    set
    {
      if (value != isNailedPointIgnored)
      {
        var index = 155;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : nailedPointIgnoredComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 156; set true to attach it, false to detach it.
  /// </summary>
  public bool isNeutralized
  {
    get { return HasComponent(156); }
    set
    {
      if (value != isNeutralized)
      {
        var index = 156;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : neutralizedComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }

  /// <summary>
  /// Marker at index 157; true and false map to attach and detach of that index.
  /// </summary>
  public bool isNowFighting
  {
    get { return HasComponent(157); }
    set
    {
      if (value != isNowFighting)
      {
        var index = 157;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : nowFightingComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.Offset для указанной сущности.
  /// </summary>
  public Gameplay.Components.Offset offset { get { return (Gameplay.Components.Offset)GetComponent(158); } }
  /// <summary>
  /// Vector3 at index 158, returned by value; store changes through ReplaceOffset.
  /// </summary>
  public UnityEngine.Vector3 Offset { get { return offset.Value; } }
  public bool hasOffset { get { return HasComponent(158); } }
  /// <summary>
  /// Attaches index 158 with the given vector; a second AddOffset on the same entity should be
  /// ReplaceOffset instead.
  /// </summary>
  public GameEntity AddOffset(UnityEngine.Vector3 newValue)
  {
    var index = 158;
    var component = (Gameplay.Components.Offset)CreateComponent(index, typeof(Gameplay.Components.Offset));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  public GameEntity ReplaceOffset(UnityEngine.Vector3 newValue)
  {
    var index = 158;
    var component = (Gameplay.Components.Offset)CreateComponent(index, typeof(Gameplay.Components.Offset));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveOffset()
  {
    RemoveComponent(158);
    return this;
  }

  /// <summary>
  /// Marker at index 62, with openerPlayedComponent as the fallback instance.
  /// </summary>
  public bool isOpenerPlayed
  {
    get { return HasComponent(62); }
    set
    {
      if (value != isOpenerPlayed)
      {
        var index = 62;
        if (value)
        {
          var componentPool = GetComponentPool(index);
          var component = componentPool.Count > 0
                      ? componentPool.Pop()
                      : openerPlayedComponent;

          AddComponent(index, component);
        }
        else
        {
          RemoveComponent(index);
        }
      }
    }
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Combat.Attacks.Origin для указанной сущности.
  /// </summary>
  public Gameplay.Combat.Attacks.Origin origin { get { return (Gameplay.Combat.Attacks.Origin)GetComponent(84); } }
  /// <summary>
  /// Unwraps the DamageOrigin stored at index 84; its component type lives under
  /// Gameplay.Combat.Attacks while the other value types here come from several namespaces.
  /// </summary>
  public Mechanics.DamageOrigin Origin { get { return origin.Value; } }
  public bool hasOrigin { get { return HasComponent(84); } }
  /// <summary>
  /// Attaches the index-84 component; the value is written first so listeners see the final
  /// DamageOrigin.
  /// </summary>
  public GameEntity AddOrigin(Mechanics.DamageOrigin newValue)
  {
    var index = 84;
    var component = (Gameplay.Combat.Attacks.Origin)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Origin));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  public GameEntity ReplaceOrigin(Mechanics.DamageOrigin newValue)
  {
    var index = 84;
    var component = (Gameplay.Combat.Attacks.Origin)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Origin));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveOrigin()
  {
    RemoveComponent(84);
    return this;
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.OverheatBar для указанной сущности.
  /// </summary>
  public Gameplay.Components.OverheatBar overheatBar { get { return (Gameplay.Components.OverheatBar)GetComponent(159); } }
  /// <summary>
  /// Returns the StatBar reference stored at index 159; the entity holds only the reference.
  /// </summary>
  public Assets.CodeBase.View.UI.UIControls.StatBar OverheatBar { get { return overheatBar.Value; } }
  public bool hasOverheatBar { get { return HasComponent(159); } }
  public GameEntity AddOverheatBar(Assets.CodeBase.View.UI.UIControls.StatBar newValue)
  {
    var index = 159;
    var component = (Gameplay.Components.OverheatBar)CreateComponent(index, typeof(Gameplay.Components.OverheatBar));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Replaces the index-159 component; the earlier instance returns to the pool.
  /// </summary>
  public GameEntity ReplaceOverheatBar(Assets.CodeBase.View.UI.UIControls.StatBar newValue)
  {
    var index = 159;
    var component = (Gameplay.Components.OverheatBar)CreateComponent(index, typeof(Gameplay.Components.OverheatBar));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveOverheatBar()
  {
    RemoveComponent(159);
    return this;
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.OverheatLevel для указанной сущности.
  /// </summary>
  public Gameplay.Components.OverheatLevel overheatLevel { get { return (Gameplay.Components.OverheatLevel)GetComponent(160); } }
  /// <summary>
  /// Float at index 160, stored independently of OverheatMax at index 161; nothing here keeps one
  /// within the other.
  /// </summary>
  public float OverheatLevel { get { return overheatLevel.Value; } }
  public bool hasOverheatLevel { get { return HasComponent(160); } }
  public GameEntity AddOverheatLevel(float newValue)
  {
    var index = 160;
    var component = (Gameplay.Components.OverheatLevel)CreateComponent(index, typeof(Gameplay.Components.OverheatLevel));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Updates go through replace so observers of index 160 receive each change; for example
  /// ReplaceOverheatLevel(0.5f) on an entity without index 160 adds it.
  /// </summary>
  public GameEntity ReplaceOverheatLevel(float newValue)
  {
    var index = 160;
    var component = (Gameplay.Components.OverheatLevel)CreateComponent(index, typeof(Gameplay.Components.OverheatLevel));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveOverheatLevel()
  {
    RemoveComponent(160);
    return this;
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.OverheatMax для указанной сущности.
  /// </summary>
  public Gameplay.Components.OverheatMax overheatMax { get { return (Gameplay.Components.OverheatMax)GetComponent(161); } }
  /// <summary>
  /// Float at index 161, read and written the same way as OverheatLevel.
  /// </summary>
  public float OverheatMax { get { return overheatMax.Value; } }
  public bool hasOverheatMax { get { return HasComponent(161); } }
  public GameEntity AddOverheatMax(float newValue)
  {
    var index = 161;
    var component = (Gameplay.Components.OverheatMax)CreateComponent(index, typeof(Gameplay.Components.OverheatMax));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }

  /// <summary>
  /// Changing the maximum via replace notifies index-161 observers; no adjustment is made here to
  /// any other component.
  /// </summary>
  public GameEntity ReplaceOverheatMax(float newValue)
  {
    var index = 161;
    var component = (Gameplay.Components.OverheatMax)CreateComponent(index, typeof(Gameplay.Components.OverheatMax));
    component.Value = newValue;
    ReplaceComponent(index, component);
    return this;
  }

  public GameEntity RemoveOverheatMax()
  {
    RemoveComponent(161);
    return this;
  }
  /// <summary>
  /// Возвращает компонент Gameplay.Components.OverheatWatcher для указанной сущности.
  /// </summary>
  public Gameplay.Components.OverheatWatcher overheatWatcher { get { return (Gameplay.Components.OverheatWatcher)GetComponent(162); } }
  /// <summary>
  /// Returns the IOverheatWatcher stored at index 162; as an interface reference its concrete type
  /// is chosen by the caller of AddOverheatWatcher.
  /// </summary>
  public View.UI.QuickBar.IOverheatWatcher OverheatWatcher { get { return overheatWatcher.Value; } }
  public bool hasOverheatWatcher { get { return HasComponent(162); } }
  /// <summary>
  /// Attaches index 162 with the given watcher, writing Value before AddComponent so listeners see
  /// it, and returns the entity for chaining.
  /// </summary>
  public GameEntity AddOverheatWatcher(View.UI.QuickBar.IOverheatWatcher newValue)
  {
    var index = 162;
    var component = (Gameplay.Components.OverheatWatcher)CreateComponent(index, typeof(Gameplay.Components.OverheatWatcher));
    component.Value = newValue;
    AddComponent(index, component);
    return this;
  }
}
