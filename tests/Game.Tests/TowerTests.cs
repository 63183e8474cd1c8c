using System.Reflection;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The challenge tower (lobby btn_tower → KTowerWindow → TOWER scene → lobby → reward) and the test arena.
public class TowerTests
{
    static bool InScene(eSCENE_TYPE type)
    {
        return KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == type;
    }

    static bool HasMonsters()
    {
        // True while any monster unit exists; EnterTower uses it to tell that the floor has
        // spawned.
        return KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Exists(u => u is KMonster);
    }

    static void EnterTower(Session session, string caption)
    {
        session.Click("btn_tower");
        session.WaitFor(caption);
        session.Click("btn_challenge");
        // Waits for both the TOWER scene and at least one monster, so the tests act on a spawned
        // floor.
        Assert.True(session.RunUntil(() => InScene(eSCENE_TYPE.TOWER) && HasMonsters()), "no tower floor; screen:\n" + session.Screen);
    }

    static void ReturnToLobby(Session session)
    {
        Assert.True(session.RunUntil(() => InScene(eSCENE_TYPE.LOBBY) && KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow != null, 30f), "no lobby; screen:\n" + session.Screen);
        // A further second settles the lobby before the next click.
        session.Run(1f);
    }

    [Fact]
    public void TowerFloorClearedLeavesToLobbyAndItsRewardIsClaimedOnce()
    {
        using (var session = new Session())
        {
            session.Login("hero");
            EnterTower(session, "도전의 탑 : 1층");
            // Floor 1 is expected to be cleared without any input within 60 s.
            session.WaitFor("MISSION CLEAR", 60f);
            ReturnToLobby(session);
            // The client's cleared tower floor is 1 after the return.
            Assert.Equal(1, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor);
            Assert.True(KMonoSingletonGeneratable<KAchievementManager>.Instance.IsCompleteAchievement());    // 도전의 탑 1층 돌파, at once

            session.Click("btn_tower");
            session.WaitFor("보상 수령");                 // floor 1's reward: 5 diamonds
            session.Click("btn_challenge");
            session.WaitFor("도전의 탑 : 2층");          // claimed: the button challenges the next floor again
            Assert.DoesNotContain("보상 수령", session.Screen);
            // 105 is 100 plus floor 1's 5 diamonds.
            Assert.True(session.RunUntil(() => KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond == 105, 5f), "no 5 diamonds");
            // TowerRewardFloor 1 records the claim on the server, so the window no longer offers
            // it.
            lock (session.Server.Account) Assert.Equal(1, session.Server.Account.TowerRewardFloor);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void TowerFailLeavesFloorUnclearedAndMonstersTakeTheFloorsStats()
    {
        using (var session = new Session())
        {
            // Floors up to 9 cleared and rewarded, so the window opens on floor 10 with no reward
            // pending.
            lock (session.Server.Account) { session.Server.Account.TowerClearFloor = 9; session.Server.Account.TowerRewardFloor = 9; }
            session.Login("hero");
            EnterTower(session, "도전의 탑 : 10층");

            // The floor's boss takes the floor's percentages of its attack and defence (the others get random buffs on top).
            KTowerData floor = KMonoSingletonGeneratable<KDataManager>.Instance.GetTowerData(10);
            KUnit boss = KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Find(u => u.Index == floor.m_bossIndex);
            KUnitData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(floor.m_bossIndex);
            // Each stat is KUtil.GetPercentValue of the floor's percentage and the monster table's
            // base value.
            Assert.Equal(KUtil.GetPercentValue(floor.m_attack, data.m_minATK), boss.Ablility.m_attackMinDamage);
            Assert.Equal(KUtil.GetPercentValue(floor.m_attack, data.m_maxATK), boss.Ablility.m_attackMaxDamage);
            Assert.Equal(KUtil.GetPercentValue(floor.m_defense, data.m_DEF), boss.Ablility.m_defense);
            var monsters = KMonoSingletonGeneratable<KActorManager>.Instance.m_units.FindAll(u => u is KMonster);
            // One boss plus the floor's extra bosses and minions.
            Assert.Equal(1 + floor.m_addBossCount + floor.m_minionCount, monsters.Count);
            // The random buffs must still leave each monster's minimum attack below its maximum.
            Assert.All(monsters, m => Assert.True(m.Ablility.m_attackMinDamage < m.Ablility.m_attackMaxDamage));

            // Left to itself, floor 10 is expected to end in failure within 120 s.
            session.WaitFor("MISSION FAILED", 120f);
            ReturnToLobby(session);
            // The server's cleared floor stays at 9.
            lock (session.Server.Account) Assert.Equal(9, session.Server.Account.TowerClearFloor);
            session.Click("btn_tower");
            session.WaitFor("도전의 탑 : 10층");         // no reward for a failed floor: the button challenges it again
            Assert.DoesNotContain("보상 수령", session.Screen);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    [Fact]
    public void TowerRewardRefusedWhileWarehouseIsFull()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            // Floor 1 cleared but unclaimed, with every storage slot filled, so the claim must be
            // refused.
            lock (a) { a.TowerClearFloor = 1; a.StorageSlots = a.Storage.Count; }
            session.Login("hero");
            session.Click("btn_tower");
            session.WaitFor("보상 수령");
            session.Click("btn_challenge");
            session.WaitFor("창고가 가득 찼습니다.");
            session.Run(1f);
            // TowerRewardFloor stays 0: the refused claim is not recorded.
            lock (a) Assert.Equal(0, a.TowerRewardFloor);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // Nothing in the code makes lobby btn_test reachable (KLobbyWindow.Init hides it, no listener is bound);
    // its handler OnClickTest is what it would run.
    [Fact]
    public void TestArenaStartsWithItsMonsterAndTheChampionFightsItWhileTheStickIsHeld()
    {
        using (var session = new Session())
        {
            session.Login("hero");
            KLobbyWindow lobby = KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow;
            // Invokes the private handler by reflection, passing null for its one parameter.
            typeof(KLobbyWindow).GetMethod("OnClickTest", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lobby, new object[] { null });
            // Waits for the TEST scene, its monster and the joystick's collider enabled so the
            // stick takes presses.
            Assert.True(session.RunUntil(() => InScene(eSCENE_TYPE.TEST) && HasMonsters() && GameObject.Find("joystick").GetComponent<BoxCollider>().enabled), "no test arena; screen:\n" + session.Screen);

            KActorManager actors = KMonoSingletonGeneratable<KActorManager>.Instance;
            KUnit monster = actors.m_units.Find(u => u is KMonster);
            Assert.Equal(999908, monster.Index);
            // HP taken before the press so any hit shows as a drop.
            float hp = monster.Ablility.m_HP;
            Assert.Equal(eUNIT_STATE.STAND, actors.Chamion.CurrentState);   // no auto action: it waits for the stick

            GameObject.Find("joystick").SendMessage("OnPress", true);       // a touch held on the stick: whirlwind
            Assert.True(session.RunUntil(() => monster.Ablility.m_HP < hp, 10f), "the champion never hit the monster");
            // While the stick is held the champion is in the SKILL state.
            Assert.Equal(eUNIT_STATE.SKILL, actors.Chamion.CurrentState);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
