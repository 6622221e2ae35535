/*
 * Holds the game's effect imprints, keyed by EffectTypeId, and serves them by id. The constructor
 * first registers the built-in EmptyAoe imprint. It then hands the repository to a long run of
 * effect groups through their AddTo calls, and last loads three status penalty configs from
 * Resources. AddImprint is the write path: it stamps each imprint with its key before storing it.
 * Lookups come in a strict form (ImprintFor) and in null- or bool-returning forms, and
 * SimpleVibranceFor turns an enchant's imprint kind into a simple vibrance, which
 * CreateSelfVibrance spawns.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using StaticData.Repositories.Effects;
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Repositories.Effects;
using CodeBase.StaticData.Repositories.Effects;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using StaticData.Repositories;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories
{
    public class EffectRepository
    {
        public StatusPenaltyConfig BurnEnemyPenaltyConfig { get; private set; }
        public StatusPenaltyConfig FrostEnemyPenaltyConfig { get; private set; }
        public StatusPenaltyConfig BleedPenaltyConfig { get; private set; }

        /// <summary>
        /// Written through AddImprint, which keys each imprint by the TypeId it stamps on it.
        /// </summary>
        private GabbyDictionary<EffectTypeId, EffectImprint> Imprints { get; }

        /// <summary>
        /// Built anew on every read, so each caller gets its own five-entry list and changes to it
        /// never reach the repository.
        /// </summary>
        public ICollection<EffectTypeId> Enchants => new List<EffectTypeId>
        {
            EffectTypeId.BloodEnchant, EffectTypeId.BurnEnchant, EffectTypeId.FrostEnchant, EffectTypeId.PoisonEnchant, EffectTypeId.RadianceEnchant
        };

        /// <summary>
        /// Also rebuilt on every read; it maps each of the five enchants in Enchants to the amplify
        /// effect of the same element, e.g. BurnEnchant to BurnAmplify.
        /// </summary>
        public Dictionary<EffectTypeId, EffectTypeId> EnchantAmplifiers => new()
        {
            [EffectTypeId.BloodEnchant] = EffectTypeId.BleedAmplify,
            [EffectTypeId.BurnEnchant] = EffectTypeId.BurnAmplify,
            [EffectTypeId.FrostEnchant] = EffectTypeId.FrostAmplify,
            [EffectTypeId.PoisonEnchant] = EffectTypeId.PoisonAmplify,
            [EffectTypeId.RadianceEnchant] = EffectTypeId.RadianceAmplify
        };
        
        public EffectRepository()
        {
            Imprints = new GabbyDictionary<EffectTypeId, EffectImprint>();

            // Registered before any of the groups below run.
            CreateImprints();
            
            // Each group is handed this repository in turn, and the order here is the order in
            // which they add to it.
            Simple.AddTo(this);
            Dots.AddTo(this);
            Heals.AddTo(this);
            Shields.AddTo(this);
            StaminaBased.AddTo(this);
            Stats.AddTo(this);
            BloodSpells.AddTo(this);
            BloodVibrances.AddTo(this);
            RadianceSpells.AddTo(this);
            RadianceVibrances.AddTo(this);
            FireSpells.AddTo(this);
            FireVibrances.AddTo(this);
            PoisonSpells.AddTo(this);
            PoisonVibrances.AddTo(this);
            IceSpells.AddTo(this);
            IceVibrances.AddTo(this);
            HealBased.AddTo(this);
            Explosions.AddTo(this);
            Lightnings.AddTo(this);
            FancySkills.AddTo(this);
            OnDeath.AddTo(this);
            CommonEnemySkills.AddTo(this);
            Midget.AddTo(this);
            Greedfort.AddTo(this);
            GoldSpells.AddTo(this);
            ParryBased.AddTo(this);
            RiposteBased.AddTo(this);
            ElectricTwins.AddTo(this);
            ElectricTwins.AddTo(this);
            Charge.AddTo(this);
            ElementSpider.AddTo(this);
            PaperDragon.AddTo(this);
            LeechPrince.AddTo(this);
            
            OldMill.AddTo(this);
            MasterOfTheMill.AddTo(this);
            
            Tormentress.AddTo(this);
            
            FirstHero.AddTo(this);
            FirstHeroFire.AddTo(this);
            FirstHeroIce.AddTo(this);
            FirstHeroPoison.AddTo(this);
            FirstHeroRadiance.AddTo(this);
            FirstHeroBlood.AddTo(this);
            FirstHeroFightCompanions.AddTo(this);
            
            CursorTraps.AddTo(this);
            Consumables.AddTo(this);

            // Resources.Load finds these by path under a Resources folder and yields null when no
            // StatusPenaltyConfig asset exists there, so these properties can be null.
            BurnEnemyPenaltyConfig = Resources.Load<StatusPenaltyConfig>("Data/StatusEffectPenalties/BurnEnemyPenaltyConfig");
            FrostEnemyPenaltyConfig = Resources.Load<StatusPenaltyConfig>("Data/StatusEffectPenalties/FrostEnemyPenaltyConfig");
            BleedPenaltyConfig = Resources.Load<StatusPenaltyConfig>("Data/StatusEffectPenalties/BleedPenaltyConfig");
            }
        
        /// <summary>
        /// Indexes Imprints directly; use a TryGetImprintFor overload when the id may not be
        /// registered.
        /// </summary>
        public EffectImprint ImprintFor(EffectTypeId effectTypeId) => 
            Imprints[effectTypeId];
        
        /// <summary>
        /// Returns null instead of indexing when no imprint is stored for the id.
        /// </summary>
        public EffectImprint TryGetImprintFor(EffectTypeId effectTypeId) => 
            Imprints.TryGetValue(effectTypeId, out EffectImprint value) 
                ? value 
                : null;

        public bool TryGetImprintFor(EffectTypeId effectTypeId, out EffectImprint imprint) => 
            Imprints.TryGetValue(effectTypeId, out imprint);

        public ICollection<EffectImprint> All() => 
            Imprints.Values;

        private void CreateImprints()
        {
            // Aoe is set to 1000 and the prerequisites hold only for the initiating entity. Affect
            // yields a one-element list holding that entity's own effect id in processed form.
            AddImprint(EffectTypeId.EmptyAoe, 
                new EffectImprint(EffectKind.EmptyAoe)
                {
                    Aoe = 1000,
                    PrerequisitesSatisfied = 
                        (self, _, _, _) => self.isInitiator,
                    Affect = 
                        (self, _, _, _) => ProcessedEffectExtensions.AsList(self.EffectId.AsProcessed())
                });
        }

        public void AddImprint(EffectTypeId typeId, EffectImprint effectImprint)
        {
            // TypeId is written before storing so that the imprint carries the key it is stored
            // under.
            effectImprint.TypeId = typeId;
            Imprints[typeId] = effectImprint;
        }
        
        /// <summary>
        ///     Дополнительно создаёт простой вибранс.
        /// </summary>
        public void CreateSelfVibrance(EffectEntity self, EffectEntity initiator)
        {
            // Nothing is spawned when the effect has no accompanying enchant.
            if (!self.hasAccompanyingEnchantId) return;
            
            EffectTypeId simpleVibId = 
                SimpleVibranceFor(self.AccompanyingEnchantId);

            // An enchant whose imprint kind has no simple vibrance stops here.
            if (simpleVibId == EffectTypeId.None) return;
            // The new vibrance belongs to self's producer, aims at the initiator's target and is
            // placed at the initiator's world position. The spell-link copy is handed to Do
            // together with self.hasSpellLink.
            CreateEffectEntity.AsEffect(EffectDescription.FromId(simpleVibId), self.Producer, initiator.Target)
                .Do(x => x.ReplaceSpellLink(self.SpellLink), self.hasSpellLink)
                .ReplaceWorldPosition(initiator.WorldPosition);
        }

        public EffectTypeId SimpleVibranceFor(EffectTypeId enchantId)
        {
            // The choice rests on the imprint's Kind, not on the enchant id. A BurnAmplify imprint
            // gives SimpleFireVibrance, an IceDamage imprint gives SimpleIceVibrance, and any kind
            // not listed gives None.
            EffectImprint enchantImprint = ImprintFor(enchantId);
            // A null imprint also maps to None.
            if (enchantImprint == null) return EffectTypeId.None;

            return enchantImprint.Kind switch
            {
                EffectKind.BleedAmplify => EffectTypeId.SimpleBloodVibrance,
                EffectKind.RadianceAmplify => EffectTypeId.SimpleRadianceVibrance,
                EffectKind.PoisonAmplify => EffectTypeId.SimplePoisonVibrance,
                EffectKind.BurnAmplify => EffectTypeId.SimpleFireVibrance,
                EffectKind.IceDamage => EffectTypeId.SimpleIceVibrance,
                _ => EffectTypeId.None
            };
        }
        
        
    }

    public static class CleanCodeExtensions
    {
        /// <summary>
        /// Multiplies by the Effective value of the producer's SpellPower main stat, e.g. 10 with
        /// an effective spell power of 1.5 gives 15. With no producer or no SpellPower entry, the
        /// value comes back unchanged.
        /// </summary>
        public static float ScaledBySpellPower(this float effectValue, EffectEntity effect) =>
            effect.hasProducer && effect.Producer.MainStats.TryGetValue(
                Mechanics.StatsMain.SpellPower, out global::Data.Stats.StatValue spellPower)
                ? effectValue * spellPower.Effective
                : effectValue;

        /// <summary>
        /// Same scaling, but when false returns the value as is without reading the producer.
        /// </summary>
        public static float ScaledBySpellPower(this float effectValue, EffectEntity effect, bool when) =>
            when == false 
                ? effectValue
                : effect.hasProducer && effect.Producer.MainStats.TryGetValue(
                    Mechanics.StatsMain.SpellPower, out global::Data.Stats.StatValue spellPower)
                    ? effectValue * spellPower.Effective
                    : effectValue;
    }
}
