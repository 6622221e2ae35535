// Working replacement of Zenject (written from the calls in src/): MonoInstaller, a MonoBehaviour that adds bindings to its context's container.
using UnityEngine;

namespace Zenject
{
    public class MonoInstaller : MonoBehaviour
    {
        [Inject]
        private DiContainer _container;

        protected DiContainer Container => _container;

        public virtual void InstallBindings()
        {
        }
    }
}
