/*
 * Moves the saved position of a save whose last respawn point is one of a fixed set of checkpoint
 * ids, but only for saves still marked with the initial data version. Migrate checks the version
 * and hands the save to a private method. That method compares LastRespawnPointId against each id
 * in turn and overwrites World.PositionOnLevel.Position with the coordinates paired with the id.
 * Other save fields, including Version, are left as they are.
 */
using Assets.CodeBase.Data;

namespace CodeBase.Data.Migration
{
    public class SavePositionMigration
    {
        /// <summary>
        /// Does nothing for any version other than DataVersion.Initial. Because the version is not
        /// changed here, calling Migrate twice on an initial save writes the same fixed positions
        /// again and gives the same result.
        /// </summary>
        public void Migrate(ProgressData progressData)
        {
            if (progressData.Version == DataVersion.Initial)
                MigrateMovedFishermenVillageCheckpoints(progressData);
        }

        /// <summary>
        /// A save whose id matches no entry keeps its position unchanged. A null id matches none,
        /// because string == returns false rather than throwing when one side is null.
        /// </summary>
        private static void MigrateMovedFishermenVillageCheckpoints(ProgressData progressData)
        {
            // Each entry is an independent if with no else, so every comparison runs, and if two
            // entries held the same id the later assignment would win. The == comparison is
            // ordinal and case-sensitive, so an id that differs only in letter case is not moved.
            if (progressData.World.LastRespawnPointId == "FishermenVillage_e8a715e0-7cf4-4a83-9568-2c3650f2ae01") progressData.World.PositionOnLevel.Position = new Vector3Data(759.4404f, 35.19799f, 0.0f);
            // Each match replaces the whole Position with a new Vector3Data, so all three
            // components come from the entry. For example, this entry yields 536.5659, 35.37 and 0
            // whatever the old values were.
            if (progressData.World.LastRespawnPointId == "FishermenVillage_89673d10-8760-46f3-9879-7a7c9b3208df") progressData.World.PositionOnLevel.Position = new Vector3Data(536.5659f, 35.37f, 0.0f);
            // The values are float literals, so they are stored at float precision. For example,
            // 354.906f holds the nearest float to 354.906, not that decimal exactly.
            if (progressData.World.LastRespawnPointId == "FishermenVillage_14cf2ee2-1bda-4cdc-b677-1ba0bbfbdc31") progressData.World.PositionOnLevel.Position = new Vector3Data(354.906f, -80.76001f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_0f257b5d-a3bd-4974-b5fd-2773aeeaae37") progressData.World.PositionOnLevel.Position = new Vector3Data(434.872f, 37.1f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_dc629d05-ba0a-4698-aeeb-d0f4a0f9dd37") progressData.World.PositionOnLevel.Position = new Vector3Data(398.982f, 37.11f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_e6cf1b35-4710-44d6-a176-138d297b4204") progressData.World.PositionOnLevel.Position = new Vector3Data(67.47199f, -14.864f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_9d149713-0e37-4f29-9410-2e6c2d8da48b") progressData.World.PositionOnLevel.Position = new Vector3Data(40.12499f, -14.679f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_8c14dd7a-57c8-4dad-9902-4df2d643043c") progressData.World.PositionOnLevel.Position = new Vector3Data(719.726f, 18.278f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_e2a1af68-8d7a-44be-8ce2-167362f6eb8e") progressData.World.PositionOnLevel.Position = new Vector3Data(495.418f, 73.82f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_704316e3-4052-4484-ae98-9349764e9642") progressData.World.PositionOnLevel.Position = new Vector3Data(459.858f, 74.1f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_81e22414-3c22-4a10-87b2-f7a245db3507") progressData.World.PositionOnLevel.Position = new Vector3Data(234.536f, -23.51f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_c13ad77b-8a58-403c-9785-d3955d4170ee") progressData.World.PositionOnLevel.Position = new Vector3Data(202.266f, -40.63f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_96e5212a-d1fb-40d5-8357-aac7579b18b0") progressData.World.PositionOnLevel.Position = new Vector3Data(150.3829f, -23.46f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_0ac927ce-e811-4cbc-9dec-d25fbc62763f") progressData.World.PositionOnLevel.Position = new Vector3Data(405.819f, -14.73704f, 0.0f);
            // The ids share the FishermenVillage_ prefix but are matched as whole strings, so the
            // prefix alone never matches.
            if (progressData.World.LastRespawnPointId == "FishermenVillage_8efc00aa-baec-4cdb-a59a-c1279eef61b3") progressData.World.PositionOnLevel.Position = new Vector3Data(1093.276f, 135.553f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_bd816272-fade-4c9b-b0ab-6fc3d4444121") progressData.World.PositionOnLevel.Position = new Vector3Data(537.0859f, -11.21f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_98d00376-1465-4ec0-b5e1-af463ebf1813") progressData.World.PositionOnLevel.Position = new Vector3Data(1073.62f, 165.47f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_6850ff3b-a1e4-4d3c-a947-89b72c7f33a9") progressData.World.PositionOnLevel.Position = new Vector3Data(52.65699f, -70.93f, 0.0f);
            // A negative value such as this one is written as it stands, since no range is
            // enforced on the coordinates.
            if (progressData.World.LastRespawnPointId == "FishermenVillage_c272f999-4565-4009-971f-fc8b8368c318") progressData.World.PositionOnLevel.Position = new Vector3Data(-3.233007f, -70.93f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_229b30b0-8f29-4459-b233-6aeb3c9e1b9e") progressData.World.PositionOnLevel.Position = new Vector3Data(28.27699f, -70.92f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_9b026f38-68aa-4e52-b78f-5b0a71d13a61") progressData.World.PositionOnLevel.Position = new Vector3Data(322.906f, -59.1f, 0.0f);
            // A value such as 0.6499999 is copied exactly as written, with no rounding.
            if (progressData.World.LastRespawnPointId == "FishermenVillage_224b6aa9-9096-4f4e-b0c2-1090e08f853f") progressData.World.PositionOnLevel.Position = new Vector3Data(663.7386f, 0.6499999f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_c82de43d-8d1d-43f1-9a04-be792f3f7997") progressData.World.PositionOnLevel.Position = new Vector3Data(614.533f, -11.862f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_e2c1f006-0879-4e42-983e-ad93c366ef04") progressData.World.PositionOnLevel.Position = new Vector3Data(866.1601f, 23.86826f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_82aa30f3-3a5f-4eed-8671-a6b920f2d161") progressData.World.PositionOnLevel.Position = new Vector3Data(1094.15f, 69.54f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_9b755eab-0706-443b-8d03-5aa9aef93f1a") progressData.World.PositionOnLevel.Position = new Vector3Data(244.341f, -6.170051f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_e8b1a1c2-ed54-4908-abf6-98061347d3f4") progressData.World.PositionOnLevel.Position = new Vector3Data(117.823f, -3.179001f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_3c58cb0d-41b7-45ee-b17f-0bf5f33894b9") progressData.World.PositionOnLevel.Position = new Vector3Data(77.31599f, -32.082f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_4e82dfb6-e672-4846-a5e8-1568b4dd9424") progressData.World.PositionOnLevel.Position = new Vector3Data(818.916f, 48.34f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_121c13be-2165-4ddf-ad0d-ca254c0ffcb4") progressData.World.PositionOnLevel.Position = new Vector3Data(1030.487f, 41.935f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_62470ebf-fa6c-418b-9d27-f6bb8b92c6aa") progressData.World.PositionOnLevel.Position = new Vector3Data(942.066f, 41.89f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_1965d784-d593-4215-a0ff-0f562476a561") progressData.World.PositionOnLevel.Position = new Vector3Data(355.248f, 6.363006f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_6c1e549c-11b7-4fb9-bfbd-b34435f6d8af") progressData.World.PositionOnLevel.Position = new Vector3Data(291.2606f, -14.7f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_7a5203cb-1ba3-4bca-96f7-be2cae64f05e") progressData.World.PositionOnLevel.Position = new Vector3Data(613.0713f, 24.192f, 0.0f);
            if (progressData.World.LastRespawnPointId == "FishermenVillage_fb48f147-2bb4-4a95-9b8c-2b210da745c9") progressData.World.PositionOnLevel.Position = new Vector3Data(125.494f, 11.663f, 0.0f);
            // This entry and the next write 1 as the third component, where every other entry
            // writes 0, so the positions they restore differ in that component as well.
            if (progressData.World.LastRespawnPointId == "FishermenVillage_5f08b9b7-a9a3-4817-b4c4-1e68c2e9dbc0") progressData.World.PositionOnLevel.Position = new Vector3Data(18.47199f, -31.82849f, 1f);
            // This check runs last, but it assigns only on its own id, so for distinct ids the
            // order of the entries does not change the outcome.
            if (progressData.World.LastRespawnPointId == "FishermenVillage_a29140eb-6106-4807-8d0b-350097a0f1ba") progressData.World.PositionOnLevel.Position = new Vector3Data(-7.23801f, -32.00549f, 1f);
        }
    }
}
