/*
 * Wraps Galaxy storage calls for shared files. Initialize creates the download listener, which
 * DownloadSharedFileBySharedFileID hands to Galaxy, and a user data listener that is given this
 * instance. Dispose releases both, so Initialize must run before any download. Galaxy errors are
 * caught and logged as warnings rather than thrown.
 */
using System;
using CodeBase.Infrastructure.GogGalaxy.Listeners;
using Galaxy.Api;
using UnityEngine;

namespace CodeBase.Infrastructure.GogGalaxy
{
    /// <summary>
    /// Shared files of Galaxy users: finds a user's file by name and downloads it; the download
    /// listener writes it to local storage.
    /// </summary>
    public class GogStorage : IDisposable
    {
        private SharedFileDownloadListener _sharedFileDownloadListener;
        private SpecificUserDataListener _specificUserDataListener;

        public void Initialize()
        {
            Listener.Create(ref _sharedFileDownloadListener);
            _specificUserDataListener = new SpecificUserDataListener(this);
        }

        public void Dispose()
        {
            Listener.Dispose(ref _sharedFileDownloadListener);
            Listener.Dispose(ref _specificUserDataListener);
        }

        /// <summary>
        /// Returns 0 when the user has no downloaded shared file of that name.
        /// </summary>
        public ulong GetSharedFileIDFromUser(GalaxyID userID, string fileName)
        {
            try
            {
                // Only files already downloaded to this client are searched, and the first one
                // whose owner and name both match is returned.
                var count = GalaxyInstance.Storage().GetDownloadedSharedFileCount();

                for (uint i = 0; i < count; i++)
                {
                    var sharedFileID = GalaxyInstance.Storage().GetDownloadedSharedFileByIndex(i);

                    if (GalaxyInstance.Storage().GetSharedFileOwner(sharedFileID) == userID &&
                        GalaxyInstance.Storage().GetSharedFileName(sharedFileID) == fileName)
                        return sharedFileID;
                }
            }
            catch (GalaxyInstance.Error e)
            {
                Debug.LogWarning("[GOG] Could not find shared file " + fileName + " for reason " + e);
            }

            return 0;
        }

        public void DownloadSharedFileBySharedFileID(ulong sharedFileID)
        {
            Debug.Log("[GOG] Downloading shared file with ID " + sharedFileID);

            try
            {
                // The result is delivered to the listener passed here rather than returned by this
                // call.
                GalaxyInstance.Storage().DownloadSharedFile(sharedFileID, _sharedFileDownloadListener);
            }
            catch (GalaxyInstance.Error e)
            {
                // On error only a warning is logged, and the caller gets no signal that the
                // download did not start.
                Debug.LogWarning("[GOG] Could not download shared file " + sharedFileID + " for reason " + e);
            }
        }
    }
}
