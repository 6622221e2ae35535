/*
 * Mirrors this component's enabled state onto NailedPoint, activating it on enable and
 * deactivating it on disable.
 */
using UnityEngine;

namespace CodeBase.View.Fx
{
    public class NailedPointActivity : MonoBehaviour
    {
        public GameObject NailedPoint;

        void OnEnable()
        {
            NailedPoint.SetActive(true);
        }

        void OnDisable()
        {
            NailedPoint.SetActive(false);
        }
    }
}
