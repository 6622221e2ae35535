/*
 * Keeps an object pinned to a named point on an animated sprite. LoadNailedPoints supplies points
 * keyed first by sheet (texture) name and then by sprite name. Update then watches the sprite
 * renderer: a new texture records the sheet name, and a new sprite looks up its StickFx point.
 * That point is converted into local coordinates using the appearance scale, and NailedObject is
 * moved there and shown, or hidden if no point exists. The sheet check runs before the sprite
 * check so that the lookup uses the current sheet.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.View.Abstract;
using StaticData.Data;
using UnityEngine;
using View.Components.NailedPoints;
using Object = UnityEngine.Object;

namespace Assets.CodeBase.View.Controllers.NailedActorPoints
{
    public class NailedPoints : ControllerBase
    {
        public SpriteRenderer SpriteRenderer;
        public IAppearance? Appearance;
        /// <summary>
        /// Points per sheet name; null until LoadNailedPoints runs.
        /// </summary>
        private Dictionary<string, SheetNailedPoints>? _actorNailedPoints;
        public GameObject NailedObject;

        private Sprite? _oldSprite = null!;
        private Texture? _oldSheet;
        private string? _activeSheetName;

        /// <summary>
        /// True while no data is loaded, which makes Update skip all work.
        /// </summary>
        private bool HasNailedPoints => _actorNailedPoints == null;

        protected Sprite? ActiveSprite => SpriteRenderer?.sprite;

        protected override void OnStart()
        {
            base.OnStart();

            // Fallback when nothing was assigned: searches this object and then its parents.
            if (SpriteRenderer == null)
                SpriteRenderer = GetComponentInParent<SpriteRenderer>();

            if (Appearance == null)
                Appearance = GetComponentInParent<IAppearance>();
        }

        protected override void OnDestroying()
        {
            base.OnDestroying();
            _oldSprite = null;
            _oldSheet = null;
        }

        public override void Update()
        {
            if (HasNailedPoints || ActiveSprite == null)
                return;

            if (SheetChanged())
                OnSheetChanged();

            // The position is recalculated only when the sprite reference changes, not every
            // frame.
            if (SpriteChanged())
                SetNailedObjectPosition(NailedPointPosition(NailedPointType.StickFx));
        }

        public void LoadNailedPoints(NailedPointsData nailedPointsData)
        {
            _actorNailedPoints = nailedPointsData.NailedPointsBySheetName;
        }

        /// <summary>
        /// Takes the first point of the requested type for the current sprite, so later points of
        /// the same type are ignored. The result is null when the sprite has no such point.
        /// </summary>
        public Vector3? NailedPointPosition(NailedPointType nailedPointType) =>
            FromRelative(SpriteNailPoints()?.FirstOrDefault(x => x.Type == nailedPointType)?.Point);

        /// <summary>
        /// Null when no data is loaded, when the sheet name has no entry, or when that sheet has no
        /// entry for the sprite name.
        /// </summary>
        private List<NailedPoint>? SpriteNailPoints() =>
            _actorNailedPoints == null ? null :
            _actorNailedPoints.TryGetValue(ActiveSheetName(), out SheetNailedPoints? sheet) &&
            sheet.NailsBySprite.TryGetValue(ActiveSpriteName(), out List<NailedPoint> nailedPoints)
                ? nailedPoints
                : null;

        /// <summary>
        /// Virtual, so a subclass can key lookups by something other than the recorded texture
        /// name.
        /// </summary>
        protected virtual string? ActiveSheetName() =>
            _activeSheetName;

        protected virtual string? ActiveSpriteName() =>
            ActiveSprite.name;

        protected virtual void OnSheetChanged()
        {
            _activeSheetName = ActiveSprite.texture.name;
        }

        private bool SheetChanged()
        {
            if (_oldSheet == ActiveSprite.texture)
                return false;

            _oldSheet = ActiveSprite.texture;
            return true;
        }

        private bool SpriteChanged()
        {
            if (_oldSprite == ActiveSprite)
                return false;

            _oldSprite = ActiveSprite;
            return true;
        }

        private void SetNailedObjectPosition(Vector3? nailedPointPosition)
        {
            if (nailedPointPosition != null)
            {
                NailedObject.SetActive(true);
                NailedObject.transform.localPosition = nailedPointPosition.Value;
            }
            else
                NailedObject.SetActive(false);
        }

        /// <summary>
        /// LocalCoordsIn returns a Vector2; the lifted conversion to Vector3 sets z to 0.
        /// </summary>
        private Vector3? FromRelative(Point point) =>
            point?.LocalCoordsIn(ActiveSprite, Appearance.Scale);
    }

    public static class CleanCodeExtensions
    {
        /// <summary>
        /// X runs right from the sprite's left edge and Y runs down from its top edge, both as
        /// fractions of the scaled size, shifted by the pivot. For a 200x100 sprite with pivot
        /// (100,0), scale 1 and point (0.5,0.25): x = -1 + 0.5*2 = 0 and y = 1 - 0 - 0.25*1 = 0.75.
        /// </summary>
        public static Vector2 LocalCoordsIn(this Point point, Sprite sprite, float scale) =>
            new
            (
                -sprite.pivot.x * scale / 100f + point.X * sprite.ActualWidth(scale),
                sprite.ActualHeight(scale) - sprite.pivot.y * scale / 100f - point.Y * sprite.ActualHeight(scale)
            );

        /// <summary>
        /// Rect height times scale, divided by 100; a height of 100 at scale 2 gives 2.
        /// </summary>
        public static float ActualHeight(this Sprite sprite, float scale) =>
            sprite.rect.height * scale / 100;

        public static float ActualWidth(this Sprite sprite, float scale) =>
            sprite.rect.width * scale / 100;
    }
}
