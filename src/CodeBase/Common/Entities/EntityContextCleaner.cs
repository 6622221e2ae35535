/*
 * Tears down all Entitas state. CleanupAll first force-releases every entity in the seven contexts
 * exposed as properties. It then calls Reset and ClearComponentPools on each context in
 * Contexts.sharedInstance.allContexts. Any exception is caught and logged, so a failure partway
 * leaves the later contexts untouched and nothing is rethrown. The constructor only checks that
 * the hand-written context list matches allContexts in length.
 */
using System;
using Entitas;
using Gameplay.Components;
using UnityEngine;

namespace CodeBase.Common.Entities
{
    public class EntityContextCleaner : IEntityContextCleaner
    {
        private static TutorialContext Tutorial => Contexts.sharedInstance.tutorial;
        private static ItemContext Item => Contexts.sharedInstance.item;
        private static GameContext Game => Contexts.sharedInstance.game;
        private static EffectContext Effect => Contexts.sharedInstance.effect;
        private static BossContext Boss => Contexts.sharedInstance.boss;
        private static AttackContext Attack => Contexts.sharedInstance.attack;
        private static AffectionContext Affection => Contexts.sharedInstance.affection;
        /// <summary>
        /// Used only for the length check. ForceReleaseEntities reads the properties directly, so a
        /// new context must be added both here and in that method.
        /// </summary>
        private IContext[] _allContexts;

        public EntityContextCleaner()
        {
            ValidateAllContextsGathered();
        }

        public void CleanupAll()
        {
            try
            {
                // Runs before Reset so that entities still retained by owners are released before
                // the contexts destroy them.
                ForceReleaseEntities();

                foreach (var context in Contexts.sharedInstance.allContexts)
                {
                    context.Reset();
                    context.ClearComponentPools();
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        private void ValidateAllContextsGathered()
        {
            _allContexts = new IContext[]
            {
                Affection,
                Attack,
                Boss,
                Effect,
                Game,
                Item,
                Tutorial
            };
            
            // A mismatch is only logged and construction still succeeds. The unlisted context is
            // still Reset, but its entities are not force-released.
            if (_allContexts.Length != Contexts.sharedInstance.allContexts.Length)
            {
                Debug.LogError("Wrong context count in EntityContextCleaner. Probably forgot to add new context");
            }
        }
        
        private static void ForceReleaseEntities()
        {
            foreach (var entity in Affection.GetEntities())
            {
                entity.ForceRelease();
            }

            foreach (var entity in Attack.GetEntities())
            {
                entity.ForceRelease();
            }

            foreach (var entity in Boss.GetEntities())
            {
                entity.ForceRelease();
            }

            foreach (var entity in Effect.GetEntities())
            {
                entity.ForceRelease();
            }

            foreach (var entity in Game.GetEntities())
            {
                entity.ForceRelease();
            }

            foreach (var entity in Item.GetEntities())
            {
                entity.ForceRelease();
            }

            foreach (var entity in Tutorial.GetEntities())
            {
                entity.ForceRelease();
            }
        }
    }
}
