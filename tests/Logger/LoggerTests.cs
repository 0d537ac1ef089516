using Xunit;

namespace Tests.Logger
{
    public class LoggerTests
    {
        [Fact]
        public void Placeholder()
        {
            Assert.True(true);
        }
    }
}
