/*
 * Spawns the player's surviving allies during the final fight. On entering battle it builds the
 * active list from player knowledge. Each Update then ticks every active companion and spawns one
 * whenever its countdown ends, restarting the countdown at once.
 */
using System.Collections.Generic;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.BehaviourModules;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Companions
{
    public class PlayerCompanionsBehaviour : EnemyDependant
    {
        public LastFightCompanion Uncle;
        public LastFightCompanion Apprentice;
        public LastFightCompanion Witchhunter;
        public LastFightCompanion Verzilla;

        private readonly List<LastFightCompanion> _activeCompanions = new();

        protected override void OnStart()
        {
            base.OnStart();
            Parent.OnEnteredBattle += EnteredBattle;
        }

        private void EnteredBattle()
        {
            InitializeCompanionsByChoice();
        }

        public override void Update()
        {
            base.Update();

            if (_activeCompanions.Count == 0)
                return;

            for (var i = 0; i < _activeCompanions.Count; i++)
            {
                var companion = _activeCompanions[i];
                companion.Update();

                if (!companion.IsReady)
                    continue;

                companion.Spawn();
                companion.RewindupCooldown();
            }
        }

        private void InitializeCompanionsByChoice()
        {
            // Having sold the friends leaves the list empty, so Update returns early and no
            // companion spawns.
            if (Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.SoldFriendsToGreed))
                return;
            
            if (Player.Knowledge.Dialogs.PlaceOfOrigin.UncleDown==false)
                _activeCompanions.Add(Uncle);
            
            if (Player.Knowledge.Dialogs.PlaceOfOrigin.ApprenticeDown==false)
                _activeCompanions.Add(Apprentice);
            
            if (Player.Knowledge.Dialogs.PlaceOfOrigin.StorgzDown==false)
                _activeCompanions.Add(Witchhunter);
            
            // Verzilla needs two conditions: the Tormentress was saved in the fisherman town and
            // is not down here.
            if (Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved) &&
                Player.Knowledge.Dialogs.PlaceOfOrigin.TormentressDown==false)
                _activeCompanions.Add(Verzilla);

            // Initialization runs after the list is final and passes the parent controller, which
            // each companion attaches its spawns to.
            foreach (var companion in _activeCompanions)
                companion.Initialize(Parent);
        }
        
        public override void CleanUp()
        {
            base.CleanUp();
            // Unsubscribes so the handler no longer runs if the parent enters battle after
            // cleanup.
            Parent.OnEnteredBattle -= EnteredBattle;
        }
    }
}
