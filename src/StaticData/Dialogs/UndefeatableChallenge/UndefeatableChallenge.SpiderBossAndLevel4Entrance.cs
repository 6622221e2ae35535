/*
 * Registers stage dialog scenarios for the third and fourth challenge levels in a
 * DialogRepository. Each scenario is stored under a DialogScenarioId as an ordered list of steps:
 * spoken lines, animations, silences, component toggles and state changes on named actors such as
 * "mandrik", "imp" and "transformation". The spider intro adds SpiderTransformationSeen to the
 * player's challenge choices. The respawn scenario reads that choice, together with the
 * ElementalSpiderDefeated knowledge flag, to decide what happens to the boss spawn. The methods
 * are static and keep no state of their own; all data goes into the repository that is passed in.
 */
namespace StaticData.Dialogs.UndefeatableChallenge {
  using Assets.CodeBase.Common.Extensions;
  using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
  using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
  using Assets.CodeBase.Model;
  using Assets.CodeBase.StaticData.Dialogs;
  using Assets.CodeBase.StaticData.EntityIds;
  using Assets.CodeBase.StaticData.Repositories;
  using Assets.CodeBase.View.Controllers.StageDialogs;
  using Assets.Entitas;
  using global::Data.Knowledge;
  using UnityEngine;
  using View.Controllers.Enemies.UndefeatableChallenge;
  using View.TechArt.PostProcessing.Blur;
  using View.TechArt.PostProcessing.ChromaticAberration;

  public partial class UndefeatableChallenge {
    /// <summary>
    /// The spider intro scenario. WatchHero on "mandrik" is switched off before the scene and
    /// switched back on near its end. The Bone Prism is taken from the player before "bonePrism"
    /// appears on stage. "giantSpider" animates during a 6.6 second unscaled silence after
    /// "transformation" is activated, and the Spider King is named only after that silence.
    /// </summary>
    static void AddChallenge3LvlSpiderBossIntro(DialogRepository repo) {
      // In the closing steps, SpiderTransformationSeen is recorded before "spiderKing" turns
      // hostile. Each post-effect component under "transformation" is found with
      // GetComponentInChildren and turned off through a null-conditional With, so a missing
      // component is skipped instead of throwing. These switches run before "transformation" is
      // deactivated for good. The last step saves progress without position.
      repo.AddStageDialogScenario(DialogScenarioId.Challenge3LvlSpiderBossIntro,
        "mandrik".Animates(1),
        DialogRepository.HeroMovesTo(1),

        "mandrik".DeactivatesComponent<WatchHero>(),
        "mandrik".Says("Lo and behold!", "behold", 1.2f),
        DialogRepository.ShortSilence,
        "mandrik".Says("The one and only, <shakeall a=0.15>Terrifying Deathbringer</shakeall>!", "stupid_name"),

        "soffits".Animates(5),
        "mandrik".TurnsTo("giantSpider"),
        
        DialogRepository.ShortSilence,
        "imp".Says("<shakeall a=0.2>OH, COME ON!</shakeall>", "breakdown_1", 1.5f),
        DialogRepository.ShortSilence,
        "imp".Says("<shakeall a=0.2>Why-why-why, <shake a=0.5>WHY</shake></shakeall>?!", "breakdown_2", 2.5f),
        DialogRepository.ShortSilence,
        "imp".Says("WHY did it have to be a spider?!", "breakdown_5", 2.2f),
        DialogRepository.ShortSilence,

        "soffits".Animates(6),
        "mandrik".Turns(DialogRepository.ToPlayer),
        "mandrik".Says("But...", "no", 1.2f, false, SoundType.Custom2),
        
        "imp".Says("Can you even imagine, how many times my Heroes had to fight giant spiders?!", "breakdown_8", 3.4f),
        DialogRepository.ShortSilence,
        
        "mandrik".Says("Okay-okay! Listen!", "improve_1", 1.5f, sound: SoundType.Custom1),
        DialogRepository.ShortSilence,
        "mandrik".Says("I've collected enough data from your... redesign of the place.", "improve_2", 2.5f, sound: SoundType.Custom1),
        DialogRepository.ShortSilence,
        "mandrik".Says("I believe I can make it more elaborate.", "improve_3", 1.9f, sound: SoundType.Custom1),
        DialogRepository.ShortSilence,
        "imp".Says("<wave a=0.25 f=0.4>*sigh* I wonder.</wave>", "sceptical_1", 1.4f),
        DialogRepository.ShortSilence,
        "imp".Says("Okay. Show me your best.", "sceptical_2", 1.8f),
        DialogRepository.ShortSilence,
        "player".LosesItem(ItemPrototypeId.BonePrism),
        "imp".Says("Take it. Might even get a payback.", "sceptical_3", 2.1f),
        DialogRepository.ShortSilence,
        
        "mandrik".Animates(5),
        DialogRepository.UnskippableSilenceFor(0.3f),
        "bonePrism".Appears(),
        DialogRepository.UnskippableSilenceFor(1),
        "transformation".Activates(),
        
        "giantSpider".Animates(1),
        DialogRepository.UnscaledSilenceFor(6.6f),
        
        "mandrik".Animates(7),
        "bonePrism".Disappears(),
        "mandrik".TurnsTo("spiderKing"),
        DialogRepository.UnskippableSilenceFor(0.3f),
        "mandrik".Says("The new and refined...", "improve_after", 1.2f),
        DialogRepository.ShortSilence,
        "mandrik".Says("My Elemental Spider King!", "spider_king", 1.5f),
        DialogRepository.ShortSilence,
        
        "mandrik".Turns(DialogRepository.ToPlayer),
        
        DialogRepository.Knowledge(x => x.Choices.Challenge.AddUnique(CodeBase.Data.Knowledge.Choice.SpiderTransformationSeen)),
        "mandrik".ActivatesComponent<WatchHero>(),
        
        "transformation".Executes(a => a.GetComponentInChildren<Animator>()?.With(x => x.enabled = false)),
        "transformation".Executes(a => a.GetComponentInChildren<ChromaticAberrationSettings>()?.With(x => x.Enabled = false)),
        "transformation".Executes(a => a.GetComponentInChildren<RadialBlurPostEffectService>()?.With(x => x.Active = false)),
        "transformation".Executes(a => a.GetComponentInChildren<ColorGradingPostEffectService>()?.With(x => x.Active = false)),
        "transformation".Executes(a => a.GetComponentInChildren<BoxBlurPostEffectService>()?.With(x => x.Active = false)),
        "transformation".Executes(a => a.GetComponentInChildren<ScreenDistortionPostEffectService>()?.With(x => x.Active = false)),
        
        "transformation".DeactivatesPermanently(),
        "soffits".DeactivatesPermanently(),
        "bonePrism".DeactivatesPermanently(),
        "spiderKing".BecomesHostile(),

        DialogRepository.ProgressSavesWithoutPosition
      );
    }
    
    /// <summary>
    /// The outro scenario. It first creates an achievement update entity that adds 1 to
    /// DefeatElementalSpider, then saves progress. A 10 second unscaled silence follows before the
    /// camera focuses on "mandrik". The scenario ends by deactivating "mandrik" permanently.
    /// </summary>
    static void AddChallenge3LvlSpiderBossOutro(DialogRepository repo) {
      repo.AddStageDialogScenario(DialogScenarioId.Challenge3LvlSpiderBossOutro,
        DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.DefeatElementalSpider, 1)),
        DialogRepository.ProgressSaves,
        DialogRepository.UnscaledSilenceFor(10f),
        
        "mandrik".Animates(1),
        "mandrik".GetsCameraFocus(),
        DialogRepository.HeroMovesTo(1),
        DialogRepository.ShortSilence,
        "imp".Says("You know, that WAS entertaining!", "was_good", 1.9f),
        DialogRepository.ShortSilence,
        "imp".Says("Even despite it still being... a spider.", "despite_spider", 2.2f),
        DialogRepository.ShortSilence,
        "mandrik".Says("Ho-ho! There <i>might've</i> been a point in what you've said earlier.", "i_get_it_now", 2.5f, sound: SoundType.Custom1),
        DialogRepository.ShortSilence,
        "mandrik".Says("We've got more trials to improve!", "more_to_improve", 1.5f, sound: SoundType.Custom1),
        DialogRepository.ShortSilence,

        "imp".Says("Oh? So you've finally saw the light?", "proceed_1", 2.1f),
        DialogRepository.ShortSilence,
        "imp".Says("Let's proceed...", "proceed_2", 1.1f),
        DialogRepository.ShortSilence,
        "mandrik".Animates(4),
        "imp".Says("...apprentice.", "apprentice", 0.9f),
        DialogRepository.ShortSilence,

        "mandrik".DeactivatesPermanently()
      );
    }

    static void AddChallenge3LvlSpiderBossOnRespawn(DialogRepository repo) {
      // The three conditions wrap lambdas, so the player's knowledge and choices are read when a
      // condition is evaluated, not when the scenario is registered. bossNotDefeated is the plain
      // negation of bossDefeated.
      var (bossDefeated, bossNotDefeated, spiderTransformationNotSeen) = (
        DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.UndefeatableChallenge.ElementalSpiderDefeated),
        DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.UndefeatableChallenge.ElementalSpiderDefeated),
        DialogRepository.Condition(() => !DialogRepository.PlayerChoices.Contain(CodeBase.Data.Knowledge.Choice.SpiderTransformationSeen)));
      
      // Branch order matters here. The transformation check comes first, so a player who has not
      // seen the intro gets only ForceEnd. The defeated check comes next and removes "bossSpawn"
      // before its own ForceEnd. Only after those two branches are "spiderStartDialogZone"
      // deactivated and "bossSpawn" reactivated for an undefeated boss.
      repo.AddStageDialogScenario(DialogScenarioId.Challenge3LvlSpiderBossOnRespawn,
        spiderTransformationNotSeen.Then(() => {
          return new[] {
            DialogRepository.ForceEnd,
          };
        }),
        bossDefeated.Then(() => {
          // Deactivating "bossSpawn" permanently means a defeated boss is not offered again on
          // later respawns.
          return new[] {
            "bossSpawn".DeactivatesPermanently(),
            DialogRepository.ForceEnd,
          };
        }),

        "spiderStartDialogZone".DeactivatesPermanently(),
        bossNotDefeated.Then(() => {
          // This branch only activates the spawn; it does not save progress or end the scenario.
          return new[] {
            "bossSpawn".Activates(),
          };
        })
      );
    }

    /// <summary>
    /// The exit scenario. The imp's opening line has no duration argument. It is followed by three
    /// player replies, keyed "accept", "reject" and "harsh_reject". The first two replies each
    /// release hero movement, give one imp answer and end with ForceEnd. The harsh reply also
    /// releases movement, then calls ImpSquints(false) and plays two imp lines. It has no ForceEnd,
    /// so that branch ends when its steps run out.
    /// </summary>
    static void AddChallenge3LvlExit(DialogRepository repo) {
      repo.AddStageDialogScenario(DialogScenarioId.Challenge3LvlExit,
        "imp".Says("Hey, that really wasn't too bad, right?", "no_changes"),
        DialogRepository.ShortSilence,
        "player".SaysOneOf(
          "Too easy for me.".ToPlayerLine("accept", () => new[] {
            DialogRepository.ReleaseHeroMovement,
            DialogRepository.ShortSilence,

            "imp".Says("That's the spirit!", "accept"),
            DialogRepository.ForceEnd,
          }),
          "You... Just. Made. Me. Battle. A GIANT SPIDER.".ToPlayerLine("reject", () => new[] {
            DialogRepository.ReleaseHeroMovement,
            DialogRepository.ShortSilence,
            
            "imp".Says("Yes! How cool is that?!", "reject"),
            DialogRepository.ForceEnd,
          }),
          "Didn't ask, didn't need it, you two both can shove it up your competitive arses.".ToPlayerLine("harsh_reject", () => new[] {
            DialogRepository.ReleaseHeroMovement,
            DialogRepository.ShortSilence,

            DialogRepository.ImpSquints(false),
            "imp".Says("Woah, sheesh, fine!", "harsh_reject_1"),
            DialogRepository.ShortSilence,
            "imp".Says("We're looking for a way out from now on!", "harsh_reject_2", 2.1f)
          })
        )
      );
    }

    /// <summary>
    /// The level 4 entrance scenario: four imp lines separated by ShortSilence. There is no silence
    /// after the final "...-ish." line.
    /// </summary>
    static void AddChallenge4LvlEntrance(DialogRepository repo) {
      repo.AddStageDialogScenario(DialogScenarioId.Challenge4LvlEntrance,
        "imp".Says("Looks like we're approaching the end.", "finish_1", 1.8f),
        DialogRepository.ShortSilence,
        "imp".Says("Okay, listen, I promise — we'll get out of here.", "finish_2", 2.1f),
        DialogRepository.ShortSilence,
        "imp".Says("Soon.", "finish_3", 1.1f),
        DialogRepository.ShortSilence,
        "imp".Says("...-ish.", "finish_4", 0.9f)
      );
    }

    /// <summary>
    /// A single line spoken by the "tablet" actor, with a 2.5 second duration.
    /// </summary>
    static void AddChallenge4LvlDecorEntrance(DialogRepository repo) {
      repo.AddStageDialogScenario(DialogScenarioId.Challenge4LvlDecorEntrance,
        "tablet".Says("The most exciting challenge of your WHOLE LIFE", "tablet", 2.5f)
      );
    }
    
    /// <summary>
    /// "mandrik" animates before speaking. The scenario ends with a ShortSilence after the imp's
    /// reply.
    /// </summary>
    static void AddChallenge4LvlFirstTraps(DialogRepository repo) {
      repo.AddStageDialogScenario(DialogScenarioId.Challenge4LvlFirstTraps,
        "mandrik".Animates(1),
        "mandrik".Says("These ones are tough!", "difficult", 1.9f),
        DialogRepository.ShortSilence,
        "imp".Says("I'm positively a good influence.", "good_influence", 2.5f),
        DialogRepository.ShortSilence
      );
    }

    /// <summary>
    /// This scenario only removes "mandrik" permanently. It is registered under its own id, apart
    /// from the first-traps dialog.
    /// </summary>
    static void AddChallenge4LvlFirstTrapsHideMandric(DialogRepository repo) {
      repo.AddStageDialogScenario(DialogScenarioId.Challenge4LvlFirstTrapsHideMandric,
        "mandrik".DeactivatesPermanently()
      );
    }
  }
}
