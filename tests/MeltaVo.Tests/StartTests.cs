using Xunit;

namespace MeltaVo.Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly ServerFixture server;

        public StartTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void Launch_FreshDevice_ShowsSignIn()
        {
            server.NewDevice(out var screen);

            Assert.StartsWith("== SignInActivity", screen);
        }
    }
}
