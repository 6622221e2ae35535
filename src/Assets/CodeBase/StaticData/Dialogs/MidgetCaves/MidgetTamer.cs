/*
 * Registers one fixed stage dialog scenario under the MidgetTamer id. The scenario focuses the
 * camera on "tamer", has the tamer ask for a midget to be caught, shows the imp objecting and then
 * reluctantly agreeing, and closes on a muttered aside. AddTo passes every line in order to the
 * given repository and keeps no state of its own.
 */
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.IconsData;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Behaviour.Character;
using Gameplay.Dialogs.StageDialogs;

namespace Assets.CodeBase.StaticData.Dialogs.MidgetCaves
{
    public class MidgetTamer
    {
        /// <summary>
        /// Nothing is registered until a caller runs this with a repository.
        /// </summary>
        public static void AddTo(DialogRepository repo)
        {
            // The arguments after the id play in the order written, so the ShortSilence entries
            // are what space out consecutive speeches. The second string in each Says call is an
            // identifier kept separately from the spoken text.
            repo.AddStageDialogScenario(
                DialogScenarioId.MidgetTamer,
                "tamer".GetsCameraFocus(),
                DialogRepository.Silence,

                "tamer".Says("Let's get down to business.", "objective_1", 1.7f),
                DialogRepository.ShortSilence,
                "tamer".Says("Could you, please... Errr...", "objective_2", 1.2f),
                DialogRepository.ShortSilence,
                "tamer".Says("Catch one of those midgets for me?", "objective_3", 2f),
                DialogRepository.ShortSilence,

                DialogRepository.ImpOu(false),
                "imp".Says("Wait, what?!", "wtf_1", 1.2f),
                DialogRepository.ShortSilence,
                "imp".Says("Why? What for?", "wtf_2", 1.3f),
                DialogRepository.ShortSilence,

                "tamer".Says("I just need one.", "expl_1", 1.4f),
                DialogRepository.ShortSilence,
                "tamer".Says("Can we stick with this just explanation?", "expl_2", 2f),
                DialogRepository.ShortSilence,

                "imp".Says("Well... okay..?", "agrees", 2f), 
                DialogRepository.ShortSilence,
                DialogRepository.ImpSquints(false),
                "imp".Says("*weirdo...*", "scuff", 1.5f),
                DialogRepository.ShortSilence
            );
        }
    }
}
