/*
 * Registers one staged dialog scenario in a DialogRepository, in which an ally at a machine asks
 * the player for a part, receives it, and sets off a cutscene that ends in a boss fight. AddTo
 * first builds a set of condition guards over the player's inventory and knowledge flags, plus a
 * rotating picker of shake clips. It then registers a scenario whose branches nest by those guards
 * and pull shared sequences from local functions through Insert. The local functions can sit after
 * the registration call because C# local functions are in scope throughout their enclosing method.
 * They also close over AddTo's locals, so the shake clip counter is shared by every build of the
 * shake sequence made from that AddTo call.
 */
using Assets.CodeBase.Common;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.StageDialogs;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.BehaviourModules.Midgets;
using CodeBase.Gameplay.Enemies;
using CodeBase.Gameplay.Quests;
using Data.Knowledge;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace Assets.CodeBase.StaticData.Dialogs.MidgetCaves
{
  /// <summary>
  /// Has no instance state and no instance members. All state lives in locals of the static AddTo,
  /// so each AddTo call gets its own guards and its own clip counter.
  /// </summary>
  public class MachineArrangement
  {
    /// <summary>
    /// The handover branch deactivates the movement block, interactor and enter zone permanently
    /// before any line plays, so the zone cannot start the scenario again once the part is given.
    /// After that it hides the HUD and hero and moves to the additional camera. The outcome then
    /// splits by which part the player holds. Both outcomes remove the part, set the UnclesTask
    /// quest to DefeatMorzok, make morzok hostile and save progress without position, in that
    /// order, as their last steps.
    /// </summary>
    public static void AddTo(DialogRepository repo)
    {
      // Each guard wraps a lambda that reads the player's inventory or knowledge only when it is
      // invoked, not when this object is built. TraitorsAllied returns true unconditionally, so
      // its branch runs whenever control reaches it. PlayerHasMachinePart passes for any of the
      // three part variants, while the inner branches test only the clean and the tainted variant.
      // A player holding only the overcharged part therefore passes the outer check but matches
      // neither inner outcome. MachineGuardsStillAlive is the negation of the flag set right after
      // both guards die.
      var If = new
      {
        TraitorsAllied = Condition(() => true),

        PlayerHasMachinePart = Condition(() => PlayerHas(ItemPrototypeId.TheMachinePart) 
                              || PlayerHas(ItemPrototypeId.TheMachinePartTainted) 
                              || PlayerHas(ItemPrototypeId.TheMachinePartOvercharged)),

        PlayerHasCleanMachinePart = Condition(() => PlayerHas(ItemPrototypeId.TheMachinePart)),

        PlayerHasTaintedMachinePart = Condition(() => PlayerHas(ItemPrototypeId.TheMachinePartTainted)),

        MachineGuardsStillAlive = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.MachineGuardsKilled == false),

        BossDefeated = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.BossDefeated),

        IntroBossShowed = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.IntroBossShowed)
      };

      // These are the clip keys ShakeClip rotates through. The array must stay non-empty, because
      // ShakeClip takes its index modulo Length and a length of zero would throw
      // DivideByZeroException.
      var shakeClips = new[]
      {
        "machine_shake1",
        "machine_shake2",
        "machine_shake3",
        "machine_shake4"
      };
    
      // Starts at -1 so that the first ShakeClip call lands on index 0. It is captured by the
      // ShakeClip closure and never reset inside AddTo, so the rotation continues across every
      // build of the shake sequence rather than restarting each time.
      var shakeIndex = -1;
    
      // Returns the next clip key in round-robin order. The key is fixed into the DialogLine at
      // the moment the enclosing array is built, because ShakeClip is evaluated as an argument to
      // PlaysAudio and not when the line plays.
      string ShakeClip()
      {
        // Advances before reading, so the first call turns -1 into 0. With four clips the indices
        // run 0, 1, 2, 3. After 3, the next step gives (3 + 1) % 4 = 0, which wraps the sequence
        // back to the start.
        shakeIndex = (shakeIndex + 1) % shakeClips.Length;

        return shakeClips[shakeIndex];
      }

      // The order of entries matters. BossDefeated is checked before IntroBossShowed, so after the
      // fight the enter zone is also deactivated, not just ended. The allied branch sets
      // IntroBossShowed at its start. A later entry into the zone therefore hits the second guard
      // and ends early, unless the player had no part, in which case the flag is cleared again.
      // RestoreCamera sits last so the camera is restored after every branch that reaches the end.
      repo.AddStageDialogScenario(
        DialogScenarioId.TheMachineArrangement,
        new[]
        {
          If.BossDefeated.Then(() => new[]
          {
            DeactivateDialogEnterZone,
            ForceEnd
          }),

          If.IntroBossShowed.Then(()=> new []
          {
            ForceEnd
          }),

          ScenarioExtensions.GetsCameraFocus("traitorLead"),

          Silence,

          If.TraitorsAllied.Then(() => new[]
          {
            Knowledge(x => x.Dialogs.MidgetCaves.IntroBossShowed = true),

            If.MachineGuardsStillAlive.Then(() => new[]
            {
              ShortSilence,
              ScenarioExtensions.Says("guard", "So this is the cause of all that noise..", "intro_thats_why", 1.5f, true, SoundType.Default),
              ShortSilence,
              ScenarioExtensions.Says("guard", "This ends now...", "intro_this_ends_here", 1.5f, true, SoundType.Default),
              ScenarioExtensions.Says("traitorLead", "OH, SHUT UP!", "intro_shutup", 1.5f, true, SoundType.Default),
              ScenarioExtensions.TurnsTo("guard", "traitorLead"),
              ShortSilence,
              ScenarioExtensions.Says("traitorLead", "The only thing that's ending...", "intro_comeback_1", 1.5f, true, SoundType.Default),
              ShortSilence,
              ScenarioExtensions.Says("traitorLead", "is you!", "intro_comeback_2", 1.5f, true, SoundType.Default),
              ShortSilence,
              ScenarioExtensions.GetsCameraFocus("traitorLead"),
              ScenarioExtensions.Shouts("guard", "Wait... WHAT?!", "intro_wha", 1.5f, true, SoundType.Default),
              ShortSilence,
              ScenarioExtensions.Animates("traitorLead", 3, true),
              ScenarioExtensions.Dies("guard", false),
              ShortSilence,
              ScenarioExtensions.Turns("traitorLead", FromPlayer),
              ScenarioExtensions.TurnsTo("guard2", "traitor2"),
              ScenarioExtensions.Animates("traitor2", 2, true),
              ScenarioExtensions.Dies("guard2", false),
              Knowledge(x => x.Dialogs.MidgetCaves.MachineGuardsKilled = true),
              Silence,
              ScenarioExtensions.Says("traitorLead", "That'll do.", "intro_gj", 1.5f, true, SoundType.Default),
              ShortSilence,
              ScenarioExtensions.Says("traitorLead", "Now back to business!", "intro_back_to_it", 1.5f, true, SoundType.Default),
              ShortSilence,
            }),

            ScenarioExtensions.Turns("traitorLead", ToPlayer),

            ShortSilence,

            ScenarioExtensions.Says("traitorLead", "Do you have the Concentrator part we've talked about?", "intro_do_you_have_it", 1.5f, true, SoundType.Default),

            ShortSilence,

            If.PlayerHasMachinePart.Then(() => new[]
            {
              ScenarioExtensions.SaysOneOf("player", new[]
              {
                ScenarioExtensions.ToPlayerLine("Yes, I've got it, here.", "1_p_yes", () => new[]
                {
                  ImpAgrees(false),
                  HeroMovesForwardFor(0.25f),
                  Knowledge(x => x.Choices.MidgetCaves.AddUnique(Choice.MachineArrangementSeen)),
                  ScenarioExtensions.DeactivatesPermanently("movementBlock"),
                  ScenarioExtensions.DeactivatesPermanently("interactor"),
                  DeactivateDialogEnterZone,

                  ScenarioExtensions.Says("traitorLead", "Great! Pass it here, would you?", "1_y_gimme", 1.5f, true, SoundType.Default),
                  ShortSilence,
                  ScenarioExtensions.Says("traitorLead", "I need to prepare everything, and fast.", "1_y_prepare", 1.5f, true, SoundType.Default),
                  ShortSilence,

                  ScenarioExtensions.Turns("traitorLead", FromPlayer),
                  ShortSilence,
                  ScenarioExtensions.Animates("traitorLead", 2, true),
                  ScenarioExtensions.Appears("thePart", true),
                  ScenarioExtensions.PlaysAudio("thePart", "machinePart_set", null),
                  ShortSilence,
                  ScenarioExtensions.Turns("traitorLead", ToPlayer),
                  ShortSilence,

                  ScenarioExtensions.Says("traitorLead", "Perfect. This damned thing is all set up now.", "1_y_set_up", 4f, true, SoundType.Default),
                  ShortSilence,
                  ScenarioExtensions.Says("traitorLead", "As for you, my shiny headed friend...", "1_y_as_for_you", 4f, true, SoundType.Default),
                  ShortSilence,
                  ScenarioExtensions.Says("traitorLead", "You see, in order to work properly the Growth Extractor needs all of its supply cells to be filled.", "1_y_explains_1", 6f, true, SoundType.Default),
                  ImpSquints(false),
                  ShortSilence,
                  ScenarioExtensions.Says("traitorLead", "But those goons managed to fetch only three tall men...", "1_y_explains_2", 2f, true, SoundType.Default),
                  ImpOu(false),
                  ShortSilence,
                  ScenarioExtensions.Says("traitorLead", "So it's quite convenient having you right here! And, rest assured, it <i>is</i> appreciated.", "1_y_explains_3", 4f, true, SoundType.Default),
                  ShortSilence,
                  ScenarioExtensions.Shouts("traitorLead", "Rakchet! Cease him!", "1_y_cease", 2f, true, SoundType.Default),

                  ScenarioExtensions.Appears("hiddenTraitor", false),
                  ScenarioExtensions.GetsCameraFocus("hiddenTraitor"),
                  Silence,
                  ScenarioExtensions.Animates("hiddenTraitor", 3, true),
                  ScenarioExtensions.AnimatesSprites("hiddenTraitor", 0, false),

                  BlackoutFor(4f),
                  HUDHides,
                  HeroHides,

                  ScenarioExtensions.GetsCameraFocus("machine"),
                  ScenarioExtensions.Disappears("hiddenTraitor", false),
                  Silence,
                  ScenarioExtensions.Says("traitorLead", "Now we'll crash that fat pig and all of his henchmen!", "1_y_in_charge", 4f, true, SoundType.Default),
                  Silence,

                  Blackout,
                  ViewFromAdditionalCamera,
                  AddDazeToAdditionalCamera(12f),
                  ShortSilence,
                  ShortSilence,
                  ScenarioExtensions.Says("impInMachine", "Psst... Don't worry, kid.", "1_y_dont_worry", Colors.Darkorchid, 1.5f, true, SoundType.Default),
                  ShortSilence,
                  ScenarioExtensions.Says("impInMachine", "I've been through worse. We'll be fine.", "1_y_gonna_be_ok", Colors.Darkorchid, 2f, true, SoundType.Default),
                  ShortSilence,

                  If.PlayerHasCleanMachinePart.Then(() => new[]
                  {
                    ScenarioExtensions.Says("traitorLeadMirrored", "...ready to see me become indestructible...", "1_y_witness_me_1", 1.5f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("traitorLeadMirrored", "...and HUGE?!", "1_y_witness_me_2", 1.5f, true, SoundType.Default),
                    ShortSilence,
                    Blackout,
                    RemoveDazeFromAdditionalCamera(),
                    ScenarioExtensions.Disappears("traitorLead", false),
                    ViewFromMainCamera,
                    ScenarioExtensions.LosesItem("player", new[] { ItemPrototypeId.TheMachinePart }),

                    Insert(TheMachineArrangementFinale),

                    ScenarioExtensions.Says("traitorLead", "And as you can see, you ignorant moron, it works perfectly!", "2_c_perfct", 2f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "WHAT?!", "2_c_what", 1f, true, SoundType.Default),
                    ScenarioExtensions.Shouts("morzok", "HOW DARE YOU?!", "2_c_how_dare", 2f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "THAT'S ENOUGH! YOU DIE NOW, MAGGOT!!!", "2_c_you_die_now", 2f, false, SoundType.Default),
                    ScenarioExtensions.Animates("morzok", 1, false),
                    SilenceFor(0.45f),
                    ScenarioExtensions.AnimatesSprites("thePart", 1, false),
                    ScenarioExtensions.AnimatesSprites("machineFront", 0, false),
                    Silence,
                    ScenarioExtensions.Animates("traitorLead", 3, false),
                    ScenarioExtensions.Says("traitorLead", "Ha-ha-ha! Didn't expect that, did you?!", "2_c_hows_that", 2f, true, SoundType.Laugh),
                    ShortSilence,
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "WHA...?!", "2_c_wtf", 1.5f, true, SoundType.Default),
                    ScenarioExtensions.Says("traitorLead", "This is your end, Morzok!", "2_c_your_end", 2f, true, SoundType.Default),
                    Silence,
                    ScenarioExtensions.Shouts("morzok", "DIEEEE!", "2_c_dieee", 1.5f, false, SoundType.Default),
                    ScenarioExtensions.Animates("morzok", 1, false),
                    SilenceFor(0.45f),
                    ScenarioExtensions.AnimatesSprites("thePart", 1, false),
                    ScenarioExtensions.AnimatesSprites("machineFront", 0, false),
                    Silence,
                    ScenarioExtensions.Executes("traitorLead", x => x.PlaySpeechAudio(SoundType.Laugh)),
                    ScenarioExtensions.Animates("traitorLead", 3, true),
                    Silence,
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "WHAT?! DIE ALREADY YOU SLUG!!!", "2_c_die_already", 1.5f, false, SoundType.Default),
                    ScenarioExtensions.Animates("morzok", 1, false),
                    SilenceFor(0.45f),
                    ScenarioExtensions.AnimatesSprites("thePart", 1, false),
                    ScenarioExtensions.AnimatesSprites("machineFront", 0, true),

                    Insert(MachineBreaks),

                    ShortSilence,
                    ScenarioExtensions.Turns("traitorLead", ToPlayer),
                    Silence,
                    ScenarioExtensions.Says("traitorLead", "What the...?", "2_c_what", 1.5f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "WHAT? WHAT ELSE?!", "2_c_what_else", 2.5f, false, SoundType.Default),
                    ShortSilence,
                    BlackoutFor(2f),
                    ShortSilence,
                    ShortSilence,
                    HeroAppears,
                    ShortSilence,
                    ScenarioExtensions.GetsCameraFocus("machine"),
                    ShortSilence,
                    ScenarioExtensions.Turns("traitorLead", ToPlayer),
                    AwkwardSilence,
                    ScenarioExtensions.Says("imp", "Ah... greetings, gentlemen!", "2_c_greetings", 3f, true, SoundType.Default),
                    ShortSilence,
                    Silence,
                    ScenarioExtensions.Shouts("morzok", "MISERABLE TRAITOR! I'LL BURN YOUR GUTS!!!", "2_c_traitoro", 4f, true, SoundType.Default),
                    ScenarioExtensions.TurnsTo("traitorLead", "morzok"),
                    ScenarioExtensions.Says("traitorLead", "SHIT! NO.... Not like this...", "2_c_not_like_this", 1.5f, true, SoundType.Default),
                    ScenarioExtensions.Animates("morzok", 1, true),
                    ScenarioExtensions.Says("traitorLead", "NO...", "2_c_nooo", 1.5f, false, SoundType.Default),
                    ScenarioExtensions.Executes("traitorLead", d => d.GetComponent<ConsumeEnergyFx>().CreateFx()),
                    UnskippableSilenceFor(1.125f),
                    ScenarioExtensions.Dies("traitorLead", true),
                    Silence,
                    Silence,
                    ScenarioExtensions.Shouts("morzok", "AND YOU!!! YOU PIECE OF TALL ROT!", "2_c_and_u", 2f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "YOU HAVE DESTROYED MY MACHINE!!!", "2_c_destroyed_it", 2f, true, SoundType.Default),
                    ShortSilence,
                    ImpOu(true),
                    ImpSquints(false),
                    ScenarioExtensions.Says("imp", "He's probably talking to you. And he's pissed. Prepare!", "2_c_brace", 2.5f, false, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "I'LL RIP YOUR SKIN OFF AND EAT IT WHILE MAKING YOU WATCH!", "2_c_threats", 2f, true, SoundType.Default),
                    ShortSilence,
                    SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatMorzok),
                    ScenarioExtensions.BecomesHostile("morzok", true),
                    ProgressSavesWithoutPosition,
                  }),

                  If.PlayerHasTaintedMachinePart.Then(() => new[]
                  {
                    ScenarioExtensions.Says("traitorLeadMirrored", "...ready to see me become LARGE...", "2_t_witness_me_1", 1.5f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("traitorLeadMirrored", "...and IN CHARGE?!", "2_t_witness_me_2", 1.5f, true, SoundType.Default),
                    ShortSilence,
                    Blackout,
                    RemoveDazeFromAdditionalCamera(),
                    ScenarioExtensions.Disappears("traitorLead", false),
                    ViewFromMainCamera,
                    ScenarioExtensions.LosesItem("player", new[] { ItemPrototypeId.TheMachinePartTainted }),

                    Insert(TheMachineArrangementFinaleTainted),

                    ScenarioExtensions.Says("traitorLead", "And as you can see, you ignorant moron, it works perfectly!", "2_t_perfection", 5f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "THE HELL ARE YOU TALKING ABOUT?!", "2_t_how_dare", 2f, true, SoundType.Default),
                    ScenarioExtensions.Animates("traitorLead", 3, false),
                    ScenarioExtensions.Says("traitorLead", "MY NEW BODY! I FEEL ALMIGHTY!", "2_t_what_why", 2f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("imp", "*Uh, am I blind or what? He looks exactly the same!*", "2_t_same", 2f, false, SoundType.Default),
                    ScenarioExtensions.Says("traitorLead", "Ughhh... oohh...", "2_t_grunts", 2f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("traitorLead", "Something's... not right...", "2_t_dont_feeL_right", 2f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("traitorLead", "AAAARRRRGH....", "2_t_grunts_2", 1.5f, true, SoundType.Default),
                    ScenarioExtensions.Shouts("morzok", "YOU DARED TO USE MY EXTRACTOR?!!", "2_t_cant_be", 2f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Dies("traitorLead", true),
                    CameraShakes,
                    CameraShakes,
                    ScenarioExtensions.Appears("brokenCapsuleDoor", false),
                    CameraShakes,
                    Silence,
                    BlackoutFor(2f),
                    ShortSilence,
                    ShortSilence,
                    HeroAppears,
                    ShortSilence,
                    ScenarioExtensions.GetsCameraFocus("machine"),
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "AND WHO THE HELL ARE YOU?!", "2_t_tf_r_u", 3f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "YOU'VE DESTROYED MY MACHINE!!!", "2_t_destroyed_it", 3f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Animates("morzok", 1, false),
                    SilenceFor(0.45f),
                    ScenarioExtensions.AnimatesSprites("thePart", 1, false),
                    ScenarioExtensions.AnimatesSprites("machineFront", 0, true),
                    ScenarioExtensions.Shouts("morzok", "DIE, YOU PIG!", "2_t_I_said_die", 2f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Animates("morzok", 1, false),
                    SilenceFor(0.45f),
                    ScenarioExtensions.AnimatesSprites("thePart", 1, false),
                    ScenarioExtensions.AnimatesSprites("machineFront", 0, true),
                    ScenarioExtensions.AnimatesSprites("thePart", 2, false),
                    ScenarioExtensions.AnimatesSprites("machineFront", 1, false),
                    SilenceFor(0.9f),
                    CameraShakes,
                    ShortSilence,
                    ScenarioExtensions.AnimatesSprites("thePart", 3, false),
                    CameraShakes,
                    CameraShakes,
                    SilenceFor(0.5f),
                    CameraShakes,
                    CameraShakes,
                    Knowledge(x => x.Dialogs.MidgetCaves.BossAffectedByTaintedPart = true),
                    ScenarioExtensions.Shouts("morzok", "AAARGH... MY FACE!", "2_t_my_face", 4f, true, SoundType.Default),
                    ShortSilence,
                    ShortSilence,
                    ImpSnapsFingers(false),
                    ScenarioExtensions.Says("imp", "Well, our little setup worked... in a bit unexpected way, but, who cares, right?", "2_t_it_worked", 5f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Shouts("morzok", "I'LL RIP YOUR SKIN OFF AND EAT IT WHILE MAKING YOU WATCH!", "2_t_threatens", 4f, true, SoundType.Default),
                    ImpOu(false),
                    ShortSilence,
                    ImpDisagrees(false),
                    ScenarioExtensions.Says("imp", "Think I'll pass! Kid, it would be nice to survive this, so be careful, okay?", "2_t_be_careful", 4f, true, SoundType.Default),
                    ShortSilence,
                    SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatMorzok),
                    ScenarioExtensions.BecomesHostile("morzok", true),
                    ProgressSavesWithoutPosition,
                  }),
                })
              })
            }).Else(() => new[]
            {
              ScenarioExtensions.SaysOneOf("player", new[]
              {
                ScenarioExtensions.ToPlayerLine("I haven't found it yet, give me some time.", "1_p_no", () => new[]
                {
                  Knowledge(x => x.Dialogs.MidgetCaves.IntroBossShowed = false),
                  ShortSilence,
                  ScenarioExtensions.Says("traitorLead", "Damn! We're almost out of it... Go find it fast!", "1_n_find_it", 1.5f, true, SoundType.Default),
                })
              })
            }),
          }),

          RestoreCamera
        });

      // Plays the machine's running audio, then a series of shake pulses, each one a ShakeClip
      // sound, a camera shake and a sprite animation. It permanently swaps capsuleView for
      // capsuleViewBlooded, plays two reaction lines, and then runs more pulses. The machine audio
      // started at the top keeps running across all pulses and stops only at the final StopsAudio.
      // A build calls ShakeClip five times. With four clips, the first build plays indices 0, 1,
      // 2, 3, 0 and the next build starts one later, at 1, 2, 3, 0, 1.
      DialogLine[] TheMachineArrangementRepeatable()
      {
        // Each pulse that starts a frame-0 animation is followed by a silence and then
        // StopsAnimating on the same track. Without that stop, the next AnimatesSprites call would
        // begin while the previous pulse was still animating. The pulses on tracks 1 and 2 are not
        // stopped by this sequence.
        return new[]
        {
          ScenarioExtensions.GetsCameraFocus("machine"),
          Silence,
        
          ScenarioExtensions.PlaysAudio("machine", null, null),
          ScenarioExtensions.PlaysAudio("machineShake", ShakeClip(), null),
          CameraShakes,
          ScenarioExtensions.AnimatesSprites("machine", 0, false),
          UnskippableSilence,
          ScenarioExtensions.StopsAnimating("machine", 0, true),
          ScenarioExtensions.PlaysAudio("machineShake", ShakeClip(), null),
          CameraShakes,
          ScenarioExtensions.AnimatesSprites("machine", 0, false),
          UnskippableSilence,
          ScenarioExtensions.PlaysAudio("machineShake", ShakeClip(), null),
          CameraShakes,
          ScenarioExtensions.AnimatesSprites("machine", 1, false),

          ScenarioExtensions.DeactivatesPermanently("capsuleView"),
          ScenarioExtensions.Activates("capsuleViewBlooded"),

          UnskippableShortSilence,
          ShortSilence,

          ScenarioExtensions.Says("imp", "That's not a good sound...", "a_1_not_a_good_sound", 1.5f, false, SoundType.Custom1),

          ScenarioExtensions.StopsAnimating("machine", 0, true),
          ScenarioExtensions.Says("traitor2", "CRAP! THIS WASN'T SUPPOSED TO HAPPEN!", "a_1_not_right", 1.5f, false, SoundType.Default),
          ShortSilence,

          ScenarioExtensions.AnimatesSprites("machine", 2, false),
          ScenarioExtensions.PlaysAudio("machineShake", ShakeClip(), null),
          CameraShakes,
          ScenarioExtensions.AnimatesSprites("machine", 0, false),
          UnskippableSilence,
          ScenarioExtensions.StopsAnimating("machine", 0, true),

          ScenarioExtensions.PlaysAudio("machineShake", ShakeClip(), null),
          CameraShakes,
          ScenarioExtensions.AnimatesSprites("machine", 0, false),

          UnskippableSilence,
          UnskippableSilence,
          ScenarioExtensions.StopsAnimating("machine", 0, true),
          ScenarioExtensions.StopsAudio("machine"),
          Silence,
        };
      }
    
      // Builds the clean-part cutscene: the shake sequence, the aftermath, the transformation, and
      // the imp breaking free. traitorLead is morphed into BerserkBig between Aftermath and
      // TraitorTransforms, so it is already morphed when its roar and animation play. The mirrored
      // copy is morphed just before ImpBreaksFree, which speaks and turns through it. The sequence
      // closes with ViewFromMainCamera because TraitorTransforms leaves the view on the additional
      // camera.
      DialogLine[] TheMachineArrangementFinale()
      {
        // Aftermath brings traitorLead back with Appears. It has to run before the first MorphsIn,
        // because the calling branch hides traitorLead with Disappears just before it inserts this
        // finale.
        return new[]
        {
          ShortSilence,
          Insert(TheMachineArrangementRepeatable),
          Insert(Aftermath),
          ScenarioExtensions.MorphsIn("traitorLead", MonsterTypeId.BerserkBig),
          Insert(TraitorTransforms),
          ScenarioExtensions.MorphsIn("traitorLeadMirrored", MonsterTypeId.BerserkBig),
          Insert(ImpBreaksFree),
          ViewFromMainCamera,
          ShortSilence,
        };
      }

      // Runs the same shared sequences as the clean finale but omits both MorphsIn steps. The
      // traitor actors therefore keep their current monster type, which is what the tainted
      // branch's later imp line about the traitor looking unchanged plays against.
      DialogLine[] TheMachineArrangementFinaleTainted()
      {
        // Repeatable, Aftermath, TraitorTransforms and ImpBreaksFree are shared with the clean
        // finale, so any edit to one of them changes both outcomes.
        return new[]
        {
          ShortSilence,
          Insert(TheMachineArrangementRepeatable),
          Insert(Aftermath),
          Insert(TraitorTransforms),
          Insert(ImpBreaksFree),
          ViewFromMainCamera,
          ShortSilence,
        };
      }

      // Plays the exchange between traitor2 and traitorLead, using the Custom1, Custom2 and
      // Custom3 speech sounds for the lead. Then, under a two-second blackout, it refocuses on the
      // machine, brings traitorLead back, and removes hiddenTraitor, traitorMirrored and traitor2,
      // so that only the lead remains for the transformation.
      DialogLine[] Aftermath()
      {
        return new[]
        {
          ShortSilence,
          ShortSilence,
          ScenarioExtensions.Says("traitor2", "Ah... Are you okay there, boss?", "a_2_u_good", 2f, true, SoundType.Default),
          Silence,
          ScenarioExtensions.Says("traitorLead", "...", "a_2_silent", 2f, true, SoundType.Custom1),
          ScenarioExtensions.Says("traitorLead", "Bring me those axes and get out!", "a_2_axes", 1.5f, true, SoundType.Custom2),
          ShortSilence,
          ScenarioExtensions.Says("traitor2", "Ehm... Are you sure?", "a_2_u_sure", 2f, true, SoundType.Default),
          ShortSilence,
          ScenarioExtensions.Shouts("traitorLead", "YES!!! DO IT!", "a_2_yes", 2f, true, SoundType.Custom3),
          ShortSilence,
          BlackoutFor(2f),
          ShortSilence,
          ScenarioExtensions.GetsCameraFocus("machine"),
          ScenarioExtensions.Appears("traitorLead", false),
          ScenarioExtensions.Disappears("hiddenTraitor", false),
          ScenarioExtensions.Disappears("traitorMirrored", false),
          ScenarioExtensions.Disappears("traitor2", false),
        };
      }

      // Plays the roar and the lines about the new body, then brings in morzokFar and
      // morzokMirrored and focuses the camera on the far one. It ends by cutting to the additional
      // camera with AddDazeToAdditionalCamera(18f). The view is left there with the daze applied,
      // so whatever follows must undo both: ImpBreaksFree removes the daze, and the finales switch
      // back with ViewFromMainCamera.
      DialogLine[] TraitorTransforms()
      {
        return new[]
        {
          ShortSilence,
          ShortSilence,
          ShortSilence,
          ScenarioExtensions.Says("traitorLead", "AAAAAAAAARRRRRRRRGH...", "a_2_roar", 1.5f, false, SoundType.Anger),
          ScenarioExtensions.Animates("traitorLead", 1, true),
          Silence,
          ScenarioExtensions.Says("traitorLead", "This... feels...", "a_2_feels", 1.5f, true, SoundType.Default),
          Silence,
          ScenarioExtensions.Shouts("traitorLead", "GOOD!!!", "a_2_geels_good", 1.5f, true, SoundType.Default),
          ShortSilence,
          ScenarioExtensions.Says("traitorLead", "Ah... so good! This is what I call a well-shaped body..", "a_2_im_great", 1.5f, true, SoundType.Default),
          ShortSilence,
          ScenarioExtensions.Appears("morzokFar", false),
          ScenarioExtensions.Appears("morzokMirrored", false),
          ScenarioExtensions.GetsCameraFocus("morzokFar"),
          ShortSilence,
          ScenarioExtensions.Shouts("morzokFar", "WHAT THE HELL IS GOING ON?!", "a_2_tf_going_on", 2f, true, SoundType.Default),
          ShortSilence,
          ShortSilence,
          ScenarioExtensions.TurnsTo("traitorLead", "morzok"),
          Blackout,
          ViewFromAdditionalCamera,
          AddDazeToAdditionalCamera(18f),
        };
      }

      // Continues on the additional camera with the mirrored actors and the imp inside the
      // machine. The daze from TraitorTransforms is removed partway through, between two of the
      // imp's lines. The sequence ends under a blackout that removes morzokFar and morzokMirrored
      // and shows morzok, the actor that the calling branch then makes shout, attack and turn
      // hostile.
      DialogLine[] ImpBreaksFree()
      {
        return new[]
        {
          ScenarioExtensions.TurnsTo("traitorLeadMirrored", "morzokMirrored"),
          ShortSilence,
          ScenarioExtensions.Shouts("morzokMirrored", "WHERE ARE MY GUARDS?!", "a_2_guards", 2f, true, SoundType.Default),
          ShortSilence,
          ScenarioExtensions.Says("impInMachine", "Woosh... that felt almost like shrooms... odd but funny!", "a_2_tickled", Colors.Darkorchid, 2f, true, SoundType.Default),
          ShortSilence,
          ScenarioExtensions.Shouts("morzokMirrored", "WHAT DID YOU DO?!", "a_2_wtf", 2f, true, SoundType.Default),
          ShortSilence,
          ScenarioExtensions.Says("impInMachine", "What? I, personally, like fun.", "a_2_fun", Colors.Darkorchid, 2f, true, SoundType.Default),
          ShortSilence,
          ScenarioExtensions.Says("traitorLeadMirrored", "Oh, you will be surprised!", "a_2_will_be_surprised", 1.5f, true, SoundType.Default),
          ScenarioExtensions.Says("impInMachine", "Nah, I know you're fine. The daze will pass, trust me.", "a_2_ure_fine", Colors.Darkorchid, 3f, true, SoundType.Default),
          ShortSilence,
          RemoveDazeFromAdditionalCamera(),
          ScenarioExtensions.Says("impInMachine", "Stay calm and let me deal with the strappings...", "a_2_strapping", Colors.Darkorchid, 2f, true, SoundType.Default),
          ShortSilence,
          CameraShakes,
          ScenarioExtensions.Shouts("morzokMirrored", "YOU MAGGOTS HAVE USED MY MACHINE?", "a_2_my_machine", 2f, true, SoundType.Default),
          ShortSilence,
          CameraShakes,
          ScenarioExtensions.Says("impInMachine", "That's much better! Let's see the show now", "a_2_much_better", Colors.Darkorchid, 2f, true, SoundType.Default),
          ScenarioExtensions.GetsCameraFocus("machine"),
          ShortSilence,
          Blackout,
          ScenarioExtensions.Disappears("morzokFar", false),
          ScenarioExtensions.Disappears("morzokMirrored", false),
          ScenarioExtensions.Appears("morzok", false),
        };
      }

      // Used only by the clean outcome, right after morzok's third attack. It sets thePart to
      // sprite track 2 and machineFront to track 1, shakes the camera twice, then shows
      // brokenCapsuleDoor and plays its audio. The tainted outcome repeats the opening sprite
      // steps inline instead of calling this helper, and it shows brokenCapsuleDoor earlier,
      // before the hero reappears.
      DialogLine[] MachineBreaks()
      {
        return new[]
        {
          ScenarioExtensions.AnimatesSprites("thePart", 2, false),
          ScenarioExtensions.AnimatesSprites("machineFront", 1, false),
          SilenceFor(0.9f),
          CameraShakes,
          ShortSilence,
          CameraShakes,
          ScenarioExtensions.Appears("brokenCapsuleDoor", false),
          ScenarioExtensions.PlaysAudio("brokenCapsuleDoor", null, null),
        };
      }
    }
  }
}
