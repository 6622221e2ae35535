/*
 * Holds references to a boss's name texts and its status and buildup effect controllers. SetName
 * writes the same name into both the back and front text, skipping any text that is unassigned.
 */
using System;
using Assets.CodeBase.View.Controllers;
using CodeBase.View.UI.BuildupEffects;
using CodeBase.View.UI.StatusEffects;
using TMPro;

namespace Assets.CodeBase.View.UI.UIControls
{
    public class BossBars : ControllerBase
    {
        public TextMeshProUGUI NameBack;
        public TextMeshProUGUI NameFront;

        public StatusEffectsController StatusEffectsController;
        public BuildupEffectsController BuildupEffectsController;

        public void SetName(String name)
        {
            if (NameBack != null)
                NameBack.text = name;
            if (NameFront != null)
                NameFront.text = name;
        }
    }
}
