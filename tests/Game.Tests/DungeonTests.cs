using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The dungeon: the floor list, a floor fought to its clear, death and resurrection, the way back to town;
// and the rules the fight rests on (damage, auto potions, level-up, pickups).
public class DungeonTests
{
    static KChampion Champ { get { return KMonoSingletonGeneratable<KActorManager>.Instance.Chamion; } }
    static KChampionInfo Info { get { return KMonoSingletonGeneratable<KMy>.Instance.ChampInfo; } }
    static KUser User { get { return KMonoSingletonGeneratable<KMy>.Instance.User; } }
    static eGAME_STATE GameState { get { return KMonoSingletonGeneratable<KGameManager>.Instance.CurrentState; } }
    static eSCENE_TYPE Scene { get { return KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType(); } }

    // The battle button, the floor list's enter button, the floor: the first visit's help (it pauses) is closed.
    internal static void EnterFloor(Session session, string pick = null)
    {
        session.Click("btn_battle");
        session.WaitFor("root dungeon");
        // A floor-list button picked before entering, e.g. btn_next_section to reach floor 10.
        if (pick != null)
            session.Click(pick);
        session.Click("btn_enter");
        Assert.True(session.RunUntil(() => Scene == eSCENE_TYPE.GAME && KMonoSingletonGeneratable<KGUI>.Instance.GameWindow != null, 30f), "no floor; screen:\n" + session.Screen);
        session.WaitFor("root help");
        session.Click("btn_close");
        Assert.True(session.RunUntil(() => GameState == eGAME_STATE.FLOOR_PLAY, 30f), "the floor never started; screen:\n" + session.Screen);
    }

    // A bag carried into town opens the inventory (KLobbyScene); it is closed with the help.
    static void CloseTownWindows(Session session)
    {
        // Clicks until neither window shows; with none open, no click is made.
        while (session.Shows("root help") || session.Shows("root inventory"))
            session.Click("btn_close");
    }

    static void BackInTown(Session session)
    {
        Assert.True(session.RunUntil(() => Scene == eSCENE_TYPE.LOBBY && KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null, 30f), "not back in town; screen:\n" + session.Screen);
        // One more second (30 frames) so the town's start-up runs before the checks.
        session.Run(1f);
    }

    // Items the server puts in an account before login (e.g. a travel bag carried from earlier floors).
    static void Put(Session session, System.Collections.Generic.List<ServerItem> where, int index, int count)
    {
        // One item of count 1 per loop, so count gives that many entries.
        for (int i = 0; i < count; i++)
            where.Add(session.Server.Account.NewItem(session.Server.Data.GetItem(index), 1));
    }

    [Fact]
    public void BattleButtonOpensFloorListAndPortalTakesChampionToFloor()
    {
        using (var session = new Session())
        {
            session.Login("hero");
            EnterFloor(session);

            string hud = session.Screen;
            Assert.Contains("root game", hud);
            Assert.Contains("1층", hud);
            Assert.Contains("Lv 1", hud);
            Assert.Contains("[btn_portal]", hud);
            Assert.Equal(1, Info.m_floorNumber);
            // The account is only read or written under its lock in these tests.
            lock (session.Server.Account)
                Assert.Equal(1, session.Server.Account.CurrentFloor);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void EntryWithoutPortalOrWarpStoneGivesTheMessagesAndStaysInTown()
    {
        using (var session = new Session())
        {
            lock (session.Server.Account)
            {
                // With no stone of either kind, every entry has to be refused.
                session.Server.Account.Storage.RemoveAll(i => i.Index == Account.PortalStone || i.Index == Account.WarpStone);
                // TopFloor 1 makes floor 2 selectable, the one that needs a warp stone.
                session.Server.Account.TopFloor = 1;
            }
            session.Login("hero");
            session.Click("btn_battle");

            session.Click("btn_next");
            Assert.Contains("2층", session.Screen);
            session.Click("btn_enter");
            session.WaitFor("해당 층으로 이동하려면 워프석이 필요합니다.");
            // btn_0 closes the warp-stone message; the list stays open.
            session.Click("btn_0");

            session.Click("btn_prev");
            session.Click("btn_enter");
            session.WaitFor("던전 입장시 귀환석이 필요합니다.");
            session.Click("btn_0");     // to the shop, where the stones are sold
            session.WaitFor("root shop");
            Assert.DoesNotContain("root dungeon", session.Screen);

            Assert.Equal(eSCENE_TYPE.LOBBY, Scene);
            lock (session.Server.Account)
                Assert.Equal(0, session.Server.Account.CurrentFloor);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void FloorIsFoughtToItsClearReportedAndNextFloorStarts()
    {
        using (var session = new Session())
        {
            lock (session.Server.Account)
            {
                // two pieces of the guardian set: the set's 2-piece option (USE_MP_REDUCE 10 %) on the champion
                Account a = session.Server.Account;
                a.Equipped[eITEM_SLOT.WEAPON] = a.NewItem(session.Server.Data.GetItem(100003), 1);
                a.Equipped[eITEM_SLOT.ARMOR] = a.NewItem(session.Server.Data.GetItem(200005), 1);
                a.Equipped[eITEM_SLOT.WEAPON].Options.Clear();     // no item options: the set's alone
                a.Equipped[eITEM_SLOT.ARMOR].Options.Clear();
            }
            session.Login("hero");
            EnterFloor(session);
            Assert.Equal(10f, Champ.Ablility.m_useMpRatio);
            // The auto HP potion buff is on the champion from the floor's start.
            Assert.Contains(Champ.AgentBuff.GetBuffs(), b => b is KBuffAutoHpPotion);

            // Each flag is ORed in every frame, since the states may last only a moment; all must
            // have happened by the clear.
            bool whirlwind = false, hit = false, picked = false, levelled = false;
            Assert.True(session.RunUntil(() =>
            {
                whirlwind |= Champ.CurrentState == eUNIT_STATE.SKILL;
                hit |= Champ.Ablility.m_HP < Champ.Ablility.m_maxHP;
                picked |= Info.m_floorInventory.Count > 0 && Info.m_getGold > 0;
                levelled |= Info.m_level > 1;
                // 240 s is 7200 frames for the whole of floor 1.
                return Info.m_floorNumber == 2 && GameState == eGAME_STATE.FLOOR_PLAY;
            }, 240f), "floor 1 never cleared; screen:\n" + session.Screen);
            Assert.True(whirlwind && hit && picked && levelled);
            Assert.Contains("2층", session.Screen);

            lock (session.Server.Account)
            {
                Account a = session.Server.Account;
                Assert.Equal(1, a.TopFloor);                 // END_FLOOR reported floor 1
                Assert.Equal(10, a.MonsterKills);            // MAP: floor 1 has 10 monsters
                Assert.True(a.Gold > 10000);
                // The server's bag and the client's inventory must agree after the floor report.
                Assert.Equal(Info.m_inventory.Count, a.Bag.Count);
                Assert.Equal(Info.m_level, a.Level);
            }
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void ChampionFallsIsResurrectedThenFallsAndGoesToTownWithBagKept()
    {
        using (var session = new Session())
        {
            lock (session.Server.Account)
            {
                // TopFloor 9 lets the floor list reach floor 10.
                session.Server.Account.TopFloor = 9;
                Put(session, session.Server.Account.Bag, 300001, 1);    // carried from earlier floors
            }
            session.Login("hero");
            // The carried bag opens the inventory at login; it must be closed before the battle
            // button.
            CloseTownWindows(session);
            Assert.Single(Info.m_inventory);
            EnterFloor(session, "btn_next_section");    // floor 10: far too strong for a level 1 champion
            Assert.Equal(10, Info.m_floorNumber);

            Assert.True(session.RunUntil(() => GameState == eGAME_STATE.FLOOR_DIE, 120f));
            session.WaitFor("부활 하시겠습니까?");
            // btn_1 accepts the resurrection.
            session.Click("btn_1");
            Assert.True(session.RunUntil(() => Champ.CurrentState == eUNIT_STATE.RESURRECTION, 10f));
            Assert.Equal(Champ.Ablility.m_maxHP, Champ.Ablility.m_HP);
            // The resurrected champion is invincible at first, so the floor goes on before the
            // second fall.
            Assert.True(Champ.Invincible);
            Assert.True(session.RunUntil(() => GameState == eGAME_STATE.FLOOR_PLAY, 10f));

            Assert.True(session.RunUntil(() => GameState == eGAME_STATE.FLOOR_DIE, 120f));
            session.WaitFor("부활 하시겠습니까?");
            // btn_2 declines, which takes the champion to town.
            session.Click("btn_2");
            BackInTown(session);

            // nothing of the fatal floor is stored; the bag carried from earlier floors comes back and opens in town
            lock (session.Server.Account)
            {
                Account a = session.Server.Account;
                Assert.Equal(0, a.CurrentFloor);
                Assert.Single(a.Bag, i => i.Index == 300001);
                Assert.DoesNotContain(a.Storage, i => i.Index == 300001);
            }
            Assert.Single(Info.m_inventory, i => i.m_index == 300001);
            session.WaitFor("root inventory");
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void PortalButtonCastsAndReturnsToTownWithBagInWarehouse()
    {
        using (var session = new Session())
        {
            session.Login("hero");
            EnterFloor(session);
            // a hit breaks the cast (KChampion.SetDamage): cast with no monster left to hit and no gold left to pick up
            KActorManager actors = KMonoSingletonGeneratable<KActorManager>.Instance;
            // Waits too for something in the floor's list, so the return has an item to store.
            Assert.True(session.RunUntil(() => Info.m_floorInventory.Count > 0 && actors.IsAllDieEnemy() && actors.m_dropMoneys.Count == 0, 120f));
            int stored;
            lock (session.Server.Account)
                stored = session.Server.Account.Storage.Count;

            session.Click("btn_bag");
            session.WaitFor("root bag");
            // The bag window shows the gold picked up on this floor.
            Assert.Contains(Info.m_pickupGold.ToString(), session.Screen);
            session.Click("btn_close");
            session.Click("btn_portal");
            Assert.Equal(eUNIT_STATE.RETURN, Champ.CurrentState);
            BackInTown(session);

            lock (session.Server.Account)
            {
                Account a = session.Server.Account;
                Assert.True(a.Storage.Count > stored);
                Assert.Equal(a.Storage.Count, User.m_warehouse.Count);
                Assert.Equal(9, a.CountOf(Account.PortalStone));
                // The portal remembers floor 1.
                Assert.Equal(1, a.PortalFloor);
            }
            // The floor's bag went to the warehouse, so nothing is left in the inventory.
            Assert.Empty(Info.m_inventory);
            Assert.Equal(9, User.GetPortalCount());
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // KUnit.SetDamage: defence (and resist) against the attacker's level, the damage reduction, the floor of 1,
    // then the level difference capped at +-50 %.
    [Fact]
    public void DamageFollowsDefenceAndLevelDifference()
    {
        using (var session = new Session())
        {
            session.Login("hero");
            EnterFloor(session);
            KUnit monster = null;
            // The first enemy that can be hit, kept through the assignment in the lambda.
            Assert.True(session.RunUntil(() => (monster = KMonoSingletonGeneratable<KActorManager>.Instance.m_units.FirstOrDefault(u => u.Team != Champ.Team && u.IsPossibleHit())) != null, 10f));
            // Paused so no other hit or regeneration changes the monster's HP between checks.
            session.Click("btn_pause");
            // Buffs could change defence or damage; without them only the fields set below count.
            monster.AgentBuff.ReleaseAllBuff();
            KUnitAbility ab = monster.Ablility;

            System.Func<eELEMENT, int, float> hit = (element, level) =>
            {
                // HP is reset before each hit, so the return is the damage of that hit alone.
                ab.HP = 100000f;
                monster.SetDamage(element, 100f, 0, level, false);
                return 100000f - ab.m_HP;
            };
            ab.m_level = 1;
            ab.m_defense = 200f;
            ab.m_magicDefense = 100f;
            ab.m_reduceDamage = 0f;
            Assert.Equal(50f, hit(eELEMENT.PHYSICAL, 1));      // 100 - ceil(100 * 200 / (200 + 1 * 200))
            // ceil(100 * 200 / (200 + 11 * 200)) = ceil(8.33) = 9, so 91; 91 * 1.1 = 100.1 comes
            // out as 101.
            Assert.Equal(101f, hit(eELEMENT.PHYSICAL, 11));    // 91, then +10 % for 10 levels above
            // ceil(20000 / 20200) = 1, so 99; 99 * 1.5 = 148.5 comes out as 149.
            Assert.Equal(149f, hit(eELEMENT.PHYSICAL, 100));   // 99, then +50 % at most
            Assert.Equal(66f, hit(eELEMENT.FIRE, 1));          // resist: 100 - ceil(100 * 100 / 300)
            ab.m_reduceDamage = 20f;
            // 20 % off the 50 of the first hit.
            Assert.Equal(40f, hit(eELEMENT.PHYSICAL, 1));
            ab.m_reduceDamage = 0f;
            ab.m_level = 100;
            // 50 after defence, halved as the defender is 99 levels above.
            Assert.Equal(25f, hit(eELEMENT.PHYSICAL, 1));      // -50 % at most
            ab.m_level = 1;
            ab.m_defense = 1000000f;
            // ceil(100 * 1000000 / 1000200) = 100 leaves 0, raised to 1.
            Assert.Equal(1f, hit(eELEMENT.PHYSICAL, 1));       // never below 1
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // Below half HP the auto potion drinks 30 % of max HP and starts the shared potion cool time (the HUD button
    // too waits for it); exp up to the level's total raises the level and fills HP and MP.
    [Fact]
    public void AutoPotionBelowHalfHpAndLevelUpFromExp()
    {
        using (var session = new Session())
        {
            session.Login("hero");
            EnterFloor(session);
            session.Click("btn_pause");
            KUnitAbility ab = Champ.Ablility;
            int potions = User.GetPotionCount();

            // Exactly half does not count as below half.
            ab.m_HP = ab.m_maxHP * 0.5f;
            // 0.2 s is 6 frames, time for the potion buff to act.
            session.Run(0.2f);
            Assert.Equal(ab.m_maxHP * 0.5f, ab.m_HP);
            Assert.Equal(potions, User.GetPotionCount());

            ab.m_HP = ab.m_maxHP * 0.5f - 1f;
            session.Run(0.2f);
            // Half minus 1, plus 30 % of max HP.
            Assert.Equal(ab.m_maxHP * 0.8f - 1f, ab.m_HP);
            Assert.Equal(potions - 1, User.GetPotionCount());

            // GetExp(1) is the exp that completes level 1; one short of it keeps level 1.
            long next = KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(1);
            Info.AddExp(next - 1);
            Assert.Equal(1, Info.m_level);
            // MP at 0 so the level-up's refill can be seen.
            ab.m_MP = 0f;
            Info.AddExp(1);
            Assert.Equal(2, Info.m_level);
            Assert.Equal(ab.m_maxHP, ab.m_HP);
            Assert.Equal(ab.m_maxMP, ab.m_MP);

            session.Click("btn_0");             // resume: the HUD's potion button waits for the same cool time
            // The auto potion's cool time still runs, so this click drinks nothing.
            session.Click("btn_hp_potion");
            Assert.Equal(potions - 1, User.GetPotionCount());
            // The server gets the potion count and the level later, so both are waited for.
            Assert.True(session.RunUntil(() => { lock (session.Server.Account) return session.Server.Account.CountOf(Account.HpPotion) == potions - 1; }, 5f));
            Assert.True(session.RunUntil(() => { lock (session.Server.Account) return session.Server.Account.Level == 2; }, 5f));
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // Gold is picked up into the floor gold up to what the bag holds (MaxSupplyGold); items go into the bag and the
    // floor's list until the bag is full, then they stay on the ground.
    [Fact]
    public void DropsArePickedUpIntoFloorGoldAndBagUntilFull()
    {
        using (var session = new Session())
        {
            lock (session.Server.Account)
                Put(session, session.Server.Account.Bag, 300001, 11);   // one of the 12 bag slots left
            session.Login("hero");
            CloseTownWindows(session);
            EnterFloor(session);
            // The 11 items carried in the bag, leaving one free slot.
            Assert.Equal(11, Info.m_inventory.Count);

            KItemGenerator generator = KMonoSingletonGeneratable<KItemGenerator>.Instance;
            // Two items at the champion's feet: only one fits in the bag.
            generator.ItemDrop(Champ.TM.position, 1, eITEM_CLASS.NORMAL);
            generator.ItemDrop(Champ.TM.position, 2, eITEM_CLASS.NORMAL);
            // The test needs this to be at least MaxSupplyGold, so the pickup stops at that cap.
            generator.MoneyDrop(Champ.TM.position, 30000, false);
            Assert.True(session.RunUntil(() => Info.m_inventory.Count == 12 && Info.m_pickupGold == Info.MaxSupplyGold, 5f));
            // One more second shows nothing else is picked up once the bag is full.
            session.Run(1f);

            Assert.Equal(12, Info.m_inventory.Count);
            // Only the item that fitted.
            Assert.Single(Info.m_floorInventory);
            // The other item still lies on the ground and can be picked up.
            Assert.Contains(KMonoSingletonGeneratable<KActorManager>.Instance.m_dropItems, d => d.IsPossiblePickup);
            Assert.Equal(Info.MaxSupplyGold, Info.m_pickupGold);
            Assert.Equal(Info.m_pickupGold, Info.m_getGold);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
