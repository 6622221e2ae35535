/*
 * Controls a screen blackout: darken, dissolve, reset, toggle or dissolve-and-deactivate it.
 * BlackOut and Dissolve take optional callbacks that default to null, and BlackoutActive reports
 * the current state.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.Components.Animation
{
    public interface IBlackout
    {
        bool BlackoutActive { get; }

        void SetActive(bool value);
        void BlackOut(Action callback = null);
        void Dissolve(Action andThen = null);
        void Reset();
        void DissolveAndDeactivate();
    }
}
