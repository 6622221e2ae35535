/*
 * Drives a ParticleSystem through the VisualFx API. The play overloads optionally move the effect,
 * start the system with its children and store a callback. Update then polls the system until it
 * counts as finished and calls that callback once. ReportFinishMode chooses whether finished means
 * no longer playing or no particles left alive.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    public class ParticleFx : global::View.Components.VisualFx.VisualFx
    {
        public enum FinishMode
        {
            /// <summary>
            /// Counts as finished as soon as the system stops playing, even if particles are still
            /// visible.
            /// </summary>
            CheckPlaying,
            /// <summary>
            /// Counts as finished only when no particles remain alive in the system or its
            /// children.
            /// </summary>
            CheckAlive,
        }
        
        public ParticleSystem Particles;
        public FinishMode ReportFinishMode;

        public override bool IsPlayedOnAwake 
        {
            get => Particles.main.playOnAwake;
            set
            {
                // main is a struct proxy; writing through the copy still changes the system.
                var main = Particles.main;
                main.playOnAwake = value;
            }
        }

        public override void PlayWithChildren(Action afterPlayed = null) => Play(afterPlayed);

        public override void PlayWithChildren(Vector2 at, bool isWorldPos, Action afterPlayed = null)
        {
            Reposition(at, isWorldPos);
            PlayWithChildren(afterPlayed);
        }

        public override void Play(Vector2 position, bool isWorldPos, Action afterPlayed = null)
        {
            Reposition(position, isWorldPos);
            Play(afterPlayed);
        }

        public override void Play(Action afterPlayed = null)
        {
            Particles.Play(true);
            _playing = true;
            // A new Play replaces any callback still waiting from an earlier one.
            _onFinish = afterPlayed;
        }

        private System.Action _onFinish;
        private bool _playing=false;

        public override void StopLoopingWithChildren(Action afterPlayed = null)
        {
            Particles.Stop(true);
            // This callback runs right away, not when the particles die out.
            afterPlayed?.Invoke();
        }

        public override void Terminate(bool leaveSprite = false, bool resetToInitialSprite = false)
        {
            // Both parameters are ignored.
            Particles.Stop(true);
        }

        void Reposition(Vector3 to, bool isWorldPos)
        {
            if (isWorldPos)
            {
                // The Vector2 argument widens to a Vector3 with z = 0, so repositioning also sets
                // z to 0.
                transform.position = to;
            }
            else
            {
                transform.localPosition = to;
            }
        }
        
        public override void Update()
        {
            base.Update();

            // The flag is cleared in Finished, so the callback fires once per Play.
            if (_playing)
            {
                switch (ReportFinishMode)
                {
                    case FinishMode.CheckPlaying:
                        if (!Particles.isPlaying)
                        {
                            Finished();
                        }
                        break;
                    case FinishMode.CheckAlive:
                        if(!Particles.IsAlive(true))
                        {
                            Finished();
                        }
                        break;
                }
            }
        }

        private void Finished()
        {
            _playing = false;
            _onFinish?.Invoke();
        }
    }
}
