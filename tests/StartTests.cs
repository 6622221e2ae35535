/*
 * Checks the shared boot: the first two scenes loaded on the way to the splashscreen, and that the
 * sound service resolves to a SoundDirector under a Services object.
 */
using Assets.CodeBase.Sound;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootstrapInstallerEntersTheSplashscreen()
        {
            Booted.RunFramesUntil(() => Booted.LoadedScenes.Contains("Splashscreen"));

            Assert.Equal(new[] { "Main", "Splashscreen" }, Booted.LoadedScenes.Take(2));
        }

        [Fact]
        public void BootstrapInstallerBindsItsServicesOnce()
        {
            var sound = Booted.Resolve<ISoundService>();

            Assert.IsType<SoundDirector>(sound);
            Assert.Equal("Services", ((SoundDirector)sound).transform.parent.name);
            // A second resolve returns the same instance.
            Assert.Same(sound, Booted.Resolve<ISoundService>());
        }
    }
}
