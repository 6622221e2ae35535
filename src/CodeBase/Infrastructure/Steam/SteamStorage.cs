/*
 * Reads and writes named files in Steam Cloud storage through SteamRemoteStorage. It does nothing
 * when the shared SteamProvider reports that Steam is not initialized or the user is not logged
 * on.
 */
using System.Linq;
using Steamworks;
using UnityEngine;

namespace CodeBase.Infrastructure.Steam
{
    public class SteamStorage
    {
        private readonly SteamProvider _steamProvider;

        public SteamStorage(SteamProvider steamProvider)
        {
            _steamProvider = steamProvider;
        }

        /// <summary>
        /// Reads at most 1024 bytes and returns data only when the file matches dataToSave byte for
        /// byte, so data longer than 1024 bytes never matches. On a match the whole 1024-byte
        /// buffer is returned; for example, 300 matching bytes come back followed by 724 zeros.
        /// Every other case returns an empty array.
        /// </summary>
        public byte[] Load(string fileName, byte[] dataToSave)
        {
            if (_steamProvider.Initialized == false)
            {
                Debug.Log("Steam не установлен");
                return new byte[0];
            }

            if (SteamUser.BLoggedOn())
            {
                byte[] buffer = new byte[1024];
                int bytesRead = SteamRemoteStorage.FileRead(fileName, buffer, buffer.Length);
                Debug.Log("[Steamworks.NET] File Read bytes: " + bytesRead);
                if (bytesRead == dataToSave.Length && buffer.Take(bytesRead).SequenceEqual(dataToSave))
                {
                    Debug.Log("[Steamworks.NET] Loaded data");
                    return buffer;
                }
                Debug.Log("[Steamworks.NET] Load data not equal");
            }
            else
            {
                Debug.Log("[Steamworks.NET] User not Logged On");
            }

            return new byte[0];
        }

        /// <summary>
        /// When the user is not logged on, nothing is written and nothing is logged.
        /// </summary>
        public void Save(string fileName, byte[] dataToSave)
        {
            if (_steamProvider.Initialized == false)
            {
                Debug.Log("[Steamworks.NET] No initialized");
                return;
            }

            if (SteamUser.BLoggedOn())
            {
                SteamRemoteStorage.FileWrite(fileName, dataToSave, dataToSave.Length);
                Debug.Log("[Steamworks.NET] File write to Steam Cloud");
            }
        }
    }
}
