/*
 * Component that only stores one GameObject reference and has no behaviour.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Menu
{
    public class MenuButton : MonoBehaviour
    {
        public GameObject ControllableObj;
    }
}
