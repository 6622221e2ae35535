/*
 * Marker with no members: EnemyDeathService leaves renderers that carry it on their own sorting
 * layer.
 */
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    public class LeaveRendererLayer : MonoBehaviour
    {
    }
}
