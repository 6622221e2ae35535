/*
 * Builds a UI minimap from the injected location. It first takes the union of every room
 * background's bounds and sizes the map area to that union plus padding on both sides. It then
 * creates one room widget per room and places door, gate, campfire, wound and portal markers
 * inside it. World positions become grid cells by dividing by UnitsPerCell and rounding, and
 * pixels by multiplying by PixelsPerCell. Build must run first, because it sets _mapBounds and
 * _cellsPadding, which WorldToCellPos and WorldToMap read. Door markers also go to a
 * MapLinesBuilder, whose lines are built once every room exists.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Core.Parallax;
using UnityEngine;
using UnityEngine.UI;
using View.Controllers.Locations;
using Zenject;

namespace View.Controllers.Map
{
    public class MapBuilder : MonoBehaviour
    {
        public MapRoom RoomPref;
        public MapDoor DoorPref;
        public MapDoor GatePref;
        public MapLine LinePref;
        public Image EntrancePref;
        public MapCampfire CampfirePref;
        public MapWound WoundPref;
        public MapPortal PortalPref;

        /// <summary>
        /// World units per cell, divided per axis: with (2,1), a room 10 units wide and 4 high
        /// covers 5x4 cells.
        /// </summary>
        public Vector2 UnitsPerCell = new Vector2(2, 1);
        public float PixelsPerCell = 7f;
        /// <summary>
        /// Converted to whole cells in Build and WorldToMap: 200 / 7 ≈ 28.57, which rounds to 29
        /// cells on each side.
        /// </summary>
        public float PaddingInPixels = 200f;

        private LocationContainer _location;
        /// <summary>
        /// Union of all room backgrounds, set by Build; every world-to-map conversion offsets from
        /// its min.
        /// </summary>
        private Bounds _mapBounds;
        /// <summary>
        /// Padding in cells on each side, derived from PaddingInPixels in Build.
        /// </summary>
        private Vector2Int _cellsPadding;

        [Inject]
        private void Construct(LocationContainer location)
        {
            _location = location;
        }

        public MapViewModel Build(RectTransform mapArea)
        {
            MapViewModel viewModel = new MapViewModel {Rooms = new List<MapRoom>(_location.Rooms.Length)};

            // Must come before any position conversion, since WorldToCellPos and BuildRoomRect
            // measure from _mapBounds.min.
            _mapBounds = CollectMapBounds();

            int padding = Mathf.RoundToInt(PaddingInPixels / PixelsPerCell);
            _cellsPadding = new Vector2Int(padding, padding);

            // Padding is added twice, once per side. Example with the defaults: bounds 100x20
            // units become 50x20 cells, plus 58 gives 108x78 cells, times 7 gives a 756x546 pixel
            // map.
            Vector2 size = (Vector2)(UnitsToCells(_mapBounds.size) + _cellsPadding * 2) * PixelsPerCell;
            mapArea.sizeDelta = size;

            MapLinesBuilder linesBuilder = new MapLinesBuilder(LinePref, mapArea, _location.DoorsSchema);

            foreach (Room location in _location.Rooms)
            {
                MapRoom room = Instantiate(RoomPref, mapArea);
                room.InitializeRoom(location);

                BuildRoomRect(location, room);

                BuildDoors(location, room, linesBuilder);

                BuildGates(location, room);

                BuildCampfires(location, room);

                BuildWound(location, room);

                BuildPortal(location, room);

                viewModel.Rooms.Add(room);
            }

            // Lines are built after the loop because a line needs both of its doors registered,
            // and those doors may belong to rooms added in different iterations.
            viewModel.Lines = linesBuilder.Build();

            viewModel.Entrance = BuildEntrance(mapArea);

            return viewModel;
        }

        private void BuildDoors(Room room, MapRoom mapRoom, MapLinesBuilder mapLinesBuilder)
        {
            foreach (Door door in room.Doors)
            {
                // A door whose bottom sits below the hero's floor height goes into the bottom
                // strip; any other door goes into the top strip.
                bool bottom = door.Bottom.transform.position.y < room.Floor.HeroY;
                MapDoor mapDoor = Instantiate(
                    DoorPref, bottom ? mapRoom.BottomDoorsContainer : mapRoom.TopDoorsContainer);
                // The returned rect is kept by the lines builder so that it can later find the
                // door's centre in map-area coordinates.
                RectTransform localRect = SetMapObjectPos(room, mapDoor, door.transform.position);

                mapDoor.Initialize(door);

                mapLinesBuilder.AddDoor(localRect, door);
            }
        }

        private void BuildGates(Room room, MapRoom mapRoom)
        {
            foreach (Gate gate in room.Gates)
            {
                MapDoor mapDoor = Instantiate(GatePref, mapRoom.GatesContainer);
                SetMapObjectPos(room, mapDoor, gate.transform.position);
                mapDoor.Initialize(gate);
            }
        }

        private void BuildCampfires(Room room, MapRoom mapRoom)
        {
            foreach (Assets.CodeBase.Gameplay.BehaviourModules.Objects.Campfire campfire in room.Campfires)
            {
                MapCampfire mapCampfire = Instantiate(CampfirePref, mapRoom.CampfiresContainer);
                SetMapObjectPos(room, mapCampfire, campfire.transform.position);
                mapCampfire.Initialize(campfire);
            }
        }

        private void BuildWound(Room room, MapRoom mapRoom)
        {
            foreach (Checkpoint wound in room.Wounds)
            {
                MapWound mapWound = Instantiate(WoundPref, mapRoom.WoundContainer);
                SetMapObjectPos(room, mapWound, wound.transform.position);
                mapWound.Initialize(wound);
            }
        }

        private void BuildPortal(Room room, MapRoom mapRoom)
        {
            foreach (SaveMenuInteractor portal in room.Portals)
            {
                MapPortal mapPortal = Instantiate(PortalPref, mapRoom.WoundContainer);
                SetMapObjectPos(room, mapPortal, portal.transform.position);
                mapPortal.Initialize(portal);
            }
        }

        private GameObject BuildEntrance(RectTransform mapArea)
        {
            // Uses the same cell grid as the rooms, so the entrance lands at the start point's
            // offset from the map minimum plus the padding.
            Vector2 pos = (Vector2)WorldToCellPos(_location.StartPoint.position) * PixelsPerCell;

            Image entrance = Instantiate(EntrancePref, mapArea);
            RectTransform rect = entrance.GetComponent<RectTransform>();
            rect.anchoredPosition = pos;
            return entrance.gameObject;
        }

        private Vector2Int WorldToCellPos(Vector3 worldPos)
        {
            // Subtracting the map minimum puts the lowest, leftmost background edge at cell zero,
            // before the padding is added.
            return UnitsToCells(worldPos - _mapBounds.min) + _cellsPadding;
        }
        
        /// <summary>
        /// Positions a marker inside its room widget along x only; y is forced to 0, so vertical
        /// placement comes from the container the marker was instantiated into.
        /// </summary>
        private RectTransform SetMapObjectPos(Room room, MonoBehaviour mapObj, Vector3 objPos)
        {
            RectTransform rectTransform = mapObj.GetComponent<RectTransform>();

            Bounds b = room.Background.BoundsDummy.bounds;

            // The room-local point is shifted by the background's half size. Example: local x = -3
            // with extents.x = 5 gives 2 units, which is 1 cell at UnitsPerCell (2,1), or 7
            // pixels.
            Vector3 localPoint = room.transform.InverseTransformPoint(objPos) + b.extents;
            Vector2 pos = (Vector2)UnitsToCells(localPoint) * PixelsPerCell;

            rectTransform.anchoredPosition = new Vector2(pos.x, 0);
            return rectTransform;
        }

        private void BuildRoomRect(Room realRoom, MapRoom room)
        {
            Bounds b = realRoom.Background.BoundsDummy.bounds;

            // The room's corner is taken from its background's minimum, so rooms line up with the
            // same grid used for the map size.
            Vector2Int pos = WorldToCellPos(b.min);
            Vector2Int sizeInCells = UnitsToCells(b.size);

            Vector2 pixelsPos = (Vector2)pos * PixelsPerCell;
            Vector2 pixelsSize = (Vector2)sizeInCells * PixelsPerCell;

            // The height is overridden to 32 pixels whatever the room's real height, so every room
            // is drawn as a strip of the same height.
            pixelsSize.y = 32;

            room.SetRect(pixelsPos, pixelsSize);
        }

        /// <summary>
        /// Recomputes the padding rather than reading _cellsPadding, with the same result. It reads
        /// _mapBounds, so it is only meaningful after Build. Example: a point 10 units right of the
        /// map minimum gives 5 + 29 = 34 cells, or 238 pixels.
        /// </summary>
        public Vector2 WorldToMap(Vector2 worldPos)
        {
            int padding = Mathf.RoundToInt(PaddingInPixels / PixelsPerCell);
            Vector2Int padd = new Vector2Int(padding, padding);

            return (Vector2)(UnitsToCells(worldPos - (Vector2)_mapBounds.min) + padd) * PixelsPerCell;
        }

        private Vector2Int UnitsToCells(Vector3 unitsVector)
        {
            // The Vector2 cast drops z. Mathf.Round sends halves to the even integer, so 2.5 cells
            // become 2 and 3.5 become 4.
            return ((Vector2)unitsVector / UnitsPerCell).Each(Mathf.Round).ToInt();
        }

        private Bounds CollectMapBounds()
        {
            // The union starts as a zero-size box at the world origin, so the origin is always
            // inside it: if every room lies at x ≥ 10, min.x stays 0.
            Bounds mapBounds = new Bounds(Vector3.zero, Vector3.zero);

            foreach (ParallaxBackground background in _location.Rooms.Select(room => room.Background))
            {
                Bounds bounds = background.BoundsDummy.bounds;

                // Each bound is widened on its own axis. Setting min keeps max, and setting max
                // keeps min.
                if (bounds.min.x < mapBounds.min.x)
                    mapBounds.min = mapBounds.min.X(bounds.min.x);

                if (bounds.min.y < mapBounds.min.y)
                    mapBounds.min = mapBounds.min.Y(bounds.min.y);

                if (bounds.max.x > mapBounds.max.x)
                    mapBounds.max = mapBounds.max.X(bounds.max.x);

                if (bounds.max.y > mapBounds.max.y)
                    mapBounds.max = mapBounds.max.Y(bounds.max.y);
            }

            return mapBounds;
        }
    }
}
