/*
 * Picks random Y positions on a floor collider that avoid the feet of the player and of nearby
 * minions. Prepare clears earlier data and raycasts down from a centre to find the floor bounds.
 * It then records the feet strip of every body whose hit box edge lies in the horizontal window,
 * and registers each body's appearance with the floor sorting layers. RandomPointYByX turns the
 * strips covering a given x into holes in the floor's padded Y range and draws from what is left,
 * using the floor and strips from the last Prepare. RelativePositionOnFloor maps a Y onto the
 * floor height.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using UnityEngine;
using Zenject;
using RangeWithHole = CodeBase.Common.Random.RangeWithHole;

namespace CodeBase.View.Controllers.Locations
{
    public class PointsOnFloorRandomizer : MonoBehaviour
    {
        /// <summary>
        /// Fraction of a body's height, measured from its bottom, kept as its feet strip: a hit box
        /// 2 units tall gives a strip 0.2 units high.
        /// </summary>
        private const float FeetPercentOfHeight = 0.1f;
        public  float       FloorPaddingTop;
        public  float       FloorPaddingBottom;

        public CodeBase.View.Fx.FloorSortingLayers FloorSortingLayers => _floorSortingLayers;

        private readonly List<FloorMonster> _monsters = new List<FloorMonster>();
        private readonly RangeWithHole      _rangeWithHole = new RangeWithHole();
        private readonly CodeBase.View.Fx.FloorSortingLayers   _floorSortingLayers = new CodeBase.View.Fx.FloorSortingLayers();
        private CodeBase.View.Controllers.Hero.HeroController     _player;
        private EnemyPackController _enemyPack;
        private int                 _floorLayerMask;
        private Bounds              _floor;
        
        [Inject]
        public void Construct(CodeBase.View.Controllers.Hero.HeroController player, EnemyPackController enemyPack)
        {
            _player = player;
            _enemyPack = enemyPack;
            _floorLayerMask = LayerMask.GetMask("Floor");
        }

        public void Prepare(Vector2 center, float horizontalRadius)
        {
            Clear();
            _floor = FindFloor(center);
            // Example: a centre x of 10 and a radius of 4 give a window from 6 to 14.
            var left = center.x - horizontalRadius;
            var right = center.x + horizontalRadius;
            AddPlayer(left, right);
            AddMonsters(left, right);
        }

        private void AddMonsters(float left, float right)
        {
            foreach (IGameMonster enemy in _enemyPack.ActivePack)
                if (enemy is MinionController monsterView)
                {
                    var bounds = monsterView.HitDetector.HitBoxCollider.bounds;

                    if (BoundsInsideRange(bounds, left, right))
                    {
                        _monsters.Add(new FloorMonster(bounds, monsterView.Graphics.SortingLayer));
                        _floorSortingLayers.AddIAppearance(monsterView.Affectable.Appearance, bounds.min.y);
                    }
                }
        }

        private void Clear()
        {
            _monsters.Clear();
            _floorSortingLayers.Clear();
        }

        private void AddPlayer(float left, float right)
        {
            var bounds = _player.HitDetector.HitBoxCollider.bounds;

            if (BoundsInsideRange(bounds, left, right))
            {
                _monsters.Add(new FloorMonster(bounds, _player.SortingLayer));
                _floorSortingLayers.AddIAppearance(_player, bounds.min.y);
            }
        }

        /// <summary>
        /// True when either edge of the bounds lies within [left, right]. A body wider than the
        /// whole window, with both edges outside it, is not counted. Example: for the window 6..14,
        /// bounds 5..7 count through the right edge.
        /// </summary>
        private bool BoundsInsideRange(Bounds bounds, float left, float right) =>
            bounds.min.x >= left && bounds.min.x <= right || bounds.max.x >= left && bounds.max.x <= right;

        public float RandomPointYByX(float x)
        {
            // Holes are rebuilt on every call because which strips apply depends on x.
            _rangeWithHole.ClearHoles();

            foreach (FloorMonster monster in _monsters)
                if (monster.HorizontalContains(x))
                    _rangeWithHole.AddHole(monster.Bottom(), monster.Top());

            // Padding shrinks the usable range from both ends: a floor spanning y 0..4 with both
            // paddings at 0.5 draws from 0.5..3.5 minus the holes.
            return _rangeWithHole.RandomInRange(
        _floor.min.y + FloorPaddingBottom,
                _floor.max.y - FloorPaddingTop);
        }

        private Bounds FindFloor(Vector2 center)
        {
            // Only floor-layer colliders up to 10 units below the centre are found. On a miss,
            // after the error log, the floor becomes zero-size bounds at the origin.
            var hits = Physics2D.Raycast(center, Vector2.down, 10, _floorLayerMask);

            if (hits.collider == null)
            {
                Debug.LogError("Floor not found!");
                return new Bounds();
            }

            return hits.collider.bounds;
        }

        

        public float RelativePositionOnFloor(float y)
        {
            // Gives 0 at the floor bottom and 1 at its top; Y values outside the floor fall
            // outside 0..1. Example: a floor spanning 2..6 maps y=3 to 0.25.
            return (y - _floor.min.y) / _floor.size.y;
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = new Color(0, 1, 1, 0.5f);
            foreach (FloorMonster monster in _monsters)
                Gizmos.DrawCube(monster.Bounds.center, monster.Bounds.size);
        }

        /// <summary>
        /// Holds only the bottom strip of a body's bounds, which HorizontalContains tests with
        /// strict inequalities, so x exactly on an edge is not blocked.
        /// </summary>
        private struct FloorMonster
        {
            public readonly Bounds Bounds;
            public string Layer;

            public FloorMonster(Bounds bounds, string layer)
            {
                Bounds = bounds;
                // Setting max keeps min and the x range. max.y becomes min.y plus 10% of the
                // height, and max.z becomes 0. Example: y from 1 to 3 becomes 1 to 1.2.
                Bounds.max = new Vector3(bounds.max.x, bounds.min.y + bounds.extents.y * 2 * FeetPercentOfHeight, 0);
                Layer = layer;
            }

            public float Bottom() =>
                Bounds.min.y;

            public float Top() =>
                Bounds.max.y;

            public bool HorizontalContains(float x) =>
                x > Bounds.min.x && x < Bounds.max.x;
        }
    }
}
