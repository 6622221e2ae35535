/*
 * Snapshots effect and affection entities as SavedEntity lists and recreates entities from them.
 * The preserved lists are set either by PreserveEffectData, from the live contexts, or by
 * LoadProgress, from ProgressData; HydrateFromPreserved uses whichever ran last. UpdateProgress
 * writes fresh snapshots into ProgressData without touching the preserved lists. After hydration,
 * entities that can't be completed are destroyed with a warning: effects lacking a prototype or
 * imprint, and any entity whose producer or target did not resolve.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Data;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.EffectProcessing;
using Data.SavedEntities;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Infrastructure.EntitySerialization.ComponentSerialization;
using Sirenix.Utilities;
using UnityEngine;
using Zenject;

namespace Infrastructure.EntitySerialization
{
  public class EntitySerializationService : IEntitySerializationService
  {
    private readonly EffectContext _effectContext;
    private readonly AffectionContext _affectionContext;
    /// <summary>
    /// Null until PreserveEffectData or LoadProgress runs.
    /// </summary>
    private List<SavedEntity> _preservedEffectData;
    private List<SavedEntity> _preservedAffectionData;

    public EntitySerializationService(EffectContext effectContext, AffectionContext affectionContext)
    {
      _affectionContext = affectionContext;
      _effectContext = effectContext;
    }

    public void PreserveEffectData()
    {
      _preservedEffectData = SavedEffectEntities();
      _preservedAffectionData = SavedAffectionEntities();
    }

    public void HydrateFromPreserved() =>
      HydrateEntities(savedEffectsData: _preservedEffectData, savedAffectionData: _preservedAffectionData);

    public void LoadProgress(ProgressData progress)
    {
      // These are the progress object's own list instances, so CleanUp later empties the lists
      // inside ProgressData too.
      _preservedEffectData = progress.EntityData.SavedEffectsData;
      _preservedAffectionData = progress.EntityData.SavedAffectionData;
    }

    public void UpdateProgress(ProgressData progress)
    {
      progress.EntityData.SavedEffectsData = SavedEffectEntities();
      progress.EntityData.SavedAffectionData = SavedAffectionEntities();
    }

    public void CleanUp()
    {
      // Needs PreserveEffectData or LoadProgress first; otherwise the fields are still null.
      _preservedEffectData.Clear();
      _preservedAffectionData.Clear();
    }

    /// <summary>
    /// Keeps effects with at least one ISavedComponent, dropping item-bound, enchant and vibrance
    /// effects.
    /// </summary>
    private List<SavedEntity> SavedEffectEntities() => _effectContext
      .GetEntities()
      .Where(RequiresSave)
      .Where(e => !e.hasItemId)
      .Where(e => !e.isEnchantEffect)
      .Where(e => !e.isVibranceEffect)
      .Select(e => e.AsSavedEntity())
      .ToList();

    /// <summary>
    /// Affections are filtered only by item binding and RequiresSave.
    /// </summary>
    private List<SavedEntity> SavedAffectionEntities() => _affectionContext
      .GetEntities()
      .Where(e => !e.hasItemId)
      .Where(RequiresSave)
      .Select(e => e.AsSavedEntity())
      .ToList();

    private void Hydrate(EffectContext context, List<SavedEntity> savedEntities)
    {
      foreach (SavedEntity savedEntity in savedEntities)
      {
        // A fresh entity is created per record, so hydrating twice duplicates entities rather than
        // updating existing ones.
        var entity = context.CreateEntity().HydrateWith(savedEntity);

        if (!entity.hasPrototype)
        {
          Debug.LogWarning($"Deleting EFFECT entity after deserialization - No Prototype: {entity}");
          entity.SafeDestroy();
          continue;
        }
        
        // Prerequisites and affect are taken from the prototype's imprint, replacing anything
        // restored from the save.
        var imprint = Repo.Effects.TryGetImprintFor(entity.Prototype);
        if (imprint == null)
        {
          Debug.LogWarning($"Deleting EFFECT entity after deserialization - No Imprint: {entity}");
          entity.SafeDestroy();
          continue;
        }

        entity
          .ReplacePrerequisitesSatisfied(imprint.PrerequisitesSatisfied)
          .ReplaceAffect(imprint.Affect);

        // A null or NullAffectable reference means the saved Guid matched no game entity, so the
        // effect cannot act and is removed.
        if ((entity.hasProducer && (entity.Producer == null || entity.Producer == NullAffectable.Instance))
          || (entity.hasTarget && (entity.Target == null || entity.Target == NullAffectable.Instance))
          || (entity.hasAffectable && (entity.Affectable == null || entity.Affectable == NullAffectable.Instance)))
        {
          Debug.LogWarning($"Deleting EFFECT entity after deserialization: {entity}");
          entity.SafeDestroy();
        }
      }
    }

    private void Hydrate(AffectionContext context, List<SavedEntity> savedEntities)
    {
      foreach (SavedEntity savedEntity in savedEntities)
      {
        var entity = context.CreateEntity().HydrateWith(savedEntity);

        // Unlike effects, affections are checked only for producer and target, and are removed
        // with Destroy rather than SafeDestroy.
        if ((entity.hasProducer && (entity.Producer == null || entity.Producer == NullAffectable.Instance))
          || (entity.hasTarget && (entity.Target == null || entity.Target == NullAffectable.Instance)))
        {
          Debug.LogWarning($"Deleting AFFECTION entity after deserialization: {entity}");
          entity.Destroy();
        }
      }
    }


    /// <summary>
    /// An entity is saved when at least one of its components implements ISavedComponent.
    /// </summary>
    private static bool RequiresSave(IEntity entity) =>
      entity.GetComponents().Any(c => c is ISavedComponent);

    private void HydrateEntities(List<SavedEntity> savedEffectsData, List<SavedEntity> savedAffectionData)
    {
      // Effects are hydrated before affections; null or empty lists are skipped.
      if (!savedEffectsData.IsNullOrEmpty())
        Hydrate(_effectContext, savedEffectsData);

      if (!savedAffectionData.IsNullOrEmpty())
        Hydrate(_affectionContext, savedAffectionData);
    }
  }
}
