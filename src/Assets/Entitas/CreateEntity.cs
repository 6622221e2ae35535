/*
 * Factory for Entitas game entities. Each builder starts from Empty, which creates an entity in
 * the shared game context, then chains Add calls and flag assignments to shape it as damage, an
 * effect, a camera shake, a delayed action or an achievement request. The generic helpers copy an
 * entity into the context it came from, either whole or filtered by component index. Context finds
 * that context by matching context names.
 */
using System;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Abstract;
using Mechanics;
using DesperateDevs.Utils;
using Entitas;
using UnityEngine;
using Component = UnityEngine.Component;
using Object = System.Object;

namespace Assets.Entitas
{
  public static class CreateEntity
  {
    /// <summary>
    /// Builds a damage entity holding amount, position, element, origin, producer and target, then
    /// sets the three flags through With. canBlowUp and isElectric default to off.
    /// </summary>
    public static GameEntity AsDamage(float value, Vector2 worldPos, Element element,
      DamageOrigin origin, IAffectable source, IAffectable target,
      bool isPure, bool canBlowUp = false, bool isElectric = false
      ) =>
      Empty()
        .AddDamageDealt(value)
        .AddWorldPosition(worldPos)
        .AddElement(element)
        .AddOrigin(origin)
        .AddProducer(source)
        .AddTarget(target)
        .With(x => x.isPure = isPure)
        .With(x => x.isElectric = isElectric)
        .With(x => x.isBlowUpIfLethal = canBlowUp);
    
    public static GameEntity AsEffectFx(this string fxPrefabPath, Vector2 worldPosition) =>
      Empty()
        .WithNewFxId()
        .AddFxPrefabPath(fxPrefabPath)
        .AddWorldPosition(worldPosition)
        .With(x => x.isReadyToVisualize = true);
    
    public static GameEntity AsEffectSoundFx(string soundFxPath) =>
      Empty()
        .WithNewFxId()
        .AddSoundFxPath(soundFxPath)
        .With(x => x.isReadyToVisualize = true);
    
    public static GameEntity AsAttachedFx(string fxPrefabPath, IAppearance targetAppearance) =>
      Empty()
        .WithNewFxId()
        .AddFxPrefabPath(fxPrefabPath)
        .AddAppearance(targetAppearance)
        .With(x => x.isReadyToVisualize = true);
    
    /// <summary>
    /// Unlike the other builders this returns nothing. Only the colour component and the visualize
    /// flag are set on the created entity.
    /// </summary>
    public static void AsEffectFxColorize(Color color, IAffectable target) =>
      Empty()
        .AddFxColorize(color)
        .isReadyToVisualize = true;
    
    /// <summary>
    /// Every builder here goes through this call, so all entities they create live in the shared
    /// game context.
    /// </summary>
    public static GameEntity Empty() =>
      Contexts.sharedInstance.game.CreateEntity();
    
    public static GameEntity AsSpell() =>
      Empty().WithNewSpellId();

    /// <summary>
    /// Creates the copy in the source's own context, found by name through Context, and copies the
    /// components across with CopyTo.
    /// </summary>
    public static TEntity Duplicate<TEntity>(this TEntity entity) where TEntity : class, IEntity
    {
      var duplicatedEntity = entity.Context().CreateEntity();
      entity.CopyTo(duplicatedEntity);

      return duplicatedEntity;
    }
    
    public static GameEntity AsBossDependant(IAffectable boss) =>
      Empty()
        .AddAffectable(boss)
        .With(x => x.isBossDependant = true);
    
    /// <summary>
    /// Each shake builder sets isCameraShake. This one adds no strength flag, and each of the
    /// others adds exactly one.
    /// </summary>
    public static GameEntity AsCameraShake() =>
      Empty().With(x => x.isCameraShake = true);
    
    public static GameEntity AsStrongCameraShake() =>
      Empty()
        .With(x => x.isCameraShake = true)
        .With(x => x.isStrongShake = true);
    
    public static GameEntity AsSuperStrongCameraShake() =>
      Empty()
        .With(x => x.isCameraShake = true)
        .With(x => x.isSuperStrongShake = true);
    
    public static GameEntity AsLightCameraShake() =>
      Empty()
        .With(x => x.isCameraShake = true)
        .With(x => x.isLightShake = true);
    
    public static GameEntity AsLongZoomCameraShake() =>
      Empty()
        .With(x => x.isCameraShake = true)
        .With(x => x.isLongZoomLightShake = true);

    public static GameEntity AsDelayedFor(float seconds, Action action) =>
      Empty()
        .AddDelay(seconds)
        .AddDelayedAction(action);

    /// <summary>
    /// Same as AsDelayedFor, but also stores the starting seconds as DelayDuration.
    /// </summary>
    public static GameEntity AsReportingDelayedFor(float seconds, Action action) =>
      Empty()
        .AddDelay(seconds)
        .AddDelayDuration(seconds)
        .AddDelayedAction(action);

    public static GameEntity AsDelayedForFrames(int frames, Action action) =>
      Empty()
        .AddFrameDelay(frames)
        .AddDelayedAction(action);
    
    public static GameEntity AsRippleFx(Vector3 at) =>
      Empty()
        .With(x => x.isFxRipple = true)
        .AddWorldPosition(at);

    public static GameEntity AsRippleScreenFx() =>
      Empty()
        .With(x => x.isFxRipple = true)
        .With(x => x.isScreenBorderFx = true);

    public static GameEntity AsChromaticAberrationFxCenter(Vector3 at) =>
      Empty()
        .With(x => x.isFxChromaticAberration = true)
        .AddWorldPosition(at);

    public static GameEntity AsAchievementUpdate(AchievementTypeId type, int value = 1) =>
      Empty()
        .AddAchievementType(type)
        .AddAchievementValueToAdd(value)
        .With(x => x.isAchievementUpdateRequest = true);

    /// <summary>
    /// Copies every component whose index is not in except into a new entity in the same context.
    /// Each copy is a fresh component of the same runtime type with its public member values copied
    /// over. A null or empty except copies everything. Example: with components at 2, 5 and 7 and
    /// except = [5], the copy holds only 2 and 7.
    /// </summary>
    public static TEntity DuplicateExcept<TEntity>(this TEntity entity, params int[] except)
      where TEntity : class, IEntity
    {
      var duplicatedEntity = entity.Context().CreateEntity();
      foreach (var componentIndex in entity.GetComponentIndices())
      {
        var comp = entity.GetComponent(componentIndex);

        if (except.IsNullOrEmpty() || !except.Contains(componentIndex))
        {
          var duplicatedComp = duplicatedEntity.CreateComponent(componentIndex, comp.GetType());
          comp.CopyPublicMemberValues(duplicatedComp);
          duplicatedEntity.AddComponent(componentIndex, duplicatedComp);
        }
      }

      return duplicatedEntity;
    }

    /// <summary>
    /// Inverse filter: only listed indices that the source actually has are copied, and a null or
    /// empty with gives an entity with no components. Example: with components at 2, 5 and 7 and
    /// with = [5, 9], the copy holds only 5.
    /// </summary>
    public static TEntity DuplicateOnly<TEntity>(this TEntity entity, params int[] with)
      where TEntity : class, IEntity
    {
      var duplicatedEntity = entity.Context().CreateEntity();
      foreach (var componentIndex in entity.GetComponentIndices())
      {
        var comp = entity.GetComponent(componentIndex);

        if (!with.IsNullOrEmpty() && with.Contains(componentIndex))
        {
          var duplicatedComp = duplicatedEntity.CreateComponent(componentIndex, comp.GetType());
          comp.CopyPublicMemberValues(duplicatedComp);
          duplicatedEntity.AddComponent(componentIndex, duplicatedComp);
        }
      }

      return duplicatedEntity;
    }
    
    /// <summary>
    /// Calls Identifiers.Next on every use, so each entity gets its id from a separate call.
    /// </summary>
    public static GameEntity WithNewFxId(this GameEntity entity) =>
      entity.AddFxId(Assets.CodeBase.Common.Game.Identifiers.Next(global::Infrastructure.Identifiers.Identity.Fx));

    public static GameEntity WithNewSpellId(this GameEntity entity) =>
      entity.AddSpellId(Assets.CodeBase.Common.Game.Identifiers.Next(global::Infrastructure.Identifiers.Identity.Spell));

    /// <summary>
    /// Returns null when no context name matches or when the match is not an IContext of TEntity,
    /// because the cast uses as.
    /// </summary>
    public static IContext<TEntity> Context<TEntity>(this TEntity entity) where TEntity : class, IEntity =>
      Contexts.sharedInstance.allContexts.FirstOrDefault(c =>
        entity.contextInfo.name == c.contextInfo.name) as IContext<TEntity>;
  }
}
