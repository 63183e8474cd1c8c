using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// Mail, ranking, achievements, quests, chat, settings, credits and help, from the lobby against the server stand-in.
public class SocialTests
{
    /// <summary>
    /// Item index of the HP potion, used both as a mail attachment and for counting storage.
    /// </summary>
    const int HpPotion = 900004;

    static int Count(int itemIndex)
    {
        KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(itemIndex);
        // An item the user does not hold counts as 0, so a before-count can be taken even when
        // none is owned.
        return item == null ? 0 : item.m_count;
    }

    static void AddServerMail(Session s, string title)
    {
        // All three steps, creating the mail, attaching one potion and adding it to Mails, run
        // under one lock on the account.
        lock (s.Server.Account)
        {
            ServerMail mail = s.Server.Account.NewMail(title, "운영자");
            s.Server.Account.AddToMail(mail, HpPotion, 1);
            s.Server.Account.Mails.Add(mail);
        }
    }

    [Fact]
    public void MailListOpensAndItsItemsAreReceivedIntoStorage()
    {
        using (var s = new Session())
        {
            s.Login("hero");
            int before = Count(HpPotion);
            s.Click("btn_mail");
            s.WaitFor("환영합니다");
            // The welcome mail lists its attachment as five potions; the receipt below must raise
            // the count by exactly that.
            Assert.Contains("x 5", s.Screen);

            s.Click("cell_mail(Clone)/btn");
            // Waits for both effects, the count rising by 5 and the mail row disappearing;
            // s.Screen is the failure message.
            Assert.True(s.RunUntil(() => Count(HpPotion) == before + 5 && !s.Shows("환영합니다")), s.Screen);
            // Receiving the mail also empties the server's mail list.
            lock (s.Server.Account)
                Assert.Empty(s.Server.Account.Mails);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void MailListAsksServerAgainOnlyAfterLockTime()
    {
        using (var s = new Session())
        {
            s.Login("hero");
            s.Click("btn_mail");
            s.WaitFor("환영합니다");
            s.Click("btn_close");
            AddServerMail(s, "새 우편");

            // After 1199 s, one second short of the lock time, reopening the list should use the
            // kept copy, so the new mail must not show.
            EngineLoop.Run(1199f);                      // the list is kept 1200 s
            s.Click("btn_mail");
            s.Run(1);
            Assert.DoesNotContain("새 우편", s.Screen);
            s.Click("btn_close");

            // This second brings the total to 1200 s, so the next open asks the server and the new
            // mail appears.
            EngineLoop.Run(1f);
            s.Click("btn_mail");
            s.WaitFor("새 우편");
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // The rank rows in the window's grid: (text of the row, whether its bg is tinted as one's own).
    static List<string> RankRows()
    {
        var rows = new List<string>();
        Transform grid = KUtil.FindComponentByName<UIGrid>(KMonoSingletonGeneratable<KGUI>.Instance.RankWindow.gameObject, "grid").transform;
        for (int i = 0; i < grid.childCount; ++i)
        {
            GameObject row = grid.GetChild(i).gameObject;
            // A row is the player's own when its bg sprite is tinted, meaning any colour other
            // than white.
            bool mine = KUtil.FindComponentByName<UISprite>(row, "bg").color != Color.white;
            // Gives text such as "1 hero 7층 mine", with rank, nickname and floor joined by spaces.
            rows.Add(KUtil.FindComponentByName<UILabel>(row, "rank").text + " " + KUtil.FindComponentByName<UILabel>(row, "nick").text
                + " " + KUtil.FindComponentByName<UILabel>(row, "floor").text + (mine ? " mine" : ""));
        }
        return rows;
    }

    [Fact]
    public void RankingDungeonAndTowerTabsListRanksWithOwnRowMarked()
    {
        using (var s = new Session())
        {
            lock (s.Server.Account)
                s.Server.Account.TopFloor = 7;
            s.Login("hero");
            s.Click("btn_rank");
            s.WaitFor("7층");
            // Two rows for the same player: the tinted own row, then the list entry without the
            // tint.
            Assert.Equal(new[] { "1 hero 7층 mine", "1 hero 7층" }, RankRows());

            s.Click("1");   // the tower tab (tabs are renamed to their rank type); no tower floor yet: nobody ranked
            // With no tower floor cleared the grid must empty; the second of extra run time lets a
            // late reply raise errors before they are checked.
            Assert.True(s.RunUntil(() => RankRows().Count == 0), s.Screen);
            s.Run(1f);
            Assert.Empty(EngineLoop.Errors);

            lock (s.Server.Account)
                s.Server.Account.TowerClearFloor = 3;
            // Clicking the tab again fetches the ranking anew, now with floor 3.
            s.Click("1");
            s.WaitFor("3층");
            Assert.Equal(new[] { "1 hero 3층 mine", "1 hero 3층" }, RankRows());
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void AchievementProgressShowsAndCompletedOnePaysOnceThenNextTierShows()
    {
        using (var s = new Session())
        {
            lock (s.Server.Account)
                s.Server.Account.MonsterKills = 22;
            s.Login("hero");
            int before = KMy.Instance.User.m_diamond;
            s.Click("btn_achieve");
            s.WaitFor("몬스터 10마리 처치");
            // Progress is shown as kills over target even when kills exceed it, as here with 22
            // over 10.
            Assert.Contains("22 / 10", s.Screen);
            Assert.Contains("보스 1마리 처치", s.Screen);
            // UIScreen.Click returns false when no such button exists, so an incomplete
            // achievement has none.
            Assert.False(UIScreen.Click("1"));     // no boss killed: not complete, no button

            // Pressed twice before the reply: the reward is paid once, and the next tier shows.
            Assert.True(UIScreen.Click("0"));
            // The second click comes before the server replies; the checks below prove that only
            // one reward is paid.
            Assert.True(UIScreen.Click("0"));
            s.WaitFor("몬스터 100마리 처치");
            s.Run(1);
            // One payment of 10 diamonds.
            Assert.Equal(before + 10, KMy.Instance.User.m_diamond);
            Assert.Contains("22 / 100", s.Screen);
            Assert.False(UIScreen.Click("0"));
            lock (s.Server.Account)
                Assert.Equal(10, s.Server.Account.AchievementsReceived["KILL_MONSTER"]);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void QuestWindowShowsKillsOnFloorAndFinishedQuestPaysReward()
    {
        using (var s = new Session())
        {
            lock (s.Server.Account)
                s.Server.Account.PortalFloor = 1;
            s.Login("hero");
            // Removing \r makes the check independent of line endings.
            Assert.Contains("몬스터 10마리 처치\n  (0/10)", s.Screen.Replace("\r", ""));
            int before = Count(Account.PortalStone);

            s.Click("btn_portal");
            s.WaitFor("root help");     // the first floor's help
            s.Click("btn_close");
            // Waits up to 60 s of engine time for the first kill counted on the floor, which the
            // window then shows over 10.
            Assert.True(s.RunUntil(() => KQuestManager.Instance.CurrentQuestTempProgress > 0, 60f), s.Screen);
            Assert.Contains("(" + KQuestManager.Instance.CurrentQuestTempProgress + "/10)", s.Screen);

            // The floor's end tells the server the kills; the finished quest's button pays 3 portal stones.
            Assert.True(s.RunUntil(() => KQuestManager.Instance.CurrentQuestProgress >= 10, 180f), s.Screen);
            Assert.Contains("(10/10)", s.Screen);
            s.Click("root quest/btn");
            s.WaitFor("보상이 정상적으로 지급되었습니다.");
            s.WaitFor("몬스터 30마리 처치");
            // The finished quest paid 3 portal stones.
            Assert.Equal(before + 3, Count(Account.PortalStone));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void QuestEquipmentRewardRefusedWhenWarehouseFullAndKillsStopAtTarget()
    {
        using (var s = new Session())
        {
            lock (s.Server.Account)
            {
                s.Server.Account.QuestIndex = 4;        // kill 50 monsters, a weapon as reward
                s.Server.Account.QuestProgress = 50;
                // Setting the slot count to the current item count leaves the storage full.
                s.Server.Account.StorageSlots = s.Server.Account.Storage.Count;
            }
            s.Login("hero");
            // Progress is already 50, so one more kill must still show 50/50.
            KQuestManager.Instance.UpdataQuestProgress(eQUEST_TYPE.KILL_MONSTER);   // as KMonster does on a kill
            Assert.Contains("(50/50)", s.Screen);

            s.Click("root quest/btn");
            s.WaitFor("보관함이 가득 차서 더이상 옮길 수 없습니다.");
            s.Run(1);
            lock (s.Server.Account)
                Assert.Equal(4, s.Server.Account.QuestIndex);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void ChatEntersChannelEchoesSentMessageAndShowsNotice()
    {
        using (var s = new Session())
        {
            s.Login("hero");
            lock (s.Server.Account)
                Assert.Equal("1", s.Server.Account.ChatChannel);

            s.Click("mini");
            s.Type("input", "안녕하세요");
            s.WaitFor("[hero] 안녕하세요");
            // The input field is cleared after a message is sent.
            Assert.Contains("[input: ]", s.Screen);

            s.Type("input", "admin 계정 문의");          // a word barred only from nicknames
            s.WaitFor("[hero] admin 계정 문의");

            s.Type("input", "badword");                 // the chat slang list refuses it
            s.WaitFor("금지어가 포함되어 있습니다.");
            // Closes the refusal message.
            s.Click("btn_0");

            // A NOTICE-type chat message sent through the client's network code comes back as a
            // SIMPLE_MSG window carrying its text.
            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CHAT_MESSAGE((byte)eCHATTING_TYPE.NOTICE, "점검 안내");
            s.WaitFor("SIMPLE_MSG");
            Assert.Contains("점검 안내", s.Screen);
            // The refused message was never echoed to the chat.
            Assert.DoesNotContain("[hero] badword", s.Screen);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // The sound objects KSoundManager made that are still playing: "sound" (effects) or "BGM".
    static List<AudioSource> Playing(string kind)
    {
        var found = new List<AudioSource>();
        Transform sounds = KMonoSingletonGeneratable<KSoundManager>.Instance.transform;
        for (int i = 0; i < sounds.childCount; ++i)
        {
            AudioSource source = sounds.GetChild(i).GetComponent<AudioSource>();
            // Only children named after the kind that have an AudioSource that is playing are
            // kept.
            if (sounds.GetChild(i).name == kind && source != null && source.isPlaying)
                found.Add(source);
        }
        return found;
    }

    // Login into the lobby of a player whose first-visit help was already seen.
    static void LoginAgain(Session s)
    {
        s.StartUp();
        s.Click("btn_login");
        // UIScreen.Type returns true once the input field exists, which means the nickname window
        // has opened.
        Assert.True(s.RunUntil(() => UIScreen.Type("input", ""), 30f), s.Screen);
        s.Type("input", "hero");
        // Gives the window time to bind its OK button before it is pressed.
        s.Run(1.5f);
        s.Click("btn_0");
        Assert.True(s.RunUntil(() => KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null, 60f), s.Screen);
        // Lets the lobby finish opening before the caller clicks anything.
        s.Run(3);
    }

    [Fact]
    public void SettingsSoundAndMusicStayAfterRestartOtherGamesAndCreditsOpen()
    {
        // Not in a using block, because its PrefsDir must outlive it: the second session reads the
        // same saved settings, and this server is stopped by hand.
        var first = new Session();
        string prefs = first.PrefsDir;
        first.Login("hero");
        SwitchSoundAndMusicOpenOtherGamesAndCredits(first);
        first.Server.Stop();

        using (var s = new Session(prefs))
        {
            LoginAgain(s);
            Assert.DoesNotContain("root help", s.Screen);    // the first-visit help is kept too
            s.Click("btn_tool");
            s.WaitFor("root setting");
            // After the restart, sound is on and music is off, as the first session left them.
            Assert.Contains("[switch: on]\n  [switch: off]", s.Screen.Replace("\r", ""));
            Assert.NotEmpty(Playing("BGM"));
            // The music still plays, but at volume 0.
            Assert.All(Playing("BGM"), bgm => Assert.Equal(0f, bgm.volume));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    static void SwitchSoundAndMusicOpenOtherGamesAndCredits(Session s)
    {
        s.Click("btn_tool");
        s.WaitFor("root setting");
        // Three toggles: music off, back on, then off again for the restart check.
        s.Click("music/switch");
        Assert.All(Playing("BGM"), bgm => Assert.Equal(0f, bgm.volume));
        s.Click("music/switch");
        Assert.All(Playing("BGM"), bgm => Assert.Equal(1f, bgm.volume));
        s.Click("music/switch");
        s.Click("sound/switch");
        Assert.Contains("[switch: off]\n  [switch: off]", s.Screen.Replace("\r", ""));
        // Counts playing effects so the button click below can be shown to add none.
        int effects = Playing("sound").Count;
        s.Click("company/btn");                             // no click sound while sound is off
        Assert.Equal(effects, Playing("sound").Count);

        s.WaitFor("root games");
        foreach (string game in new[] { "FF", "CN", "BZ" })
        {
            // Cleared so that each game's link is checked on its own.
            Application.lastOpenedURL = null;
            s.Click(game);
            Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.lastOpenedURL);
        }
        s.Click("btn_close");
        s.Click("sound/switch");
        Assert.Contains("[switch: on]\n  [switch: off]", s.Screen.Replace("\r", ""));

        s.Click("dev/btn");
        Input.PressKey(KeyCode.Mouse0);                     // a click while the curtain falls is not yet the closing one
        s.WaitFor("CREDITS");
        // The credits play their own music.
        Assert.True(s.RunUntil(() => KMonoSingletonGeneratable<KSoundManager>.Instance.IsPlayBGM("kcataclysmic_molten_core"), 5f));
        s.Run(2);                                           // the curtain lifts
        Input.PressKey(KeyCode.Mouse0);
        // The second click closes the credits and the lobby music returns.
        Assert.True(s.RunUntil(() => !s.Shows("CREDITS") && KMonoSingletonGeneratable<KSoundManager>.Instance.IsPlayBGM("ktavern_loop"), 10f), s.Screen);
        s.Run(2);
        s.Click("btn_close");
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void HelpButtonsShowTheirPagesAndFirstVisitHelpShowsOnce()
    {
        using (var s = new Session())
        {
            s.Login("hero");
            s.Click("btn_help");
            s.WaitFor("전투 버튼으로 던전에 들어갑니다.");
            // The lobby help has two pages.
            Assert.Contains("1 / 2", s.Screen);
            s.Click("btn_next");
            s.WaitFor("상점에서 귀환석과 포션을 살 수 있습니다.");
            Assert.Contains("2 / 2", s.Screen);
            // The last page has no next button.
            Assert.DoesNotContain("[btn_next]", s.Screen);
            s.Click("btn_prev");
            s.WaitFor("1 / 2");
            s.Click("root help/btn_close");

            s.Click("btn_character");                       // first visit: its help opens by itself
            s.WaitFor("보관함의 아이템을 눌러 장착합니다.");
            s.Click("root help/btn_close");
            s.Click("btn_help");
            s.WaitFor("보관함의 아이템을 눌러 장착합니다.");
            s.Click("root help/btn_close");

            s.Click("btn_bag");
            s.WaitFor("던전에서 주운 아이템은 소지품에 들어갑니다.");
            s.Click("root help/btn_close");
            // The inventory's own help button opens the same pages as its first visit.
            s.Click("root inventory/btn_help");
            s.WaitFor("던전에서 주운 아이템은 소지품에 들어갑니다.");
            s.Click("btn_next");
            s.WaitFor("보관함으로 옮겨야 장착할 수 있습니다.");
            s.Click("root help/btn_close");
            s.Click("root inventory/btn_close");
            s.Click("root character/btn_close");

            s.Click("btn_character");                       // second visit: no help
            s.WaitFor("root character");
            s.Run(1);
            // The help opened on its own only on the first visit.
            Assert.DoesNotContain("root help", s.Screen);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
