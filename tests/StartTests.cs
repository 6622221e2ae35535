using Infrastructure.States;
using Infrastructure.States.GameStates;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootstrapInstallerEntersTheSplashscreen()
        {
            GameStateMachine stateMachine = Booted.Resolve<GameStateMachine>();

            Booted.RunFramesUntil(() => SceneManager.GetActiveScene().name == "Splashscreen");

            Assert.Equal(typeof(SplashscreenState), stateMachine.ActiveStateType);
            Assert.Equal("Splashscreen", SceneManager.GetActiveScene().name);
        }
    }
}
