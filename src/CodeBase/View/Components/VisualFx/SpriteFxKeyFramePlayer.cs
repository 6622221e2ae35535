/*
 * Plays a SpriteFX between keyframes of a fixed sprite list. The current frame is found from the
 * sprite being shown, and PlayTo hands SpriteFX the run of sprites from there to the target frame,
 * forward or backward.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.View.Components;
using UnityEngine;
using ModestTree;

namespace CodeBase.View.Components.VisualFx
{
    [RequireComponent(typeof(SpriteFX))]
    public class SpriteFxKeyFramePlayer : MonoBehaviour
    {
        [SerializeField] private SpriteFX _spriteFX;
        public Sprite[] Sprites;
        private readonly Dictionary<Sprite, int> _framesBySprites = new();

        void Awake()
        {
            if (!_spriteFX)
            {
                _spriteFX = GetComponent<SpriteFX>();
            }
            
            for (var i = 0; i < Sprites.Length; i++)
            {
                // Dictionary.Add throws if Sprites holds the same sprite twice.
                _framesBySprites.Add(Sprites[i], i);
            }
        }

        public int CurrentFrame()
        {
            Sprite sprite = _spriteFX.SpriteRenderer.sprite;
            // A null or unlisted sprite reads as frame 0.
            return sprite != null && _framesBySprites.TryGetValue(sprite, out int frame)
                ? frame : 0;
        }

        public SpriteRenderer SpriteRenderer => _spriteFX.SpriteRenderer;

        public void PlayTo(int frame)
        {
            // Looks the frame up with IndexOf instead of the dictionary; an unlisted sprite again
            // counts as frame 0.
            int currentFrame = Sprites.IndexOf(_spriteFX.SpriteRenderer.sprite);

            if (currentFrame == -1)
            {
                currentFrame = 0;
            }

            if (frame == currentFrame)
            {
                return;
            }

            int spriteDirection = Math.Sign(frame - currentFrame);
            // Both ends are included: going from 2 to 5 plays sprites 2, 3, 4, 5, and going from 5
            // to 2 plays 5, 4, 3, 2. frame must be a valid index into Sprites.
            int length = Math.Abs(frame-currentFrame) + 1;
            Sprite[] spriteArray = new Sprite[length];
            for (int i = currentFrame, j = 0; j < length; j++)
            {
                spriteArray[j] = Sprites[i];
                i += spriteDirection;
            }
            _spriteFX.OnSprites = spriteArray;
            _spriteFX.Play();
        }

        public void Stop()
        {
            _spriteFX.Terminate(true, true);
        }

        /// <summary>
        /// The number of sprites divided by the effect's FPS.
        /// </summary>
        public float FullDuration => Sprites.Length / _spriteFX.FPS;
    }
}
