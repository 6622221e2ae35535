/*
 * Map tile that mirrors a Room's visibility. InitializeRoom subscribes to the room's BecameSeen
 * and ActiveChanged events and applies the state at once. OnDestroy unsubscribes only if a room
 * was set. SetRect places the tile through the lazily cached RectTransform.
 */
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using View.Controllers.Locations;

namespace View.Controllers.Map
{
    public class MapRoom : MonoBehaviour
    {
        public Color InactiveFrameColor = new (6/255f, 6/255f, 6/255f);
        public Color ActiveFrameColor = new (42/255f, 42/255f, 42/255f);
        public float InactiveAlpha = 0.3f;
        public RectTransform TopDoorsContainer;
        public RectTransform BottomDoorsContainer;
        public RectTransform GatesContainer;
        public RectTransform CampfiresContainer;
        public RectTransform WoundContainer;
        public CanvasGroup CanvasGroup;
        public UnityEngine.UI.Image Frame;

        private RectTransform _rectTransform;
        private Room _realRoom;

        /// <summary>
        /// Resolved on first access by casting transform, which holds for a UI object, and cached
        /// after that.
        /// </summary>
        public RectTransform RectTransform
        {
            get
            {
                if (_rectTransform)
                    return _rectTransform;

                return _rectTransform = (RectTransform)transform;
            }
        }

        public void InitializeRoom(Room room)
        {
            _realRoom = room;
            _realRoom.BecameSeen += UpdateState;
            _realRoom.ActiveChanged += UpdateState;
            UpdateState();
        }

        private void OnDestroy() 
        {
            if (!_realRoom)
                return;
            
            _realRoom.BecameSeen -= UpdateState;
            _realRoom.ActiveChanged -= UpdateState;
        }

        public void SetRect(Vector2 pos, Vector2 size)
        {
            RectTransform.anchoredPosition = pos;
            RectTransform.sizeDelta = size;
        }

        /// <summary>
        /// Active takes precedence over seen. Active gives alpha 1 and the active frame; seen but
        /// inactive gives InactiveAlpha (0.3 by default) and the dark frame. Unseen gives alpha 0
        /// and leaves the frame colour unchanged.
        /// </summary>
        private void UpdateState()
        {
            
            if (_realRoom.Active)
            {
                CanvasGroup.alpha = 1;
                Frame.color = ActiveFrameColor;
                return;
            }
                

            if (_realRoom.Seen)
            {
                CanvasGroup.alpha = InactiveAlpha;
                Frame.color = InactiveFrameColor;
            }
            else
            {
                CanvasGroup.alpha = 0;
            }
        }
    }
}
