/*
 * Mirrors this object horizontally to follow the player. Each frame after Initialize it writes the
 * player's TurnDirection into local scale x and keeps y and z; before Initialize it does nothing.
 */
using Assets.CodeBase.View.Abstract;
using UnityEngine;

namespace View.TechArt
{
    public class RotateToPlayerDirection : MonoBehaviour
    {
        private IAppearance _player;
        private bool _initialized;

        public void Initialize(IAppearance player)
        {
            _player = player;
            _initialized = true;
        }

        private void Update()
        {
            if (!_initialized)
                return;
            
            Vector3 current = transform.localScale;
            transform.localScale = new Vector3(_player.TurnDirection, current.y, current.z);
        }
    }
}
