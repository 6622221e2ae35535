/*
 * On a successful shared-file download, reads the whole file into a buffer sized by the SDK and
 * writes it to Galaxy storage under UserID/fileName. On both success and failure it resets UserID
 * to "0", so a UserID set elsewhere applies to one download only.
 */
using Galaxy.Api;
using UnityEngine;

namespace CodeBase.Infrastructure.GogGalaxy.Listeners
{
    public class SharedFileDownloadListener : GlobalSharedFileDownloadListener
    {
        public string UserID = "0";
        
        public override void OnSharedFileDownloadSuccess(ulong sharedFileID, string fileName)
        {
            Debug.Log("[GOG] Shared file with ID " + sharedFileID + " downloaded. Proceeding to write the file ");
            try
            {
                var sharedFileSize = GalaxyInstance.Storage().GetSharedFileSize(sharedFileID);

                var data = new byte[sharedFileSize];
                var writeFileName = UserID + "/" + fileName; //UserID might be zero here.

                GalaxyInstance.Storage().SharedFileRead(sharedFileID, data, sharedFileSize);
                GalaxyInstance.Storage().FileWrite(writeFileName, data, sharedFileSize);
                Debug.Log("[GOG] Downloaded shared file written to: " + writeFileName);
            } catch (GalaxyInstance.Error e) {
                Debug.LogWarning(e);
            }
            finally
            {
                // Runs even when the read or write throws. Errors other than GalaxyInstance.Error
                // still propagate after this block.
                GalaxyInstance.Storage().SharedFileClose(sharedFileID);
                UserID = "0";
            }
        }

        public override void OnSharedFileDownloadFailure(ulong sharedFileID, ISharedFileDownloadListener.FailureReason failureReason)
        {
            Debug.Log("[GOG] Failed to download file with ID " + sharedFileID + " for reason " + failureReason);
            UserID = "0";
        }
    }
}
