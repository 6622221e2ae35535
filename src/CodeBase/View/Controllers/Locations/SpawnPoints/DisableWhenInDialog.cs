/*
 * Every frame, keeps the assigned object active only while no game dialog is open.
 */
using Assets.CodeBase.Common;
using UnityEngine;

namespace CodeBase.View.Controllers.Locations.SpawnPoints
{
    public class DisableWhenInDialog : MonoBehaviour
    {
        public GameObject GameObjectToDisable;
        private void Update() => 
            GameObjectToDisable.SetActive(!Game.HasActiveDialog);
    }
}
