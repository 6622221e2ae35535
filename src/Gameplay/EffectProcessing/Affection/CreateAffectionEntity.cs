/*
 * Builds affection entities in the shared affection context, either from an effect entity or from
 * an item. Both paths start from an empty entity and finish by attaching a link to their source
 * plus a freshly drawn affection id. An effect-based affection also copies the effect's category
 * and element, and copies prototype, area link and applied flag only when the effect has them.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Components.Flags;
using Assets.CodeBase.Utils.Constants;
using Infrastructure.Identifiers;
using static Assets.CodeBase.Common.Game;

namespace Gameplay.EffectProcessing.Affection
{
  public static class CreateAffectionEntity
  {
    public static AffectionEntity Empty() =>
      Contexts.sharedInstance.affection.CreateEntity();

    public static AffectionEntity AsAffectionOf(this EffectEntity effect) =>
      Empty()
        .Do(x=>
        {
          // Prototype is read inside the lambda, so it is only touched when the effect has one.
          // Category and Element are read unconditionally, so the effect must carry them.
          x.ReplacePrototype(effect.Prototype);
        }, when: effect.hasPrototype)
        .ReplaceCategory(effect.Category)
        .ReplaceElement(effect.Element)
        .WithNewAffectionId(of: effect.EffectId)
        .With(a => a.AddAoeAffectionLink(effect.aoeAffectionLink.Id),
          when: effect.hasAoeAffectionLink)
        .With(a => a.isAppliedEffect = true,
          when: effect.isAppliedEffect);

    public static AffectionEntity AsAffectionOf(this ItemEntity item) =>
      Empty().WithNewAffectionId(itemId: item.Id);
    
    /// <summary>
    /// Both overloads use Add rather than Replace, so under Entitas they throw if the entity
    /// already holds these components; call one of them once per fresh entity.
    /// </summary>
    public static AffectionEntity WithNewAffectionId(this AffectionEntity affection, int of) =>
      affection
        .AddEffectLink(of)
        .AddAffectionId(Identifiers.Next(Identity.Affection));
    
    public static AffectionEntity WithNewAffectionId(this AffectionEntity affection, Guid itemId) =>
      affection
        .AddItemId(itemId)
        .AddAffectionId(Identifiers.Next(Identity.Affection));
  }
}
