using Microsoft.Xna.Framework.Input;
using Xunit;
using static LeapOfFaith.Tests.Play;

namespace LeapOfFaith.Tests
{
    public class JobTests
    {
        [Fact]
        public void StartGameLoadsLevelOneInNormalMode() => Run(() =>
        {
            Start(0);
            Assert.IsType<Level1>(Level);
            Assert.Equal(0, Game.hardMode);
        });
    }
}
