using TMPro;
using UnityEngine;

namespace Febucci.UI.Core
{
    /// <summary>
    /// Helper class for keeping track of when a character will appear
    /// </summary>
    public struct CharacterData
    {
        /// <summary>
        /// Time that has passed since the character was due to appear.
        /// </summary>
        public float passedTime; //passed time after the character must be shown
        public Color32[] colors; //vertices colors
        public Vector3[] vertices; //mesh vertices
        public TMP_CharacterInfo tmp_CharInfo; //character info
    }
    
    /// <summary>
    /// Data used for applying vertices offsets
    /// </summary>
    struct CharacterSourceData
    {
        /// <summary>
        /// Holds the source colours and vertices that offsets are applied to.
        /// </summary>
        public Color32[] colors;
        public Vector3[] vertices;
    }
}
