/*
 * Groups dialog progress by area, with one knowledge object per dungeon. Each one is created
 * together with its field, so none of them is null on a fresh instance. The objects hold flags or
 * stage values that dialog code reads and sets. KnowledgeData creates and owns this object.
 */
using Data.Knowledge.Dungeons;
using Data.Knowledge.Dungeons.Backyard;
using Data.Knowledge.Dungeons.Challenge;
using Data.Knowledge.Dungeons.Circus;

namespace Data.Knowledge
{
  public class DialogKnowledge
  {
    public MidgetCavesKnowledge MidgetCaves = new MidgetCavesKnowledge();
    public CircusKnowledge Circus = new CircusKnowledge();
    public BackyardKnowledge Backyard = new BackyardKnowledge();
    public ChallengeKnowledge UndefeatableChallenge = new ChallengeKnowledge();
    /// <summary>
    /// Some areas' types live under the CodeBase namespace, so their types are written out in full
    /// here.
    /// </summary>
    public CodeBase.Data.Knowledge.Dungeons.Raid.RaidKnowledge Raid = new CodeBase.Data.Knowledge.Dungeons.Raid.RaidKnowledge();
    public CodeBase.Data.Knowledge.Dungeons.TheOldMill.OldMillKnowledge OldMill = new CodeBase.Data.Knowledge.Dungeons.TheOldMill.OldMillKnowledge();
    public CodeBase.Data.Knowledge.Dungeons.FishermenTown.FishermenTownKnowledge FishermenTown = new CodeBase.Data.Knowledge.Dungeons.FishermenTown.FishermenTownKnowledge();
    public CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin.PlaceOfOriginKnowledge PlaceOfOrigin = new CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin.PlaceOfOriginKnowledge();
  }
}
