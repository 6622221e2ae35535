/*
 * Builds the dialog line sequences for the technocauldron's outcomes. TechnocauldronHappy plays
 * the bubbling lines and then branches into another outcome's lines. NoTopMeeple and NoMidgets
 * both hand the machine part back when it is in the cauldron.
 */
using System.Collections.Generic;
using CodeBase.Data;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;

namespace StaticData.Dialogs.MidgetCaves {
  public partial class MidgetCavesMisc {
    private sealed partial class TechnocauldronOutcomes {

      /// <summary>
      /// Plays the bubbling lines, then checks the cauldron. The mix counts only when part, blood
      /// and rage powder are all inside (CauldronNormal); otherwise it falls back to NoTopMeeple.
      /// </summary>
      internal IEnumerable<DialogLine> TechnocauldronHappy() {
        // CauldronNormal is taken from a freshly created MidgetCavesMisc, while the fallback
        // NoTopMeeple comes from this instance; the two ShortSilence entries in a row double the
        // pause before the branch.
        return new DialogLine[] {
          DialogRepository.ImpInteracts(false),
          DialogRepository.ShortSilence,
          "cauldron".Says("Bulb... bolb", "1_v_bulb", 2f, true),
          "cauldron".Says("wfff... blurb!", "1_v_bulb_2", 2f, true),
          "cauldron".Says("shhhh...poof...", "1_v_bulb_3", 2f, true),
          DialogRepository.ShortSilence,
          DialogRepository.ShortSilence,
          If.PartInCauldron.And(If.BloodInCauldron).And(If.RagePowderInCauldron).Then(new MidgetCavesMisc().CauldronNormal).Else(NoTopMeeple),
        };
      }

      /// <summary>
      /// With the part inside, the cauldron returns TheMachinePart and the
      /// MachinePartInTechnocauldron choice is removed from the MidgetCaves knowledge. Without it,
      /// only two spoken lines play and no item or knowledge changes.
      /// </summary>
      internal IEnumerable<DialogLine> NoTopMeeple() {
        return new DialogLine[] {
          If.PartInCauldron.Then(() => new DialogLine[] {
            "cauldron".Says("FFOOSHH...BLUB!!!", "2_bulb", 1.5f, false),
            "cauldron".Gives(ItemPrototypeId.TheMachinePart),
            "imp".Says("I think we've missed an ingredient.", "missed_result", 1.7f, true),
            DialogRepository.Knowledge(x => x.Choices.MidgetCaves.Remove(global::CodeBase.Data.Knowledge.Choice.MachinePartInTechnocauldron))
          }).Else(()=> new DialogLine[] {
            "cauldron".Says("Bloub...?", "2_blub_nope", 2f, true),
            "imp".Says("Looks like we are missing something.", "missing_part", 1.8f, true),
          }),
        };
      }

      /// <summary>
      /// Gives the part back with no spoken line, and the short silence plays whether or not the
      /// part was inside.
      /// </summary>
      internal IEnumerable<DialogLine> NoMidgets() {
        return new DialogLine[] {
          If.PartInCauldron.Then(()=> new DialogLine[] {
            "cauldron".Gives(ItemPrototypeId.TheMachinePart),
          }),
          DialogRepository.ShortSilence,
        };
      }
    }
  }
}
