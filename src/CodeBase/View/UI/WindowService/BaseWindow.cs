/*
 * A window prefab with a serialized type id that the window service uses to find it. Close
 * destroys its GameObject by default.
 */
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace CodeBase.View.UI.WindowService
{
    public class BaseWindow : ControllerBase
    {
        [SerializeField] private WindowTypeId _type;
        public WindowTypeId Type => _type;

        public virtual void Close()
        {
            Destroy(gameObject);
        }
    }
}
