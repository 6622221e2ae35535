/*
 * Enemy-dependent object that starts hidden: on Start it applies the Invulnerable setting and
 * deactivates. Activate reveals it unless it is already shown or Blocked. Revealing clears effect
 * immunity, enables the parent's hitbox if there is one and applies ActiveColor. Deactivate does
 * the reverse and applies DisabledСolor.
 */
using CodeBase.Gameplay.BehaviourModules;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Traps
{
    public class HiddenObject : EnemyDependant
    {
        public Color DisabledСolor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Color ActiveColor = new Color(0.7f, 0.5f, 0.5f, 1);
        public bool Invulnerable = true;

        public bool Hidden => _hidden;
        bool _hidden;

        public SpriteRenderer SpriteRenderer;

        public bool Blocked { get; set; }

        protected override void OnStart()
        {
            base.OnStart();

            Monster.SetInvulnerable(Invulnerable);

            // _hidden starts false, so this first Deactivate goes past its guard and applies the
            // hidden state.
            Deactivate();
        }

        public void Activate()
        {
            // Blocked only stops revealing. An object that is already shown can still be hidden by
            // Deactivate.
            if (!_hidden || Blocked)
            {
                return;
            }
            _hidden = false;
            SetStatus(true);
            SpriteRenderer.color = ActiveColor;
        }

        public void Deactivate()
        {
            if (_hidden)
            {
                return;
            }
            _hidden = true;
            SetStatus(false);
            SpriteRenderer.color = DisabledСolor;
        }

        void SetStatus(bool active)
        {
            // EffectImmune is 0 while shown and 1 while hidden.
            Monster.State.EffectImmune = active ? 0 : 1;

            if (Parent.HitDetector.Hitbox != null)
            {
                Parent.HitDetector.Hitbox.enabled = active;
            }
        }
    }
}
