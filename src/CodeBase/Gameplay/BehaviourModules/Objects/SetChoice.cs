/*
 * Copies the four configured choice lists (MidgetCaves, Challenge, OldMill, FishermanTown) into
 * the player's knowledge when AddChoices is called.
 */
using Assets.CodeBase.View.Controllers;
using CodeBase.Data.Knowledge;
using Data.Knowledge;
using JetBrains.Annotations;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public class SetChoice : ControllerBase
    {
        public Choices Choices;
      
        [UsedImplicitly]
        public void AddChoices()
        {
            // Each list is merged item by item through AddUnique, so any new choice category needs
            // its own loop here.
            foreach (var item in Choices.MidgetCaves)
                Player.Knowledge.Choices.MidgetCaves.AddUnique(item);
            foreach (var item in Choices.Challenge)
                Player.Knowledge.Choices.Challenge.AddUnique(item);
            foreach (var item in Choices.OldMill)
                Player.Knowledge.Choices.OldMill.AddUnique(item);
            foreach (var item in Choices.FishermanTown)
                Player.Knowledge.Choices.FishermanTown.AddUnique(item);
        }
    }
}
