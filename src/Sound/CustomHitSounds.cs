/*
 * Plays an object's own hit and death sounds in place of the shared ones. On start it registers
 * itself with the sound service under the object's Monster, which lets the service call
 * PlayOnHitSound. It also subscribes to the parent's MonsterKilled event. When the monster is
 * killed, it plays a random destroy clip and then unregisters. OnDestroying unregisters as well,
 * so the service drops this component in either case.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Controllers;
using Mechanics;
using UnityEngine;
using Zenject;

namespace Sound
{
  [RequireComponent(typeof(HittableObject))]
  public class CustomHitSounds : ControllerBase
  {
    [SerializeField] private bool StrongHits = true;
    [SerializeField] private AudioClip[] OnFastHit;
    [SerializeField] private AudioClip[] OnStrongHit;

    /// <summary>
    /// With an empty or null array, OnMonsterKilled returns before it plays anything or
    /// unregisters, so unregistering happens in OnDestroying instead.
    /// </summary>
    [SerializeField] private AudioClip[] OnDestroySound = new AudioClip[0];

    private ISoundService _soundService;
    private HittableObject _hittableObject;

    public AudioSource AudioSource;

    [Inject]
    private void Construct(ISoundService soundService) =>
      _soundService = soundService;
    
    private void Reset()
    {
      // Unity calls Reset when the component is added or reset in the editor, so an AudioSource on
      // the same GameObject is linked automatically.
      if (AudioSource == null) AudioSource = GetComponent<AudioSource>();
    }
    
    protected override void OnStart()
    {
      base.OnStart();
      
      _hittableObject = GetComponent<HittableObject>();
      _soundService.RegisterCustomHitSound(_hittableObject.Monster, this);
      FindAudioSource(_hittableObject);
      
      _hittableObject.Parent.MonsterKilled += OnMonsterKilled;

    }

    private void FindAudioSource(HittableObject hittableObject)
    {
      // Only used when no source was assigned. If the parent has no Sound, the conditional access
      // gives null and AudioSource stays unset.
      if (AudioSource == null) AudioSource = hittableObject.Parent.Sound?.AudioSource;
    }

    private void OnMonsterKilled(MonsterKilledArgs args)
    {
      if (OnDestroySound == null || OnDestroySound.Length == 0)
      {
        return;
      }
      
      AudioSource.PlayOneShot(OnDestroySound.PickRandom());
      UnAssign();
    }

    public void PlayOnHitSound(IAffectable target, DamageOrigin damageOrigin)
    {
      // With StrongHits turned off, strong strikes fall through and play a fast-hit clip like any
      // other hit.
      if (damageOrigin is DamageOrigin.StrongStrike && StrongHits)
      {
        AudioSource.PlayOneShot(OnStrongHit.PickRandom());
        return;
      }
      AudioSource.PlayOneShot(OnFastHit.PickRandom());
    }
    
    private void UnAssign()
    {
      // Unity's bool check on the component is false once it is destroyed, so its Parent and
      // Monster are not touched after that.
      if (_hittableObject)
      {
        _soundService.UnRegisterCustomHitSound(_hittableObject.Monster);
        _hittableObject.Parent.MonsterKilled -= OnMonsterKilled;
      }
    }

    protected override void OnDestroying()
    {
      UnAssign();
      base.OnDestroying();
    }
  }
}
