/*
 * Re-publishes progress from an IProgress held elsewhere, so components that look up IProgress on
 * this GameObject can follow it.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx.MaterialFX
{ 
    public class ProgressProxy : MonoBehaviour, IProgress
    {
        public Action<float> OnProgress { get; set; }

        private IProgress _source;


        public void SetSource(IProgress progress)
        {
            _source = progress;
            _source.OnProgress += TransferProgress;
        }

        private void TransferProgress(float p)
        {
            OnProgress.Invoke(p);
        }

        /// <summary>
        /// Expects SetSource to have run, since this unsubscribes from _source.
        /// </summary>
        private void OnDestroy()
        {
            _source.OnProgress -= TransferProgress;
            _source = null;
        }
    }
}
