/*
 * Turns game entities that become ready to visualize and carry a prefab path into spawned effect
 * objects. Execute picks one of three placements for each entity. It can be an overlay parented
 * under the hero's weapon sprite, a free object at the entity's world position, or an object
 * attached to the entity's appearance, whose FxConfig may override prefab, parent and scale per
 * effect prototype. The CleanCodeExtensions methods form a chain in which returning null means the
 * object was already handled, so a spawned object is started as a sprite effect or else as a
 * particle effect.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Abstract;
using CodeBase.View.Controllers;
using NailedActorPoints = CodeBase.View.Controllers.NailedActorPoints;
using CodeBase.View.Controllers.Hero;
using Common.Extensions;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing.Affection.Systems.ShaderEffects;
using Infrastructure.Injection;
using UnityEngine;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class DrawEffectFxSystem : ReactiveSystem<GameEntity>
  {
    private readonly LazyResolve<HeroController> _hero;

    public DrawEffectFxSystem(GameContext game, LazyResolve<HeroController> hero) : base(game) =>
      _hero = hero;

    /// <summary>
    /// The collector picks an entity up when ReadyToVisualize is added, not on every frame the flag
    /// stays set.
    /// </summary>
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.ReadyToVisualize.Added());

    protected override bool Filter(GameEntity fx) =>
      fx.hasFxPrefabPath && fx.isReadyToVisualize;

    protected override void Execute(System.Collections.Generic.List<GameEntity> fxs)
    {
      foreach (GameEntity entity in fxs)
      {
        GameObject fxEntityGo = CreateFxGameObject(entity);
        // The spawned object is stored on the entity only when it must live until the effect is
        // unapplied; otherwise the entity gets no reference to it.
        if (fxEntityGo != null && entity.isAliveUntilEffectUnapplied)
          entity.AddGameObj(fxEntityGo);
      }
    }

    private GameObject CreateFxGameObject(GameEntity fxEntity)
    {
      // The order of checks decides placement: the hero weapon flag wins over a world position,
      // and only entities with neither are attached to their Appearance.
      if (fxEntity.isHeroWeaponFx)
        return CreateHeroWeaponFx(fxEntity.FxPrefabPath);
      if (fxEntity.hasWorldPosition)
        return CreateFx(fxEntity.FxPrefabPath, fxEntity.WorldPosition);
      return CreateAttachedFx(fxEntity, fxEntity.Appearance);
    }

    // Attaches a weapon-visual overlay directly to the hero's WeaponPart SpriteRenderer
    // as a child, so it follows the weapon's transform.
    private GameObject CreateHeroWeaponFx(string prefPath)
    {
      SpriteRenderer prefab = PrefabFrom<SpriteRenderer>(prefPath);
      SpriteRenderer overlay = prefab.Instantiate(_hero.Value.Conductor.WeaponPart.SpriteRenderer.transform);
      return overlay.gameObject;
    }

    private GameObject CreateAttachedFx(GameEntity fxEntity, IAppearance appearance)
    {
      // A destroyed appearance, or one that hides effect visuals, yields null, which Execute
      // treats as nothing to store.
      if (appearance.IsDestroyedOrNull() || appearance.EffectFxHidden) return null;
      // Local position is reset to zero so the effect sits exactly on its parent, then it is
      // scaled from config and its render layers are set from the appearance.
      GameObject fxGo = FxPrefab(fxEntity, appearance).Instantiate(FxParent(fxEntity, appearance)).With(x => x.transform.localPosition = Vector3.zero).With(x => x.transform.Scale(FxScale(fxEntity, appearance)))
        .SetFxLayer(appearance);
      // A SpriteFX is tried first, and particle playback runs only if no SpriteFX was found.
      fxGo
        .PlayAsSpriteFx(appearance)
        .OrPlayAsParticleFx(appearance);
      return fxGo;
    }

    private static Transform FxParent(GameEntity fxEntity, IAppearance appearance)
    {
      Transform GetConfigParentIfNeeded(NailedActorPoints.FxConfigData config) =>
        config.OverrideParent ? config.Parent : GetDefaultParent(fxEntity, appearance);

      // Without an effect prototype or an FxConfig there is nothing to look up, so the default
      // parent is used.
      if (!fxEntity.hasEffectPrototype || !appearance.FxConfig)
        return GetDefaultParent(fxEntity, appearance);
      // A prototype-specific entry takes precedence over the General entry, and either one
      // replaces the default parent only when OverrideParent is set.
      return appearance.FxConfig.Specific.TryGetValue(fxEntity.EffectPrototype, out NailedActorPoints.FxConfigData config)
        ? GetConfigParentIfNeeded(config)
        : GetConfigParentIfNeeded(appearance.FxConfig.General);
    }

    private static GameObject FxPrefab(GameEntity fxEntity, IAppearance appearance)
    {
      // The same lookup as FxParent: the config prefab is used only when OverridePrefab is set,
      // otherwise the prefab loaded from FxPrefabPath.
      GameObject GetConfigPrefabIfNeeded(NailedActorPoints.FxConfigData config) =>
        config.OverridePrefab ? config.Prefab : PrefabFrom(fxEntity.FxPrefabPath);

      if (!fxEntity.hasEffectPrototype || !appearance.FxConfig)
        return PrefabFrom(fxEntity.FxPrefabPath);
      return appearance.FxConfig.Specific.TryGetValue(fxEntity.EffectPrototype, out NailedActorPoints.FxConfigData config)
        ? GetConfigPrefabIfNeeded(config)
        : GetConfigPrefabIfNeeded(appearance.FxConfig.General);
    }

    /// <summary>
    /// NailedPointIgnored puts the effect on the appearance root instead of on its nailed fx point.
    /// </summary>
    private static Transform GetDefaultParent(GameEntity fxEntity, IAppearance appearance) =>
      fxEntity.isNailedPointIgnored
        ? appearance.transform
        : appearance.NailedFxParent();

    private Vector3 FxScale(GameEntity fxEntity, IAppearance appearance)
    {
      if (!appearance.FxConfig) return Vector3.one;
      // Unlike parent and prefab, scale from a matching Specific entry applies with no override
      // flag; General.Scale is used otherwise, including when the entity has no prototype.
      return fxEntity.hasEffectPrototype && appearance.FxConfig.Specific.TryGetValue(fxEntity.EffectPrototype, out NailedActorPoints.FxConfigData data)
        ? data.Scale
        : appearance.FxConfig.General.Scale;
    }

    private static GameObject CreateFx(string prefPath, Vector2 worldPos)
    {
      GameObject prefab = PrefabFrom(prefPath);
      // A bad path is logged and returns null, so Execute stores no object.
      if (prefab == null)
      {
        Debug.LogError("Wrong fx prefab path: " + prefPath);
        return null;
      }

      GameObject fxGo = prefab.Instantiate();
      fxGo
        .PlaceAt(position: worldPos)
        .PlayAsSpriteFx()
        .OrPlayAsParticleFx();
      return fxGo;
    }

    private static GameObject PrefabFrom(string prefPath) =>
      ResourceManager.Get<GameObject>(prefPath);

    private static T PrefabFrom<T>(string prefPath) where T : Object =>
      ResourceManager.Get<T>(prefPath);
  }

  public static class CleanCodeExtensions
  {
    public static GameObject PlaceAt(this GameObject fx, Vector3 position)
    {
      fx.transform.position = position;
      return fx;
    }

    /// <summary>
    /// Renderers carrying LeaveRendererLayer keep their own layer; every other renderer in the
    /// hierarchy gets the appearance's fx layer.
    /// </summary>
    public static GameObject SetFxLayer(this GameObject fxGo, IAppearance appearance)
    {
      if (fxGo == null) return null;
      Renderer[] renderers = fxGo.GetComponentsInChildren<Renderer>();
      if (renderers.IsNullOrEmpty()) return fxGo;

      foreach (Renderer rend in renderers)
      {
        if (rend.GetComponent<CodeBase.View.Components.VisualFx.LeaveRendererLayer>()) continue;
        View.Fx.FxLayers.SetFxLayerTo(appearance, rend);
      }
      return fxGo;
    }

    /// <summary>
    /// Returns null after starting a SpriteFX so the chained OrPlayAsParticleFx does nothing; with
    /// no SpriteFX it returns the object unchanged so the next step can try.
    /// </summary>
    public static GameObject PlayAsSpriteFx(this GameObject fxGo, IAppearance appearance = null)
    {
      if (fxGo == null) return null;

      Assets.CodeBase.View.Components.SpriteFX spriteFx = fxGo.GetComponentInChildren<Assets.CodeBase.View.Components.SpriteFX>();
      if (spriteFx == null) return fxGo;

      spriteFx.PlayWithChildren();
      return null;
    }

    public static GameObject OrPlayAsParticleFx(this GameObject fxGo, IAppearance appearance = null)
    {
      if (fxGo == null) return null;

      ParticleSystem particleSystem = fxGo.GetComponentInChildren<ParticleSystem>();
      if (particleSystem == null) return fxGo;

      // A particle system with playOnAwake already started when it was instantiated, so Play is
      // called only for those without it.
      if (!particleSystem.main.playOnAwake)
        particleSystem.Play();

      return null;
    }
  }
}
