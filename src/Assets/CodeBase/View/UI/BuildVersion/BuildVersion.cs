/*
 * Shows the application version, prefixed with "v", in a text label once at Start.
 */
using TMPro;
using UnityEngine;

namespace Assets.CodeBase.View.UI.BuildVersion
{
    public class BuildVersion : MonoBehaviour
    {
        public TextMeshProUGUI Text;

        public void Start()
        {
            Text.text = "v" + Application.version;
        }
    }
}
