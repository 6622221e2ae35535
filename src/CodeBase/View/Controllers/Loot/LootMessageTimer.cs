/*
 * Shared cooldown ticked by Zenject: after ShowedMassage, CanShowMassage stays false until two
 * seconds of Time.deltaTime have passed.
 */
using Zenject;

namespace CodeBase.View.Controllers.Loot
{
    public class LootMessageTimer : ITickable
    {
        private const float Delay = 2f;
        private float _delay;
        public bool        CanShowMassage => _delay <= 0f;

        public void Tick()
        {
            if (_delay > 0f)
                _delay -= UnityEngine.Time.deltaTime;
        }

        public void ShowedMassage() =>
            _delay = Delay;
    }
}
