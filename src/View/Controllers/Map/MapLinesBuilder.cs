/*
 * Collects door markers while the map is built and turns pairs of doors that the doors schema
 * links into MapLine instances. AddDoor keeps only doors that have a schema exit. When Build runs,
 * CollectJoins looks up each door's exit among the registered doors, and AddJoin stores each
 * linked pair once, keyed by its larger id. Build then creates a "Lines" container under the map
 * area and draws one line per pair between the door icons' centres. Finally it clears every
 * collection and drops the schema, so one instance serves a single Build.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Locations;
using Gameplay.Dungeon;
using Assets.CodeBase.StaticData;
using UnityEngine;

namespace View.Controllers.Map
{
    public class MapLinesBuilder
    {
        private const string ContainerName = "Lines";

        /// <summary>
        /// Door to its icon rect, filled by AddDoor together with the registry.
        /// </summary>
        private readonly Dictionary<Door, RectTransform> _localRectDictionary =
            new Dictionary<Door, RectTransform>();

        /// <summary>
        /// One entry per linked pair: the door with the ordinally greater id maps to the other, so
        /// A→B and B→A collapse into one line.
        /// </summary>
        private readonly Dictionary<Door, Door> _joinDictionary =
            new Dictionary<Door, Door>();

        private readonly DoorRegistry _doorRegistry;
        private readonly RectTransform _mapArea;
        private DoorsSchema _doorsSchema;
        private readonly MapLine _linePref;

        public MapLinesBuilder(MapLine linePref, RectTransform mapArea, DoorsSchema doorsSchema)
        {
            _linePref = linePref;
            _mapArea = mapArea;
            _doorsSchema = doorsSchema;
            _doorRegistry = new DoorRegistry();
        }

        public void AddDoor(RectTransform localTransform, Door door)
        {
            // Filtering here lets CollectJoins index DoorExitByGuid without a missing-key check
            // for every registered door.
            if (!_doorsSchema.DoorExitByGuid.ContainsKey(door.UniqueId.Id))
                return;
            
            _localRectDictionary[door] = localTransform;
            _doorRegistry.Register(door);
        }

        private void CollectJoins()
        {
            foreach (Door doorFrom in _doorRegistry.Doors.Values)
            {
                string exitGuid = _doorsSchema.DoorExitByGuid[doorFrom.UniqueId.Id];
                // No join is made when the exit door was never registered, for example when it has
                // no schema entry.
                if (_doorRegistry.Doors.TryGetValue(exitGuid, out Door doorTo))
                {
                    AddJoin(doorFrom, doorTo);
                }
            }
        }

        private void AddJoin(Door doorFrom, Door exitTo)
        {
            Door key;
            Door value;
            // Example: ids "b" and "a" give key "b" and value "a" whichever door was found first,
            // so the second sighting overwrites the same entry.
            if (string.Compare(doorFrom.UniqueId.Id, exitTo.UniqueId.Id, System.StringComparison.Ordinal) > 0)
            {
                key = doorFrom;
                value = exitTo;
            }
            else
            {
                key = exitTo;
                value = doorFrom;
            }
            _joinDictionary[key] = value;
        }

        private RectTransform CreateContainer()
        {
            GameObject go = new GameObject(ContainerName, typeof(RectTransform));
            RectTransform rect = (RectTransform)go.transform;
            // With worldPositionStays false, the container takes the map area's space directly;
            // the zero position and unit scale below then fix it at the map area's pivot.
            go.transform.SetParent(_mapArea, false);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            return rect;
        }

        public List<MapLine> Build()
        {
            List<MapLine> lines = new List<MapLine>(_localRectDictionary.Count);

            RectTransform container = CreateContainer();
            // Joins are collected only here, after every AddDoor call, because both ends of a pair
            // must already be registered.
            CollectJoins();
            
            foreach (Door first in _joinDictionary.Keys)
            {
                Door second = _joinDictionary[first];
                // Both doors of a join passed AddDoor, which fills the rect map and the registry
                // together.
                if (_localRectDictionary.TryGetValue(first, out RectTransform rectFirst)
                    && _localRectDictionary.TryGetValue(second, out RectTransform rectSecond))
                {
                    MapLine line = Object.Instantiate(_linePref, container);
                    // Each end is the icon's centre in map-area coordinates, and the padding keeps
                    // the line clear of both icons.
                    line.SetPoints(GetMapAreaPoint(rectFirst), GetMapAreaPoint(rectSecond), Padding(rectFirst, rectSecond));
                    line.Initialize(first, second);
                    
                    lines.Add(line);
                }
            }
            
            // Clearing drops the rect references and nulls the schema, so the builder must not
            // receive further AddDoor calls.
            Clear();

            return lines;
        }

        private void Clear()
        {
            _joinDictionary.Clear();
            _localRectDictionary.Clear();
            _doorsSchema = null;
            _doorRegistry.Clear();
        }

        private float Padding(RectTransform rect1, RectTransform rect2)
        {
            // A third of each icon's diagonal. Example: two 12x9 icons, each 15 across, shorten
            // the line by 5 + 5 = 10.
            return rect1.GetSize().magnitude / 3 + rect2.GetSize().magnitude / 3;
        }

        /// <summary>
        /// Adds half the rect size to its lower-left corner relative to the map area, giving the
        /// icon's centre.
        /// </summary>
        private Vector2 GetMapAreaPoint(RectTransform localTransform) => GetAbsoluteLocationInParent(localTransform, _mapArea) + localTransform.GetSize() / 2;

        private static Vector2 GetAbsoluteLocationInParent(RectTransform child, RectTransform parent)
        {
            RectTransform rectTransform = child;
            Vector2 point = Vector2.zero;

            // Sums each level's offset while walking up to the map area, and stops after 20 levels
            // if the map area is never reached.
            for (int i = 0; rectTransform != parent && i < 20; i++, rectTransform = (RectTransform)rectTransform.parent)
            {
                point += GetAbsoluteLocation(rectTransform);
            }

            return point;
        }

        private static Vector2 GetAbsoluteLocation(RectTransform rectTransform)
        {
            RectTransform parent = (RectTransform)rectTransform.parent;
            Vector2 parentPivot = parent.pivot * parent.GetSize();
            Vector2 rectTransformSize = rectTransform.pivot * rectTransform.GetSize();
            // Gives the child's lower-left corner relative to the parent's lower-left corner.
            // Example: a 100x100 parent with a centred pivot gives (50, 50); a 20x20 child with a
            // centred pivot at local (10, 0) then gives 50 + 10 − 10 = 50 and 50 + 0 − 10 = 40.
            return parentPivot + rectTransform.localPosition.XY() - rectTransformSize;
        }
    }
}
