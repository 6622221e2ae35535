/*
 * Registers the Fishermen Village ghost-ship stage dialog in the repository as one scenario. If
 * the player has already seen the intro, a short branch waits, flags the boss entity as a
 * cannonball-repel buff-zone spawn watcher, has the imp shout, and forces the end. Otherwise the
 * camera cinematic plays, the wounded apprentice animates and speaks, the same boss flag is set,
 * and the cinematic stops. The knowledge flag is then set, so later runs take the short branch.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Quests;
using Gameplay.Bosses.Midgets;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;


namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
    public partial class FishermenVillage
    {
        /// <summary>
        /// Trigger names are hashed once and reused, so Animator.SetTrigger does not hash the
        /// strings on every call.
        /// </summary>
        private static readonly int HeadUp = Animator.StringToHash("headUp");
        private static readonly int Cast = Animator.StringToHash("cast");
        
        private static void AddGhostShipStarted(DialogRepository repo)
        {
            // The anonymous object only groups conditions so the scenario reads as
            // If.GhostShipIntroSeen; the lambda reads player knowledge when the condition is
            // checked, not when it is built.
            var If = new
            {
                GhostShipIntroSeen = Condition(() => Player.Knowledge.Dialogs.FishermenTown.GhostShipIntroSeen)
                
            };
            
            // The conditional branch ends with ForceEnd, so the cinematic steps that follow are
            // not reached on a repeat run.
            repo.AddStageDialogScenario(DialogScenarioId.FisherTownGhostShipStarted,

                ScenarioExtensions.Then(If.GhostShipIntroSeen,
                () => new DialogLine[]
                {
                    UnscaledSilenceFor(4),
                    Execute(_ =>
                    {
                        // Both paths set this flag, so buff-zone spawning starts whether or not
                        // the cinematic plays.
                        CreateBossEntity.AsBossDependant().isCannonballRepelBuffZoneSpawnWatcher = true;
                    }),
                    ScenarioExtensions.Shouts("imp", "MOVE! Collect Raven's energy to repel those cannonballs!", "imp_ghostship_2"),
                    ForceEnd
                }),

                UnscaledSilenceFor(1),
		    ScenarioExtensions.Executes("cinematic", x => x.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Play()),
		    UnscaledSilenceFor(6),
                ScenarioExtensions.Executes("apprenticeWounded", x => x.Animator.SetTrigger(HeadUp)),
                ScenarioExtensions.Says("apprenticeWounded", "Hey! You'll need help with this... let me...", "apprentice_ghostship_1"),
                UnscaledSilenceFor(4.3f),
                ScenarioExtensions.Shouts("apprenticeWounded", "Arhhh!", "apprentice_ghostship_2"),
                ScenarioExtensions.Executes("apprenticeWounded", x => x.Animator.SetTrigger(Cast)),
                UnscaledSilenceFor(3),
                Execute(_ =>
                {
                    // Set only after the Cast trigger and a three-second pause, so the buff zones
                    // appear after the apprentice's cast animation has started.
                    CreateBossEntity.AsBossDependant().isCannonballRepelBuffZoneSpawnWatcher = true;
                }),
                ScenarioExtensions.Says("apprenticeWounded", "Collect my power, it will give you strength to repel her shots", "apprentice_ghostship_3"),
                UnscaledSilenceFor(4),
                ScenarioExtensions.Executes("cinematic", x => x.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Stop()),

                UnscaledSilenceFor(1),
                Knowledge(x => x.Dialogs.FishermenTown.GhostShipIntroSeen = true),
                ScenarioExtensions.Shouts("imp", "MOVE, let's try to repel those cannonballs!", "imp_ghostship_1")
            );
        }
    }
}
