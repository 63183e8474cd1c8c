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
            // Every table the title loads holds rows (a missing or unreadable table leaves its container null or empty).
            foreach (var field in typeof(KDataManager).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                if (typeof(System.Collections.ICollection).IsAssignableFrom(field.FieldType))
                {
                    var rows = (System.Collections.ICollection)field.GetValue(KDataManager.Instance);
                    Assert.True(rows != null && rows.Count > 0, field.Name + " holds no rows");
                }
            }
            Assert.NotNull(KDataManager.Instance.GetItemData(900003));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void NicknameIsCheckedThenLobbyShowsTheServersAccount()
    {
        using (var session = new Session())
        {
            lock (session.Server.Account)
            {
                session.Server.Account.Gold = 12345;
                session.Server.Account.Diamonds = 77;
            }
            session.StartUp();
            session.Click("btn_login");
            Assert.True(session.RunUntil(() => UIScreen.Type("input", ""), 30f), session.Screen);
            session.Run(1.5f); // the window binds its OK button a second after it opens

            // An empty name is not sent.
            session.Click("btn_0");
            session.Run(1f);
            Assert.Contains("root nickname", session.Screen);
            Assert.DoesNotContain("MSG", session.Screen);

            // A name with a banned word is refused with the code's message and not sent.
            session.Type("input", "badwordhero");
            session.Click("btn_0");
            session.WaitFor("닉네임에 금지어가 포함되어 있습니다");
            lock (session.Server.Account)
                Assert.Null(session.Server.Account.Name);
            session.Click("btn_0");

            session.Type("input", "hero");
            session.Click("btn_0");
            session.WaitFor("root help", 60f); // the lobby, with its first-visit help on top
            string lobby = session.Screen;
            Assert.Contains("hero", lobby);
            Assert.Contains("Lv [FFFF00]1", lobby);
            Assert.Contains("12,345", lobby);
            Assert.Contains("77", lobby);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void LobbyForgeOpensAndSoldierIsNotReadyYet()
    {
        using (var session = new Session())
        {
            session.Login();
            session.Click("btn_forge");
            session.WaitFor("root enchant");
            session.Click("btn_close");
            session.Click("btn_soldier");
            session.WaitFor("준비중 입니다.");
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // The offline login (KNetwork.D_Login, which nothing calls) with the prologue on: the champion fights the
    // prologue zone's monsters until none is left, then the lobby opens.
    [Fact]
    public void PrologueIsFoughtToItsEndThenLobbyOpens()
    {
        using (var session = new Session())
        {
            session.StartUp();
            KConfig.Instance.m_usePrologue = true;
            KNetwork.Instance.D_Login();
            // its ten start items: ITEM_WEAPON's set sword, with its one fixed option and two random ones
            Assert.Equal(10, KMy.Instance.User.m_warehouse.FindAll(item => item.m_class == eITEM_CLASS.SET && item.m_options.Count == 3).Count);
            var seen = new System.Collections.Generic.HashSet<KUnit>();
            Assert.True(session.RunUntil(() =>
            {
                seen.UnionWith(KActorManager.Instance.m_units.FindAll(u => u is KMonster));
                return KSceneManager.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY && KGUI.Instance.LobbyWindow != null;
            }, 300f), session.Screen);
            Assert.Equal(10, seen.Count);                       // MAP row 0: ten monsters in two waves
            Assert.All(seen, monster => Assert.True(monster.IsDie()));
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
