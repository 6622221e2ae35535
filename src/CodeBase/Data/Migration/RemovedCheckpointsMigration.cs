/*
 * For saves older than v0_9_9e_19, replaces any id in a fixed set of fishermen village respawn ids
 * with a replacement id. It also overwrites the saved level position with the coordinates paired
 * with that replacement. Several old ids share one replacement, and any id not listed is left as
 * it is.
 */
using Assets.CodeBase.Data;

namespace CodeBase.Data.Migration
{
  public class RemovedCheckpointsMigration
  {
    public void Migrate(ProgressData progressData)
    {
      // Enum comparison uses the underlying values, so this depends on ProgressDataVersion members
      // being ordered oldest first; saves at or past v0_9_9e_19 are not touched.
      if (progressData.Version < ProgressDataVersion.v0_9_9e_19)
        MigrateRemovedFishermenVillageCheckpoints(progressData);
    }

    /// <summary>
    /// The checks run one after another against the current id. No replacement id is itself one of
    /// the tested ids, so at most one remap changes a save and its result is never remapped again.
    /// Each remap writes the id and a new position together.
    /// </summary>
    private void MigrateRemovedFishermenVillageCheckpoints(ProgressData progressData)
    {
      // This id and the next one both become c272f999 at (-62.4, -16.5, 0).
      if (progressData.World.LastRespawnPointId == "FishermenVillage_229b30b0-8f29-4459-b233-6aeb3c9e1b9e")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_c272f999-4565-4009-971f-fc8b8368c318";
        // A new Vector3Data is assigned, so the save's x, y and z become exactly these values.
        progressData.World.PositionOnLevel.Position = new Vector3Data(-62.4f, -16.5f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_6850ff3b-a1e4-4d3c-a947-89b72c7f33a9")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_c272f999-4565-4009-971f-fc8b8368c318";
        progressData.World.PositionOnLevel.Position = new Vector3Data(-62.4f, -16.5f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_063799e5-a1ef-4577-9bcf-888374095341")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_39b30a49-fd04-42dd-a3f4-f74a9cdf5353";
        progressData.World.PositionOnLevel.Position = new Vector3Data(64.3f, -51.9f, 0f);
      }

      // Every replacement keeps the FishermenVillage_ prefix, so the respawn point stays within
      // the same level's ids.
      if (progressData.World.LastRespawnPointId == "FishermenVillage_fb48f147-2bb4-4a95-9b8c-2b210da745c9")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_e8b1a1c2-ed54-4908-abf6-98061347d3f4";
        progressData.World.PositionOnLevel.Position = new Vector3Data(117.8f, -3.2f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_a29140eb-6106-4807-8d0b-350097a0f1ba")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_5f08b9b7-a9a3-4817-b4c4-1e68c2e9dbc0";
        progressData.World.PositionOnLevel.Position = new Vector3Data(-37.7f, -16.4f, 1f);
      }

      // This id and the next one both become 9d149713 at (40.1, -14.9, 0).
      if (progressData.World.LastRespawnPointId == "FishermenVillage_e6cf1b35-4710-44d6-a176-138d297b4204")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_9d149713-0e37-4f29-9410-2e6c2d8da48b";
        progressData.World.PositionOnLevel.Position = new Vector3Data(40.1f, -14.9f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_9b755eab-0706-443b-8d03-5aa9aef93f1a")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_9d149713-0e37-4f29-9410-2e6c2d8da48b";
        progressData.World.PositionOnLevel.Position = new Vector3Data(40.1f, -14.9f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_14cf2ee2-1bda-4cdc-b677-1ba0bbfbdc31")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_9b026f38-68aa-4e52-b78f-5b0a71d13a61";
        progressData.World.PositionOnLevel.Position = new Vector3Data(335.3f, -59.1f, 0f);
      }

      // This id and the next two all collapse onto 1aed8476 at (341.5, -14.6, 0).
      if (progressData.World.LastRespawnPointId == "FishermenVillage_6c1e549c-11b7-4fb9-bfbd-b34435f6d8af")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_1aed8476-72ac-4188-a15e-cbb588be9f27";
        progressData.World.PositionOnLevel.Position = new Vector3Data(341.5f, -14.6f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_0ac927ce-e811-4cbc-9dec-d25fbc62763f")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_1aed8476-72ac-4188-a15e-cbb588be9f27";
        progressData.World.PositionOnLevel.Position = new Vector3Data(341.5f, -14.6f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_1965d784-d593-4215-a0ff-0f562476a561")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_1aed8476-72ac-4188-a15e-cbb588be9f27";
        progressData.World.PositionOnLevel.Position = new Vector3Data(341.5f, -14.6f, 0f);
      }

      // Example: old id 0f257b5d becomes dc629d05 with position (397.7, 37, 0).
      if (progressData.World.LastRespawnPointId == "FishermenVillage_0f257b5d-a3bd-4974-b5fd-2773aeeaae37")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_dc629d05-ba0a-4698-aeeb-d0f4a0f9dd37";
        progressData.World.PositionOnLevel.Position = new Vector3Data(397.7f, 37f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_c82de43d-8d1d-43f1-9a04-be792f3f7997")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_d764f5f1-c916-4072-bd98-3357773d5839";
        progressData.World.PositionOnLevel.Position = new Vector3Data(565.1f, 6.3f, 0f);
      }

      // This id and the next one both become c77a179c at (1075.1, 42.7, 0).
      if (progressData.World.LastRespawnPointId == "FishermenVillage_121c13be-2165-4ddf-ad0d-ca254c0ffcb4")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_c77a179c-e0a4-43bb-bbd6-b9d9f07aee5c";
        progressData.World.PositionOnLevel.Position = new Vector3Data(1075.1f, 42.7f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_82aa30f3-3a5f-4eed-8671-a6b920f2d161")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_c77a179c-e0a4-43bb-bbd6-b9d9f07aee5c";
        progressData.World.PositionOnLevel.Position = new Vector3Data(1075.1f, 42.7f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_8efc00aa-baec-4cdb-a59a-c1279eef61b3")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_6adf5e4c-e06e-4118-9e83-753ba47c013a";
        progressData.World.PositionOnLevel.Position = new Vector3Data(1109.9f, 110.9f, 0f);
      }

      // Example: a save older than v0_9_9e_19 with respawn id 81a1625d ends with id 56937f56 and
      // position (1185.6, 133.2, 0).
      if (progressData.World.LastRespawnPointId == "FishermenVillage_81a1625d-d564-4e7d-857e-eeee9f70cdc9")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_56937f56-e36d-4906-aafd-a7131e59184f";
        progressData.World.PositionOnLevel.Position = new Vector3Data(1185.6f, 133.2f, 0f);
      }

      if (progressData.World.LastRespawnPointId == "FishermenVillage_81a1625d-d564-4e7d-857e-eeee9f70cdc9")
      {
        progressData.World.LastRespawnPointId = "FishermenVillage_56937f56-e36d-4906-aafd-a7131e59184f";
        progressData.World.PositionOnLevel.Position = new Vector3Data(1185.6f, 133.2f, 0f);
      }
    }
  }
}
