/*
 * Plays a sprite effect together with copies of it that each start a fixed delay after the one
 * before, forming a trail. On awake it creates the copies and their colors if none are assigned.
 * It then settles one shared frame rate between the main effect and MainFxFps and pushes that rate
 * and each color onto the copies. The per-copy delay is FrameDelay frames at that rate. Play
 * starts the main effect at once and schedules each copy through Delay.For.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using Common;
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
    public class SpriteGhostingTrail : ControllerBase
    {
        public SpriteFX SpriteFX;
        public SpriteFX[] Ghosts;
        public int GhostCount;
        public Color[] Colors;
        public int FrameDelay = 1;
        
        /// <summary>
        /// The seconds between one copy's start and the next.
        /// </summary>
        private float _timeDelay;
        public float MainFxFps = -1;
        public bool PlayOnAwake;

        protected override void OnAwake()
        {
            // Must run first, because RefreshGhosts indexes Ghosts and Colors, and they may only
            // exist after this call.
            InitIfMissing();
            // -1 means adopt the main effect's own rate; any other value is forced onto the main
            // effect instead.
            if (MainFxFps == -1)
            {
                MainFxFps = SpriteFX.FPS;
            }
            else
            {
                SpriteFX.FPS = MainFxFps;
            }

            RefreshGhosts();
            // Example: FrameDelay 2 at 12 FPS gives about 0.167 s between copies.
            _timeDelay = FrameDelay / SpriteFX.FPS;
            // Keeps GhostCount in step with the copies that actually exist, assigned or created.
            GhostCount = Ghosts.Length;
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            if (PlayOnAwake)
            {
                Play();
            }
        }

        public override void Update()
        {
            // In the editor the delay and rate are recomputed every frame so inspector edits take
            // effect live. The copies only receive a new rate on the next Play, which calls
            // RefreshGhosts.
            if(Application.isEditor){
                _timeDelay = FrameDelay / SpriteFX.FPS;
                if (MainFxFps == -1)
                {
                    MainFxFps = SpriteFX.FPS;
                }
                else
                {
                    SpriteFX.FPS = MainFxFps;
                }
            }
        }

        void InitIfMissing()
        {
            // Copies are made only when none are assigned. Each one is instantiated through
            // Injected and parked at this object's local origin.
            if (Ghosts.IsNullOrEmpty())
            {
                Ghosts = new SpriteFX[GhostCount];
                    
                for (int i = 0; i < GhostCount; i++)
                {
                    var t = Injected.Instantiate(SpriteFX);
                    t.transform.SetParent(transform);
                    t.transform.localPosition = Vector3.zero;
                    Ghosts[i] = t;
                }
            }

            // Default colors are white, one per copy.
            if (Colors.IsNullOrEmpty())
            {
                Colors = new Color[Ghosts.Length];
                for (int i = 0; i < Ghosts.Length; i++)
                {
                    Colors[i] = Color.white;
                }
            }
        }

        void RefreshGhosts()
        {
            for (int i = 0; i < Ghosts.Length; i++)
            {
                var ghost = Ghosts[i];
                ghost.FPS = MainFxFps;
                ghost.Color = Colors[i];
            }
        }
        
        public void Play()
        {
            // Refreshing first lets the copies pick up the current rate and colors before they
            // start.
            RefreshGhosts();
            Play(transform.position, true);
        }

        public void Terminate()
        {
            SpriteFX.Terminate();
            
            foreach (var ghost in Ghosts)
            {
                ghost.Terminate();
            }
        }

        /// <summary>
        /// Copy i starts after (i+1) delays, so with 3 copies and 0.1 s they start at 0.1, 0.2 and
        /// 0.3 s. onFinished is handed to the main effect and to every copy, so it can be invoked
        /// once per effect.
        /// </summary>
        public void Play(Vector2 pos, bool isWorldPos, Action onFinished = null)
        {
            SpriteFX.Play(pos, isWorldPos, onFinished);
            
            for (int i = 0; i < Ghosts.Length; i++)
            {
                var ghost = Ghosts[i];
                Delay.For(_timeDelay * (i+1), () =>
                {
                    ghost.Play(pos, isWorldPos, onFinished);
                });
            }
        }
    }
}
