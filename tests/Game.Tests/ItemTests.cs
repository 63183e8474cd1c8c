using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// Character window, warehouse, item window, bag (inventory) and mastery jobs from the lobby.
public class ItemTests
{
    // Items put on the server's account before login (the bag is only filled by floors otherwise).
    static ServerItem Give(Session session, List<ServerItem> where, int index, int count = 1)
    {
        // The item is built from the server's item data with the given count and appended to
        // whichever list is passed (Storage or Bag). The returned ServerItem's Id is what later
        // lookups match against the client's m_ID.
        Account a = session.Server.Account;
        lock (a)
        {
            ServerItem item = a.NewItem(session.Server.Data.GetItem(index), count);
            where.Add(item);
            return item;
        }
    }

    // The shown item cells under warehouse_slots, bag_slots or equips, slot by slot.
    static List<KItemButton> Cells(string slots)
    {
        // Cells come in the order GetComponentsInChildren yields them, so index 0 is the first
        // shown slot.
        var cells = new List<KItemButton>();
        foreach (KItemButton cell in GameObject.Find(slots).GetComponentsInChildren<KItemButton>())
            cells.Add(cell);
        return cells;
    }

    static List<KItem> Shown(string slots)
    {
        // Same order as Cells, so positions line up with the cells.
        return Cells(slots).ConvertAll(c => c.m_item);
    }

    // The name to click for the cell showing a matching item, e.g. "warehouse_slots/3/cell_item(Clone)".
    static string Cell(string slots, Predicate<KItem> match)
    {
        // Only the first matching cell is used. With none, the assert fails and prints the drawn
        // screen instead of letting the next line dereference null.
        KItemButton cell = Cells(slots).Find(c => match(c.m_item));
        Assert.True(cell != null, "no such item in " + slots + "; screen:\n" + UIScreen.Draw());
        return slots + "/" + cell.transform.parent.name + "/" + cell.name;
    }

    static string Stat(string name)
    {
        // The first row whose text label equals name wins. The value comes back as displayed text,
        // thousands separators included, and null means no row has that label.
        foreach (Transform row in GameObject.Find("ability_grid").transform)
        {
            if (row.Find("text").GetComponent<UILabel>().text == name)
                return row.Find("value").GetComponent<UILabel>().text;
        }
        return null;
    }

    // Lobby → character window, past its first-visit help.
    static void OpenCharacter(Session session)
    {
        session.Click("btn_character");
        // The wait makes sure the help is up before btn_close is clicked, so the click closes the
        // help.
        session.WaitFor("보관함의 아이템을 눌러 장착합니다.");
        session.Click("btn_close");
    }

    static void Ok(Session session, string message)
    {
        // The message box is dismissed with its first button, btn_0.
        session.WaitFor(message);
        session.Click("btn_0");
    }

    [Fact]
    public void CharacterWindowShowsEquipmentSortsByTabAndSwitchesPages()
    {
        using (var session = new Session())
        {
            // 48 slots give two pages of 24, the page sizes checked below.
            lock (session.Server.Account)
                session.Server.Account.StorageSlots = 48;
            // Together with the starting items these 20 make the 30 of 48 shown.
            for (int i = 0; i < 20; i++)
                Give(session, session.Server.Account.Storage, 200001);
            session.Login("hero");
            OpenCharacter(session);

            // Slot 0 of equips is the weapon. 100001 is the weapon equipped at the start, which
            // the next test swaps out.
            Assert.Equal(100001, Shown("equips")[0].m_index);
            Assert.Contains("30/48", session.Screen);
            Assert.Equal(eITEM_CATEGORY.WEAPON, Shown("warehouse_slots")[0].GetCategory());

            session.Click("WEAR");
            // A full page is 24 cells, and at least its first 21 are armour once the WEAR tab
            // sorts them first.
            List<KItem> page1 = Shown("warehouse_slots");
            Assert.Equal(24, page1.Count);
            Assert.True(page1.GetRange(0, 21).TrueForAll(i => i.GetCategory() == eITEM_CATEGORY.WEAR));

            session.Click("pos_tab_slot/2");
            // Page 2 holds the remaining 30 - 24 = 6 items, and its last is a weapon. So the tab
            // reorders the whole storage rather than filtering it.
            List<KItem> page2 = Shown("warehouse_slots");
            Assert.Equal(6, page2.Count);
            Assert.Equal(eITEM_CATEGORY.WEAPON, page2[5].GetCategory()); // the weapons come last from the armour tab
            session.Click("pos_tab_slot/1");
            Assert.Equal(24, Shown("warehouse_slots").Count);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void EquipFromItemWindowSwapsWeaponAndChangesStats()
    {
        using (var session = new Session())
        {
            // Given before Login so the client loads the sword with the account.
            ServerItem sword = Give(session, session.Server.Account.Storage, 100002);
            session.Login("hero");
            OpenCharacter(session);
            // Separators are stripped before parsing, e.g. "1,234" becomes 1234.
            int dps = int.Parse(Stat("전투력").Replace(",", ""));

            session.Click(Cell("warehouse_slots", i => i.m_ID == sword.Id));
            session.WaitFor("착용시 능력 변화:");
            // The change is printed as a signed number, optionally preceded by a bracketed hex
            // tag. Group 1 captures only the signed number, e.g. "+57".
            int gain = int.Parse(Regex.Match(session.Screen, @"전투력  (?:\[[0-9A-F]+\])?([+-]\d+)").Groups[1].Value);
            session.Click("window1/btn_1"); // 장착
            // The item window closing is what the test takes as the equip having finished.
            Assert.True(session.RunUntil(() => !session.Shows("root item")), session.Screen);

            Assert.Equal(sword.Id, Shown("equips")[0].m_ID);
            Assert.Contains(Shown("warehouse_slots"), i => i.m_index == 100001);
            // The shown power must move by exactly the gain the item window previewed.
            Assert.Equal(dps + gain, int.Parse(Stat("전투력").Replace(",", "")));
            lock (session.Server.Account)
            {
                // The server account agrees with the client: sword in the weapon slot, the old
                // weapon back in Storage.
                Assert.Equal(sword.Id, session.Server.Account.Equipped[eITEM_SLOT.WEAPON].Id);
                Assert.Contains(session.Server.Account.Storage, i => i.Index == 100001);
            }
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void IdentifyWithScrollThenOpenRandomBox()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            lock (a)
                a.Storage.Add(a.NewBox()); // a second box: each is an entry of its own
            session.Login("hero");
            OpenCharacter(session);
            // The second box appears as a cell of its own rather than raising a stack count.
            Assert.Equal(2, Shown("warehouse_slots").FindAll(i => i.m_index == 8).Count);

            // Index 8 entries are left out, so the item clicked is a hidden piece of equipment,
            // not a box.
            KItem hidden = Shown("warehouse_slots").Find(i => !i.m_identify && i.m_index != 8);
            Assert.Empty(hidden.m_options);     // an unidentified item shows no options
            session.Click(Cell("warehouse_slots", i => i.m_ID == hidden.m_ID));
            session.Click("btn_1"); // 아이템을 감정하시겠습니까? → OK
            // The identified item window shows its level text, which the test uses as the cue that
            // identification is done.
            session.WaitFor("레벨");
            lock (a)
            {
                // After one identify, every stored entry except boxes is identified, and both
                // server and client report 4 scrolls.
                Assert.True(a.Storage.TrueForAll(i => i.Identified || i.Index == Account.RandomBox));
                Assert.Equal(4, a.CountOf(Account.IdentifyScroll));
            }
            Assert.Equal(4, KMy.Instance.User.GetItemByItemIndex(Account.IdentifyScroll).m_count);
            session.Click("btn_close");

            int gold, diamonds;
            var counts = new Dictionary<int, int>();
            lock (a)
            {
                gold = a.Gold;
                diamonds = a.Diamonds;
                // The snapshot is keyed by item index. If an index has several entries, only the
                // last one's count is kept.
                a.Storage.ForEach(i => counts[i.Index] = i.Count);
            }
            // Clicking a box opens it straight away; the reward window (root item) is the cue.
            session.Click(Cell("warehouse_slots", i => i.m_index == 8));
            Assert.True(session.RunUntil(() => session.Shows("root item")), session.Screen);
            int index = 0, count = 0;
            lock (a)
            {
                // One box is left, so opening consumed exactly one of the two.
                Assert.Single(a.Storage, i => i.Index == Account.RandomBox);
                // The reward is found by difference. Gold is checked first, then diamonds, else
                // the first stack that is new or changed. For example, gold going from 10000 to
                // 10500 gives GoldItem with count 500.
                if (a.Gold != gold) { index = Account.GoldItem; count = a.Gold - gold; }
                else if (a.Diamonds != diamonds) { index = Account.DiamondItem; count = a.Diamonds - diamonds; }
                else
                {
                    ServerItem got = a.Storage.Find(i => !counts.ContainsKey(i.Index) || counts[i.Index] != i.Count);
                    index = got.Index;
                    // For an index already held this is the increase; for a new index it is the
                    // whole stack.
                    count = got.Count - (counts.ContainsKey(got.Index) ? counts[got.Index] : 0);
                }
            }
            // The reward window must name the item and show "X" plus the count.
            Assert.Contains(KDataManager.Instance.GetItemData(index).m_name, session.Screen);
            Assert.Contains("X " + count, session.Screen);
            // The client also keeps exactly one box.
            Assert.Single(KMy.Instance.User.m_warehouse, i => i.m_index == 8);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // Scrolls for two of three: the chain stops with the code's message; a single identify without a scroll too.
    [Fact]
    public void IdentifyingBySelectionStopsWhenScrollsRunOut()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            lock (a)
            {
                // Two scrolls against the three unidentified items.
                a.FindStack(Account.IdentifyScroll).Count = 2;
                for (int i = 0; i < 2; i++)
                {
                    ServerItem hidden = a.NewItem(session.Server.Data.GetItem(200002), 1);
                    // Identified is cleared so these two count as hidden pieces.
                    hidden.Identified = false;
                    a.Storage.Add(hidden);
                }
            }
            session.Login("hero");
            OpenCharacter(session);

            // In identify mode clicks select cells instead of opening the item window; the second
            // tgl_identify click runs the chain.
            session.Click("tgl_identify");
            foreach (KItemButton cell in Cells("warehouse_slots"))
            {
                // Boxes are skipped, so only the unidentified equipment is selected.
                if (!cell.m_item.m_identify && cell.m_item.m_index != 8)
                    session.Click("warehouse_slots/" + cell.transform.parent.name + "/" + cell.name);
            }
            session.Click("tgl_identify");
            Ok(session, "감정서가 부족합니다.");
            lock (a)
            {
                // Two are identified and one is left, with no scrolls on the server. The client
                // drops the scroll entry entirely (null) rather than keeping a zero count.
                Assert.Equal(1, a.Storage.FindAll(i => !i.Identified && i.Index != Account.RandomBox).Count);
                Assert.Equal(0, a.CountOf(Account.IdentifyScroll));
            }
            Assert.Null(KMy.Instance.User.GetItemByItemIndex(Account.IdentifyScroll));

            // A single identify of the leftover item with no scroll gives the same message.
            session.Click(Cell("warehouse_slots", i => !i.m_identify && i.m_index != 8));
            Ok(session, "감정서가 부족합니다.");
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // Sell, decompose and refine one item from the item window; refining is refused for gold or an uncleared floor.
    [Fact]
    public void ItemWindowSellsExtractsAndRefines()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            lock (a)
            {
                // The floor and gold limits the two refused refines below depend on.
                a.TopFloor = 5;
                a.Gold = 5000;
            }
            ServerItem sold = Give(session, a.Storage, 200003);
            ServerItem broken = Give(session, a.Storage, 200004);
            ServerItem high = Give(session, a.Storage, 300002);
            ServerItem dear = Give(session, a.Storage, 300003);
            lock (a)
            {
                // Origin is set so that refining high is refused by the floor rule and refining
                // dear by the gold rule, as the messages below show.
                high.Origin = 5;
                dear.Origin = 60;
            }
            session.Login("hero");
            OpenCharacter(session);

            session.Click(Cell("warehouse_slots", i => i.m_ID == sold.Id));
            session.Click("window1/btn_2"); // 판매: the server pays the item level's price, 100
            // 5000 + 100 = 5,100 shown after the sale.
            session.WaitFor("5,100");
            Assert.DoesNotContain(Shown("warehouse_slots"), i => i.m_ID == sold.Id);

            session.Click(Cell("warehouse_slots", i => i.m_ID == broken.Id));
            session.Click("window1/btn_4"); // 분해
            Ok(session, "강화석을 획득 했습니다.");
            // Decomposing yields enchant stones; the stone count reaches 11 here, as after the
            // single decompose in the next tests.
            Assert.Equal(11, KMy.Instance.User.GetEnchantStoneCount());

            // The refine window for the equipped weapon is opened and closed without refining, so
            // its level stays 1 (checked at the end).
            session.Click("equips/0/cell_item(Clone)");
            session.Click("btn_3"); // 제련
            session.WaitFor("2 레벨");
            session.WaitFor("5,000");
            session.Click("btn_close");

            session.Click(Cell("warehouse_slots", i => i.m_ID == high.Id));
            session.Click("window1/btn_3");
            Ok(session, "클리어 한 층 이상은 강화 할 수 없습니다.");
            session.Click("btn_close");
            session.Click(Cell("warehouse_slots", i => i.m_ID == dear.Id));
            session.Click("window1/btn_3");
            Ok(session, "골드가 부족합니다.");

            lock (a)
            {
                Assert.Equal(5000, a.Gold);
                Assert.Null(a.FindStorage(sold.Id));
                Assert.Null(a.FindStorage(broken.Id));
                Assert.Equal(1, a.Equipped[eITEM_SLOT.WEAPON].Level);
                // Neither refusal changed a level.
                Assert.Equal(0, high.Level + dear.Level);
            }
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // Sell mode takes at most 20 items (the 21st is refused with the code's message), consumables stay blocked.
    [Fact]
    public void WarehouseSelectionSellsAtMostTwentyThenExtracts()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            // 48 slots so storage is not the limit here.
            lock (a)
                a.StorageSlots = 48;
            // With the starting items there are 21 non-consumables, since exactly one is left
            // after 20 are sold.
            for (int i = 0; i < 18; i++)
                Give(session, a.Storage, 200001);
            session.Login("hero");
            OpenCharacter(session);

            session.Click("tgl_sell");
            foreach (KItemButton cell in Cells("warehouse_slots"))
            {
                // Consumables are never clicked. The click on the 21st non-consumable brings up
                // the limit message.
                if (cell.m_item.m_type != eITEM_TYPE.CONSUMABLE)
                    session.Click("warehouse_slots/" + cell.transform.parent.name + "/" + cell.name);
            }
            Ok(session, "선택은 20개로 제한됩니다.");
            // The second toggle click sells the 20 selected.
            session.Click("tgl_sell");
            session.WaitFor("12,000");
            lock (a)
                Assert.Equal(1, a.Storage.FindAll(i => i.Type != eITEM_TYPE.CONSUMABLE).Count);

            // Extract mode takes the one non-consumable the sale left.
            session.Click("tgl_extract");
            session.Click(Cell("warehouse_slots", i => i.m_type != eITEM_TYPE.CONSUMABLE));
            session.Click("tgl_extract");
            Ok(session, "강화석을 획득 했습니다.");
            lock (a)
            {
                Assert.Empty(a.Storage.FindAll(i => i.Type != eITEM_TYPE.CONSUMABLE));
                Assert.Equal(11, a.CountOf(Account.EnchantStone));
                // Only consumable entries remain, 7 of them, and the client's warehouse matches.
                Assert.Equal(7, a.Storage.Count);
            }
            Assert.Equal(7, KMy.Instance.User.m_warehouse.Count);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // The bag (opened in town when it holds items): selected items are sold or decomposed, consumables are left.
    [Fact]
    public void BagSelectionSellsAndExtractsButKeepsConsumables()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            ServerItem sword = Give(session, a.Bag, 100002);
            ServerItem armour = Give(session, a.Bag, 200001);
            ServerItem potion = Give(session, a.Bag, Account.HpPotion, 3);
            session.Login("hero");
            session.WaitFor("던전에서 주운 아이템은 소지품에 들어갑니다."); // the bag's first-visit help
            session.Click("btn_close");

            session.Click("btn_cell");
            // Selling with nothing selected is refused with this message.
            Ok(session, "선택된 아이템이 없습니다.");
            session.Click(Cell("bag_slots", i => i.m_ID == sword.Id));
            // The potion is clicked as well, yet it stays in the bag (checked below), so
            // consumables are not sold.
            session.Click(Cell("bag_slots", i => i.m_ID == potion.Id));
            session.Click("btn_cell");
            session.WaitFor("선택된 아이템을 정말 팔겠습니까?");
            session.Click("btn_1");
            session.WaitFor("10,100");
            session.Click(Cell("bag_slots", i => i.m_ID == armour.Id));
            session.Click("btn_extract");
            session.WaitFor("선택된 아이템을 정말 분해 하시겠습니까?");
            session.Click("btn_1");
            Ok(session, "강화석을 획득 했습니다.");

            // "1/12" means only the potion stack is left out of 12 bag slots.
            Assert.Contains("1/12", session.Screen);
            Assert.Equal(potion.Id, Shown("bag_slots")[0].m_ID);
            lock (a)
            {
                // The bag's single entry must equal the potion object Give returned.
                Assert.Equal(new List<ServerItem> { potion }, a.Bag);
                Assert.Equal(11, a.CountOf(Account.EnchantStone));
            }
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // Bag → warehouse, the player's way: floors fought until the champion falls on one after the first, the resurrection
    // refused; the town opens the bag with the earlier floors' items. Refused while the free slots are fewer than the
    // selection, then when none are left.
    [Fact]
    public void BagItemsBroughtHomeByDeathMoveToWarehouseUntilItIsFull()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            // Storage is filled to two short of its slots, so exactly two bag items fit.
            while (a.Storage.Count < a.StorageSlots - 2)
                Give(session, a.Storage, 200001);
            session.Login("hero");
            DungeonTests.EnterFloor(session);
            KChampionInfo info = KMy.Instance.ChampInfo;
            // Floors are fought until the champion dies on one past floor 1, so the bag holds
            // items from earlier floors.
            Assert.True(session.RunUntil(() => KGameManager.Instance.CurrentState == eGAME_STATE.FLOOR_DIE && info.m_floorNumber > 1, 900f), session.Screen);
            session.WaitFor("부활 하시겠습니까?");
            session.Click("btn_2");
            session.WaitFor("던전에서 주운 아이템은 소지품에 들어갑니다.", 60f); // the bag opens in town, with its first-visit help
            session.Click("btn_close");

            List<ulong> bag;
            lock (a)
                bag = a.Bag.ConvertAll(i => i.Id);
            // At least 3 items, so selecting all exceeds the 2 free slots.
            Assert.True(bag.Count >= 3, "bag: " + bag.Count);
            Assert.Equal(new HashSet<ulong>(bag), new HashSet<ulong>(Shown("bag_slots").ConvertAll(i => i.m_ID)));

            session.Click("btn_select_all");
            session.Click("btn_put_warehouse");
            // The shortfall is the bag count less the 2 free slots, e.g. 5 items give "3개 부족".
            Ok(session, "보관함 슬롯이 " + (bag.Count - 2) + "개 부족합니다.");
            session.Click("btn_select_all");   // none selected again
            // Two non-consumables fill exactly the 2 free slots.
            List<KItem> two = Shown("bag_slots").FindAll(i => i.m_type != eITEM_TYPE.CONSUMABLE).GetRange(0, 2);
            two.ForEach(item => session.Click(Cell("bag_slots", i => i.m_ID == item.m_ID)));
            session.Click("btn_put_warehouse");
            // The bag count drops by the two moved.
            session.WaitFor((bag.Count - 2) + "/12");
            // Any remaining item is now refused because the warehouse is full.
            session.Click(Cell("bag_slots", i => true));
            session.Click("btn_put_warehouse");
            Ok(session, "보관함이 가득 차서 더이상 옮길 수 없습니다.");

            // 24 entries: two short of the slots plus the two moved means StorageSlots was 24.
            Assert.Equal(24, KMy.Instance.User.m_warehouse.Count);
            lock (a)
            {
                Assert.Equal(bag.Count - 2, a.Bag.Count);
                Assert.Equal(24, a.Storage.Count);
                two.ForEach(item => Assert.NotNull(a.FindStorage(item.m_ID)));
            }
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // A warehouse page (100 diamonds) and a bag slot (50), then both refused with the code's messages.
    [Fact]
    public void WarehousePageAndBagSlotAreBoughtWithDiamonds()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            // 150 diamonds = 100 for the page + 50 for the bag slot, leaving 0.
            lock (a)
                a.Diamonds = 150;
            session.Login("hero");
            OpenCharacter(session);

            session.Click("buy/1");
            session.WaitFor("보관함을 확장 하시겠습니까?");
            session.Click("btn_1");
            // The click is retried until tab 2 exists, i.e. the bought page shows.
            Assert.True(session.RunUntil(() => UIScreen.Click("pos_tab_slot/2")), session.Screen);

            session.Click("btn_bag");
            session.WaitFor("던전에서 주운 아이템은 소지품에 들어갑니다.");
            session.Click("btn_close");
            session.Click("btn_buy");
            session.WaitFor("소지품 슬롯을 확장 하시겠습니까?");
            session.Click("btn_1");
            // One purchase takes the empty bag from the 12 slots seen in the bag tests to 18.
            session.WaitFor("0/18");
            session.Click("btn_buy"); // the next slot costs 100
            session.Click("btn_1");
            Ok(session, "다이아가 부족합니다.");
            session.Click("btn_close");

            session.Click("buy/2"); // the third page costs 200
            session.Click("btn_1");
            Ok(session, "재화가 부족합니다.");

            lock (a)
            {
                Assert.Equal(0, a.Diamonds);
                // 24 + 24 = 48 after one page.
                Assert.Equal(48, a.StorageSlots);
                Assert.Equal(18, a.BagSlots);
            }
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // Weapon mastery up twice for gold and enchant stones; refused at the hero's level, and when gold is short.
    [Fact]
    public void MasteryEnchantRaisesLevelUntilHeroLevelOrCurrencyRunsOut()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            lock (a)
            {
                // Level 3 caps weapon mastery at 3.
                a.Level = 3;
                a.Exp = 500;
                // 1500 = 500 + 1000 for the two weapon steps, leaving nothing for armour.
                a.Gold = 1500;
            }
            session.Login("hero");
            OpenCharacter(session);
            session.Click("btn_mastery");
            session.WaitFor("무기 마스터리 : Level 1");

            session.Click("btn_enchant"); // 500 gold, 1 stone
            session.WaitFor("무기 마스터리 : Level 2");
            session.Click("btn_enchant"); // 1000 gold, 2 stones
            session.WaitFor("무기 마스터리 : Level 3");
            session.Click("btn_enchant");
            Ok(session, "캐릭터 레벨 이상은 강화 할 수 없습니다.");
            session.Click("WEAR");
            session.WaitFor("방어구 마스터리 : Level 1");
            session.Click("btn_enchant");
            Ok(session, "재화가 부족합니다.");

            session.Click("btn_close");
            lock (a)
            {
                Assert.Equal(3, a.EnchantLevel(eITEM_CATEGORY.WEAPON));
                Assert.Equal(1, a.EnchantLevel(eITEM_CATEGORY.WEAR));
                Assert.Equal(0, a.Gold);
                // 7 = the starting stones less 1 + 2, so the account starts with 10.
                Assert.Equal(7, a.CountOf(Account.EnchantStone));
            }
            // The character window's weapon_master label shows the new level.
            Assert.Equal("3", GameObject.Find("weapon_master").GetComponent<UILabel>().text);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
