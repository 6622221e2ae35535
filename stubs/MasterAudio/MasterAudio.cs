// Plain stand-in for Dark Tonic's Master Audio (DarkTonic.MasterAudio): src only imports the namespace; plays nothing.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
    }
}
