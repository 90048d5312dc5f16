using Xunit;

namespace Games.Tests
{
    public class StartTests
    {
        [Fact]
        public void PlayerRuns()
        {
            Assert.Equal(0, Player.Program.Main(new string[0]));
        }
    }
}
