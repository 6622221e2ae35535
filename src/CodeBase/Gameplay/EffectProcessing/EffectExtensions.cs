/*
 * Classifies effects as positive or negative stat changes. Each check looks up the effect type's
 * imprint in the effects repository, then tests its kind and the sign of the value. Resist changes
 * always count, and fixed stat changes count only for the stat-change checks. A zero value is
 * neither positive nor negative, and an effect type with no imprint yields false.
 */
using Assets.CodeBase.StaticData;
using EntityIds = Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.EffectProcessing;

namespace CodeBase.Gameplay.EffectProcessing
{
    public static class EffectExtensions
    {
        /// <summary>
        /// Only ResistChange qualifies here, unlike IsPositiveStatChange, which also accepts
        /// FixedStatChange.
        /// </summary>
        public static bool IsPositiveResistChange(this EffectDescription description)
        {
            // The sign comes from the description's own value, not the imprint's, so a value of 2
            // on a resist-change imprint returns true.
            return Repo.Effects.TryGetImprintFor(description.Effect.EffectTypeId, out EffectImprint imprint)
                && imprint.Kind == EntityIds.EffectKind.ResistChange
                && description.Effect.Value > 0;
        }

        public static bool IsPositiveResistChange(this EffectParams effectParams)
        {
            return Repo.Effects.TryGetImprintFor(effectParams.EffectTypeId, out EffectImprint imprint)
                && imprint.Kind == EntityIds.EffectKind.ResistChange
                && effectParams.Value > 0;
        }

        public static bool IsPositiveStatChange(this EffectDescription description)
        {
            return Repo.Effects.TryGetImprintFor(description.Effect.EffectTypeId, out EffectImprint imprint)
                && (imprint.Kind == EntityIds.EffectKind.ResistChange
                    || imprint.Kind == EntityIds.EffectKind.FixedStatChange)
                && description.Effect.Value > 0;
        }

        public static bool IsPositiveStatChange(this EffectParams effectParams)
        {
            return Repo.Effects.TryGetImprintFor(effectParams.EffectTypeId, out EffectImprint imprint)
                && (imprint.Kind == EntityIds.EffectKind.ResistChange
                    || imprint.Kind == EntityIds.EffectKind.FixedStatChange)
                && effectParams.Value > 0;
        }

        /// <summary>
        /// Needs no repository lookup because the imprint already carries both the kind and the
        /// value.
        /// </summary>
        public static bool IsPositiveStatChange(this EffectImprint imprint)
        {
            return (imprint.Kind == EntityIds.EffectKind.ResistChange
                || imprint.Kind == EntityIds.EffectKind.FixedStatChange)
                && imprint.EffectValue > 0;
        }

        /// <summary>
        /// Mirror of IsPositiveStatChange with a strictly negative value: for example, -3 on a
        /// fixed stat change returns true.
        /// </summary>
        public static bool IsNegativeStatChange(this EffectDescription description)
        {
            return Repo.Effects.TryGetImprintFor(description.Effect.EffectTypeId, out EffectImprint imprint)
                && (imprint.Kind == EntityIds.EffectKind.ResistChange
                    || imprint.Kind == EntityIds.EffectKind.FixedStatChange)
                && description.Effect.Value < 0;
        }

        public static bool IsNegativeStatChange(this EffectParams effectParams)
        {
            return Repo.Effects.TryGetImprintFor(effectParams.EffectTypeId, out EffectImprint imprint)
                && (imprint.Kind == EntityIds.EffectKind.ResistChange
                    || imprint.Kind == EntityIds.EffectKind.FixedStatChange)
                && effectParams.Value < 0;
        }

        /// <summary>
        /// Runs the same checks on an imprint already at hand, using its own EffectValue.
        /// </summary>
        public static bool IsNegativeStatChange(this EffectImprint imprint)
        {
            return (imprint.Kind == EntityIds.EffectKind.ResistChange
                       || imprint.Kind == EntityIds.EffectKind.FixedStatChange)
                   && imprint.EffectValue < 0;
        }
    }
}
