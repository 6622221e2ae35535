/*
 * Empty marker component with no behavior of its own.
 */
using UnityEngine;

namespace View.Core.Parallax
{
    public class ConstantSize : MonoBehaviour
    {
    }
}
