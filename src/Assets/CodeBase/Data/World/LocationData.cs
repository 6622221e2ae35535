/*
 * Editor-created asset describing a location: whether to show an announcement, its localized text,
 * and global shader parameters.
 */
using I2.Loc;
using UnityEngine;

namespace Assets.CodeBase.Data.World
{
    [CreateAssetMenu(menuName = "Greedventory/Location Data")]
    public class LocationData : ScriptableObject
    {
        public bool NoAnnouncement;
        public LocalizedString Announcement;
        public GlobalShaderParameters ShaderParameters;
    }
}
