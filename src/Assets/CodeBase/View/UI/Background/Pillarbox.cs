/*
 * Swaps the background sprite whenever a scene loads. Scenes named "Main" or "Splashscreen" get
 * the black sprite, and every other scene gets the star sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.CodeBase.View.UI.Background
{
    public class Pillarbox : MonoBehaviour
    {
        public Camera Camera;
        public Sprite Star;
        public Sprite Black;

        public SpriteRenderer Background;

        void Start()
        {
            // Only loads that happen after Start are seen, so the scene current at Start keeps
            // whatever sprite Background already has.
            SceneManager.sceneLoaded += ChangedScene;
        }

        private void ChangedScene(Scene arg0, LoadSceneMode arg1)
        {
            if (arg0.name == "Main" || arg0.name == "Splashscreen")
                Background.sprite = Black;
            else
                Background.sprite = Star;
        }
    }
}
