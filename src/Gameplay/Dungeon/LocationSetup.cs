/*
 * Inspector-editable asset, created from the project's asset menu, that bundles what a location
 * needs. It holds cameras, the location container, console and editor tools objects, the scene
 * installer, the parallax room and layer prefab, and a layer container.
 */
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Core.Parallax;
using Infrastructure.Location;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Gameplay.Dungeon
{
    [CreateAssetMenu(
        fileName = "locationSetup",
        menuName = "Greedventory/Location Setup",
        order = 0
    )]
    public class LocationSetup : SerializedScriptableObject
    {
        public CameraController Cameras;
        public LocationContainer LocationContainer;
        public GameObject Console;
        public GameObject EditorTools;
        public LocationInstaller LocationSceneContext;
        public ParallaxBackground Room;
        public GameObject LayerContainer;
        public ParallaxLayer ParallaxLayer;
    }
}
