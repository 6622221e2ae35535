/*
 * When a user's data arrives, looks up that user's shared file named FileName through GogStorage
 * and starts its download, then clears FileName and the stored ID. FileName therefore has to be
 * set again before each request.
 */
using Galaxy.Api;
using SharedFileID = System.UInt64;
using UnityEngine;

namespace CodeBase.Infrastructure.GogGalaxy.Listeners
{
    public class SpecificUserDataListener : ISpecificUserDataListener
    {
        private SharedFileID _sharedFileID;
        private readonly GogStorage _gogStorage;
        public string FileName = "";

        public SpecificUserDataListener(GogStorage gogStorage)
        {
            _gogStorage = gogStorage;
        }

        public override void OnSpecificUserDataUpdated(GalaxyID userID)
        {
            Debug.Log("[GOG] User " + userID + " data received");

            _sharedFileID = _gogStorage.GetSharedFileIDFromUser(userID, FileName);
            _gogStorage.DownloadSharedFileBySharedFileID(_sharedFileID);
            FileName = "";
            _sharedFileID = 0;
        }
    }
}
