/*
 * Drives a cube's grade effect from 0 to GradeCount. Each grade sets an animator integer and
 * scales the bloom, ray and dot intensities linearly. Upgrade and Downgrade step the grade by one
 * and play sounds; SetGrade jumps straight to a value without sound; Reset, which runs on every
 * enable, puts everything back to zero.
 */
using UnityEngine;

namespace View.Controllers
{
    public class DropletPuzzleCubeGrade : MonoBehaviour
    {
        private static readonly int IntensityId = Shader.PropertyToID("_Intensity");
        private static readonly int RaysIntensityId = Shader.PropertyToID("_RaysIntetsity");
        private static readonly int DotsIntensityId = Shader.PropertyToID("_DotsIntetsity");
        private static readonly int GradeId = Animator.StringToHash("Grade");
        private static readonly int ResetId = Animator.StringToHash("Reset");

        public int GradeCount;
        public Renderer BloomRenderer;
        public Renderer RaysRenderer;
        public Animator CubeAnimator;

        private Material _bloomRenderer;
        private Material _raysRenderer;
        private int _currentGrade;
        private AudioSource _upgradeSound;

        public AudioClip _offSound;

        private void OnEnable()
        {
            // OnEnable runs after Awake, so the AudioSource is already fetched when Reset runs.
            Reset();
        }

        private void Awake()
        {
            _upgradeSound = GetComponent<AudioSource>();
        }

        public int CurrentGrade => _currentGrade;

        public void Reset()
        {
            // The material instances are taken here, so Reset must run, as it does through
            // OnEnable, before SetGrade, Upgrade or Downgrade touch them.
            _bloomRenderer = BloomRenderer.material;
            _raysRenderer = RaysRenderer.material;
            _bloomRenderer.SetFloat(IntensityId, 0);
            _raysRenderer.SetFloat(RaysIntensityId, 0);
            _raysRenderer.SetFloat(DotsIntensityId, 0);
            _currentGrade = 0;
            // The Reset trigger is set alongside Grade 0, so the animator is told both to reset
            // and which grade to show.
            CubeAnimator.SetTrigger(ResetId);
            CubeAnimator.SetInteger(GradeId, 0);
        }

        /// <summary>
        /// Neither clamps the value nor plays a sound; a grade outside 0 to GradeCount yields
        /// intensities outside 0 to 1.
        /// </summary>
        public void SetGrade(int grade)
        {
            if (_currentGrade == grade)
                return;
            
            _currentGrade = grade;
            UpdateFx();
        }
        
        public void Upgrade()
        {
            // Stops at GradeCount; for example, with GradeCount 3, a fourth Upgrade leaves the
            // grade at 3 and plays nothing.
            if (_currentGrade >= GradeCount)
                return;

            _currentGrade++;
            UpdateFx();
            _upgradeSound?.Play();
        }

        private void UpdateFx()
        {
            CubeAnimator.SetInteger(GradeId, _currentGrade);
            // The float cast keeps the fraction; for example, grade 2 with GradeCount 4 gives 0.5
            // rather than the integer result 0.
            var lerpVal = (float)_currentGrade / GradeCount;
            _bloomRenderer.SetFloat(IntensityId, lerpVal);
            _raysRenderer.SetFloat(RaysIntensityId, lerpVal);
            _raysRenderer.SetFloat(DotsIntensityId, lerpVal);
        }

        public void Downgrade()
        {
            if (_currentGrade <= 0)
                return;

            _currentGrade--;
            
            // The off sound plays as a one-shot on the same AudioSource, so the clip assigned to
            // the source stays unchanged.
            PlayOffSound();

            UpdateFx();
        }
        
        private void PlayOffSound() => 
            _upgradeSound?.PlayOneShot(_offSound);
    }
}
