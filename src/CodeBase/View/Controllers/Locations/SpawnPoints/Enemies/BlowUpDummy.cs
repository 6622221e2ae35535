/*
 * A component whose Awake callback has an empty body.
 */
using UnityEngine;

namespace CodeBase.View.Controllers.Locations.SpawnPoints.Enemies
{
    public class BlowUpDummy : MonoBehaviour
    {
        private void Awake()
        {
            
        }
    }
}
