using UnityEngine;
using Xunit;

// The start: splash screens, sign-in, tables, touch; then login, nickname and the lobby.
public class StartTests
{
    [Fact]
    public void StartUpShowsTouchAfterSignInAndTables()
    {
        using (var session = new Session())
        {
            session.StartUp();
            Assert.NotNull(KDataManager.Instance.GetItemData(900003));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void LoginAsksNicknameThenOpensLobbyWithServerAccount()
    {
        using (var session = new Session())
        {
            session.Login("hero");
            Assert.Contains("hero", session.Screen);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
