/*
 * Wraps a SpriteRenderer with a MaterialOutline so ForegroundOutline can show a sprite and set its
 * outline colour and size. The outline wrapper is created in Awake from the renderer's material,
 * so SetOutline only works after Awake has run.
 */
using UnityEngine;
using UnityEngine.Serialization;
using View.TechArt;

namespace View.Controllers.Loot
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class LootOutlineSprite : MonoBehaviour
    {
        private SpriteRenderer _spriteRenderer;
        private MaterialOutline _materialOutline;

        private void Awake()
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
            _materialOutline = new MaterialOutline(_spriteRenderer.material);
        }

        public void Activate() =>
            gameObject.SetActive(true);

        public void Deactivate() =>
            gameObject.SetActive(false);

        public void SetSprite(Sprite sprite) =>
            _spriteRenderer.sprite = sprite;
        
        public void SetOutline(Color color, float size) =>
            _materialOutline.Enable(color, size);
    }
}
