using System;
using System.Linq;
using GameServerStandIn;
using TypeDefine;
using UnityEngine;
using Xunit;

// Shop, ads, real-money purchases, packages and their rewards, gamble, coupon and events, from the lobby.
public class ShopTests
{
    // Clicks the button named btn in the list cell that shows the label text.
    static void ClickIn(Session s, string text, string btn = "btn")
    {
        // Retries each frame for up to 10 seconds. For every active label showing the text, it
        // climbs from the label's parent. At each level it searches that subtree for a child named
        // btn.
        Assert.True(s.RunUntil(() =>
        {
            foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
            {
                if (label.text != text || !label.gameObject.activeInHierarchy)
                    continue;
                for (Transform cell = label.transform.parent; cell != null; cell = cell.parent)
                {
                    Transform b = Find(cell, btn);
                    if (b == null)
                        continue;
                    // The nearest ancestor that holds the button decides. If its collider is off,
                    // this label is given up rather than climbing to a wider ancestor, which could
                    // find another cell's button.
                    if (!b.GetComponent<Collider>().enabled)
                        break;
                    b.gameObject.SendMessage("OnClick");
                    return true;
                }
            }
            return false;
        }, 10f), "no '" + btn + "' by '" + text + "'; screen:\n" + s.Screen);
        // One more frame, as Session.Click takes, so the click's results start before the next
        // step.
        EngineLoop.Step();
    }

    /// <summary>
    /// Depth-first: each child is compared by name, then searched, before its next sibling; t
    /// itself is never compared, and the first match wins.
    /// </summary>
    static Transform Find(Transform t, string name)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform c = t.GetChild(i);
            Transform d = c.name == name ? c : Find(c, name);
            if (d != null)
                return d;
        }
        return null;
    }

    static KUser User { get { return KMy.Instance.User; } }

    static void SetServer(Session s, Action<Account> change)
    {
        lock (s.Server.Account)
            change(s.Server.Account);
    }

    static T FromServer<T>(Session s, Func<Account, T> read)
    {
        lock (s.Server.Account)
            return read(s.Server.Account);
    }

    static void OpenCoupon(Session s)
    {
        // The coupon button lives in the tool window, so that window must be open before "coupon"
        // can be found.
        s.Click("btn_tool");
        Assert.True(s.RunUntil(() => GameObject.Find("coupon") != null), s.Screen);
        GameObject.Find("coupon").transform.Find("btn").gameObject.SendMessage("OnClick");
        // The empty input showing on screen means the coupon window is ready for Type.
        s.WaitFor("[input: ]");
    }

    [Fact]
    public void ShopListsByPriceTabAndBuysWithDiamondsAndGoldIntoTheMail()
    {
        using (var s = new Session())
        {
            s.Login();
            int mails = FromServer(s, a => a.Mails.Count);
            s.Click("btn_shop");
            s.WaitFor("광고 보기");                  // AD tab first
            s.Click("2");                            // DIAMOND
            Assert.DoesNotContain("광고 보기", s.Screen);
            ClickIn(s, "귀환석");
            s.WaitFor("구매한 상품이 [FF9958]우편함[-]으로 지급되었습니다.");
            s.Click("btn_0");
            s.Click("3");                            // GOLD
            Assert.DoesNotContain("귀환석", s.Screen);
            ClickIn(s, "HP 포션");
            s.WaitFor("구매한 상품이 [FF9958]우편함[-]으로 지급되었습니다.");

            // 100 − 50 for 귀환석 and 10000 − 500 for the HP potion (the prices noted in the next
            // test).
            Assert.Equal(50, User.m_diamond);
            Assert.Equal(9500, User.m_gold);
            // Only mails added after the count at the start, in purchase order: the diamond item's
            // 900003, then the gold item's 900004.
            Assert.Equal(new[] { 900003, 900004 }, FromServer(s, a => a.Mails.Skip(mails).Select(m => m.Items[0].Index).ToArray()));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void TooLittleDiamondsOrGoldShowsTheMessageAndBuysNothing()
    {
        using (var s = new Session())
        {
            // Set before Login so the client signs in with balances below each price.
            SetServer(s, a => { a.Diamonds = 20; a.Gold = 400; });
            s.Login();
            int mails = FromServer(s, a => a.Mails.Count);
            s.Click("btn_shop");
            s.Click("2");
            ClickIn(s, "귀환석");                    // 50 diamonds
            s.WaitFor("다이아가 부족합니다.");
            s.Click("btn_0");
            s.Click("3");
            ClickIn(s, "HP 포션");                   // 500 gold
            s.WaitFor("골드가 부족합니다.");
            s.Click("btn_0");
            s.Click("btn_close");
            s.Click("btn_gamble");
            s.Click("1");                            // weapon gamble, 30 diamonds
            s.WaitFor("다이아가 부족합니다.");
            // Gives any late request a second to reach the server before its state is compared.
            s.Run(1f);

            Assert.Equal(mails, FromServer(s, a => a.Mails.Count));
            // Neither balance may move: the client refused all three purchases.
            Assert.Equal((20, 400), FromServer(s, a => (a.Diamonds, a.Gold)));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void AdItemPlaysTheAdAndPaysItsReward()
    {
        using (var s = new Session())
        {
            s.Login();
            s.Click("btn_shop");
            ClickIn(s, "무료 다이아");
            s.WaitFor("광고보기 보상 지급이 완료되었습니다.");
            // 100 at the start plus the ad's 5, read from the server's Account.
            Assert.Equal(105, FromServer(s, a => a.Diamonds));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // A cash item goes to billing: the unpaid answer stops at the client and nothing is given; only a paid store
    // answer goes on to the server's bill check.
    [Fact]
    public void OnlyAPaidStoreAnswerReachesTheBillCheck()
    {
        using (var s = new Session())
        {
            s.Login();
            int mails = FromServer(s, a => a.Mails.Count);
            s.Click("btn_shop");
            s.Click("1");                            // CASH
            ClickIn(s, "다이아 100개");
            // Two seconds for the unpaid answer; no message box and no new mail show that it
            // stopped at the client.
            s.Run(2f);
            Assert.DoesNotContain("MSG", s.Screen);
            Assert.Equal(mails, FromServer(s, a => a.Mails.Count));

            AndroidInAppPurchaseManager.SetPaidForTest("diamond_100");
            ClickIn(s, "다이아 100개");
            s.WaitFor("구매한 상품 지급에 실패하였습니다.");   // the stand-in server has no store to check the bill with
            // The failed bill check leaves the 100 diamonds as they were.
            Assert.Equal(100, FromServer(s, a => a.Diamonds));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void PackageShopListsPackagesAndACashPackageMeetsTheUnpaidAnswer()
    {
        using (var s = new Session())
        {
            s.Login();
            s.Click("btn_package");
            s.WaitFor("root package");
            Assert.Equal(6, s.Screen.Split('\n').Count(l => l.Contains("￦")));   // 7 sold, the attendance one owned
            // The first btn belongs to a cash package, so it meets the same unpaid answer as in
            // the shop.
            s.Click("btn");
            s.Run(2f);

            Assert.DoesNotContain("MSG", s.Screen);
            // Only the attendance package that the account already owned remains, on the server
            // and in the client's list.
            Assert.Equal(1, FromServer(s, a => a.Packages.Count));
            Assert.Single(KPackageManager.Instance.m_packageStatusInfos);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void OwnedPackageRewardsAreClaimedOnceTheirConditionIsMetAndOnceADay()
    {
        using (var s = new Session())
        {
            SetServer(s, a =>
            {
                a.Level = 5;
                // Levels is read at index 4 for level 5, so the exp sits at that level's value.
                a.Exp = s.Server.Data.Levels[4].Exp;
                a.TopFloor = 10;
                // LastReceived a day back keeps the daily limit from blocking today's claim.
                a.Packages.Add(new ServerPackage { Id = 777, Index = 1, LastReceived = DateTime.Now.AddDays(-1) });   // grow
                a.Packages.Add(new ServerPackage { Id = 778, Index = 5, LastReceived = DateTime.Now.AddDays(-1) });   // adventure king
            });
            s.Login();
            s.Click("btn_package_reward");
            foreach (string tab in new[] { "1", "5", "7" })
            {
                s.Click(tab);
                s.Click("btn");
                s.WaitFor("패키지 보상이 정상적으로 지급되었습니다.");
                s.Click("btn_0");
                Assert.Contains("수령완료", s.Screen);
                Assert.False(UIScreen.Click("btn"), "a second reward is open in tab " + tab + ":\n" + s.Screen);   // 10Lv, 20층, tomorrow's attendance
            }

            // This includes the attendance package the account already had, claimed in tab 7.
            Assert.All(FromServer(s, a => a.Packages.Select(p => p.ReceivedIndex).ToArray()), r => Assert.Equal(1, r));
            // 270: the starting 100 plus the three rewards claimed in tabs 1, 5 and 7.
            Assert.Equal(100 + 50 + 100 + 20, FromServer(s, a => a.Diamonds));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // The daily rewards look at dates: yesterday's claim opens the next day's reward, not the same one again.
    [Fact]
    public void YesterdaysClaimOpensTheNextDaysReward()
    {
        using (var s = new Session())
        {
            // The event record keeps its claim time as text in this format.
            string yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
            SetServer(s, a =>
            {
                // Packages[0] is the owned attendance package; index 1 marks day 1 as already
                // claimed.
                a.Packages[0].ReceivedIndex = 1;
                a.EventRewards.Add(new W2EventRecompenseInfo { m_eventId = 1, m_dayIndex = 1, m_recvTime = yesterday });
            });
            s.Login();
            s.Click("btn_package_reward");
            s.Click("7");
            ClickIn(s, "x 10");                      // day 2 is the first attendance row with a second item
            s.WaitFor("패키지 보상이 정상적으로 지급되었습니다.");
            s.Click("btn_0");
            s.Click("btn_close");
            s.Click("btn_event");
            // Day 1 was claimed yesterday, so tab 2 (day 2) is the one open today.
            s.Click("2");
            s.WaitFor("이벤트 보상이 [FF9958]우편함[-]으로 지급되었습니다.");

            Assert.Equal(2, FromServer(s, a => a.Packages[0].ReceivedIndex));
            Assert.Equal(2, FromServer(s, a => a.EventRewards.Count));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void GambleGivesARandomItemShownWithItsEffect()
    {
        using (var s = new Session())
        {
            s.Login();
            int stored = FromServer(s, a => a.Storage.Count);
            s.Click("btn_gamble");
            s.WaitFor("무기 뽑기");
            s.Click("1");
            // The effect object appears while the gamble plays, before the item window opens.
            Assert.True(s.RunUntil(() => GameObject.Find("enchant_fx") != null), "no effect:\n" + s.Screen);
            s.WaitFor("root item");

            // The gambled item is the newest entry in the server's storage.
            ServerItem got = FromServer(s, a => a.Storage.Last());
            Assert.Equal(stored + 1, FromServer(s, a => a.Storage.Count));
            Assert.Equal(eITEM_CATEGORY.WEAPON, KDataManager.Instance.GetItemData(got.Index).m_category);
            Assert.Contains(KDataManager.Instance.GetItemData(got.Index).m_name, s.Screen);
            Assert.NotNull(User.GetItemByItemID(got.Id));
            // 100 minus the 30 the weapon gamble costs.
            Assert.Equal(70, User.m_diamond);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void CouponSendsTheCodeAndShowsEachAnswersMessage()
    {
        using (var s = new Session())
        {
            s.Login();
            int mails = FromServer(s, a => a.Mails.Count);
            foreach (var (code, message) in new[]
            {
                ("3-abc", "쿠폰 보상이 [FF9958]우편함[-]으로 지급되었습니다."),
                ("3-abc", "이미 사용한 쿠폰입니다."),     // the same code again
                ("3-xyz", "이미 사용한 쿠폰입니다."),     // another code of the same coupon
                ("nothing", "존재하지 않는 쿠폰입니다."),
            })
            {
                OpenCoupon(s);
                s.Type("input", code);
                s.Click("btn_0");
                s.WaitFor(message);
                s.Click("btn_0");
                // The setting window is closed each round, so OpenCoupon can open it again from
                // btn_tool.
                s.Click("btn_close");                // the setting window
            }
            // Only the first answer mails a reward: one new mail over four tries.
            Assert.Equal(mails + 1, FromServer(s, a => a.Mails.Count));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void EventWindowListsEventsAndADaysRewardIsClaimedOnce()
    {
        using (var s = new Session())
        {
            s.Login();
            int mails = FromServer(s, a => a.Mails.Count);
            s.Click("btn_event");
            s.WaitFor("출석 이벤트");
            Assert.Contains("7일차", s.Screen);
            s.Click("1");
            s.WaitFor("이벤트 보상이 [FF9958]우편함[-]으로 지급되었습니다.");
            s.Click("btn_0");

            Assert.Contains("수령완료", s.Screen);
            // Day 2 must not open on the same day that day 1 was claimed.
            Assert.False(UIScreen.Click("2"), "day 2 is open on the same day:\n" + s.Screen);
            Assert.Equal(mails + 1, FromServer(s, a => a.Mails.Count));
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
