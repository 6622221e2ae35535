/*
 * Plays item resolution effects as a two-step sequence and hands back a promise. Both outcomes
 * first play InitialFx with the icon. Its completion callback plays the outcome sound and then the
 * success or failure effect, and that effect's own completion resolves the promise.
 */
using RSG;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Controllers;
using Sound;
using UnityEngine;
using Zenject;
using View.Components.VisualFx.ItemFx;

namespace View.Controllers.ItemResolve
{
    public class ItemResolveController : ControllerBase, IItemResolveDisplay
    {
        public ItemResolveFx InitialFx;
        public ItemResolveFx SuccessFx;
        public ItemResolveFx FailedFx;

        private ISoundService _sounds;

        [Inject]
        private void Construct(ISoundService sounds)
        {
            _sounds = sounds;
        }

        public IPromise PlaySuccess(Sprite icon)
        {
            Promise promise = new Promise();

            // The promise resolves only after the second effect reports completion, never on the
            // first.
            InitialFx.Play(icon, () =>
            {
                _sounds.SoundUI.Play(GeneralSoundClip.AscendedItem);
                SuccessFx.Play(icon, () => promise.Resolve());
            });

            return promise;
        }

        public IPromise PlayFailed(Sprite icon)
        {
            Promise promise = new Promise();

            InitialFx.Play(icon, () =>
            {
                _sounds.SoundUI.Play(GeneralSoundClip.BrokenItem);
                FailedFx.Play(icon, () => promise.Resolve());
            });

            return promise;
        }
    }
}
