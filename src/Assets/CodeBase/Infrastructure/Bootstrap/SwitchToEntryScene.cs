/*
 * Declares an empty MonoBehaviour component with no fields, methods or behaviour of its own.
 */
using UnityEngine;

namespace Assets.CodeBase.Infrastructure.Bootstrap
{
    public class SwitchToEntryScene : MonoBehaviour
    {

    }
}
