/*
 * Patches saves of exactly version v0_9_9 in which the Tormentress is defeated, the
 * place-of-origin intro is unseen and the last respawn is one specific village point. Such a save
 * gets the outro-only flag and a new stored position. Then, if the village dungeon state exists, a
 * fixed set of village object activation states is forced: one on and ten off. Any save that fails
 * a check is returned unchanged.
 */
using Assets.CodeBase.Data;
using CodeBase.Data.World;
using UnityEngine;

namespace CodeBase.Data.Migration
{
  public class BossOutroMigration
  {
    public void Migrate(ProgressData progressData)
    {
      // This is an exact-version match, so saves older or newer than v0_9_9 skip this migration
      // entirely.
      if (progressData.Version != ProgressDataVersion.v0_9_9)
        return;

      // This migration is for those who have defeated the Tormentress before the update and haven't yet passed her outro.
      // 1. Set the flag that the player has only the Tormentress outro needed
      // 2. Move the player before the zone entering again

      if (!progressData.KnowledgeData.DialogKnowledge.FishermenTown.TormentressDefeated ||
          progressData.KnowledgeData.DialogKnowledge.PlaceOfOrigin.IntroSeen ||
          progressData.World.LastRespawnPointId != "FishermenVillage_98d00376-1465-4ec0-b5e1-af463ebf1813")
        return;

      progressData.KnowledgeData.DialogKnowledge.FishermenTown.OnlyTormentressOutroCinematicNeeded = true;
      // Only the position changes here; LastRespawnPointId keeps the id that was checked above.
      progressData.World.PositionOnLevel.Position = new Vector3Data(1073.62f, 165.47f, 0f);
      DungeonState stateFishermenVillage = progressData.DungeonData.GetDungeonState("FishermenVillage");

      // Without a stored village state, the flag and position are still applied and only the
      // object states are skipped.
      if (stateFishermenVillage == null)
        return;

      // The dictionary is created on demand so the assignments below have a map to write into;
      // each indexer assignment adds the key or overwrites it.
      if (stateFishermenVillage.ObjectActiveStates == null)
        stateFishermenVillage.ObjectActiveStates = new System.Collections.Generic.Dictionary<string, bool>();

      stateFishermenVillage.ObjectActiveStates["FishermenVillage_8a1e594a-5dbe-452e-be67-390662be3dfd"] = true;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_d5b0b705-9a0e-48ed-949b-869c316fe893"] = false;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_a5fd060a-e2ba-46a0-a543-01ae9b8e5e8f"] = false;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_9f9cb6a7-fc96-4015-bc80-696609a93fd2"] = false;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_88f07928-91cc-4f3c-8a61-0b37ed731aa5"] = false;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_c8aed844-5986-4830-b5cc-a3bd9f857d01"] = false;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_b628634b-f1cb-4840-b32f-b1f69d89785b"] = false;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_4bfc586c-ade5-4ece-8d80-f682a7dd0cc9"] = false;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_f89259ba-0626-4ec7-be70-4f90bf4785b9"] = false;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_f9ed3c55-df3b-48b9-8528-23b39761522e"] = false;
      stateFishermenVillage.ObjectActiveStates["FishermenVillage_2d614bc8-45fa-4e0d-a735-767a5d6fb605"] = false;
    }
  }
}
