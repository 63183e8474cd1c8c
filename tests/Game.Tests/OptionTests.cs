using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// Item options: an equipped item's options come from the server, the client builds them (KOptionGenerator) and they
// act in a fight.
public class OptionTests
{
    static KChampion Champ { get { return KMonoSingletonGeneratable<KActorManager>.Instance.Chamion; } }

    // The legend helmet's fixed option HIT_POISON (KItemGenerator: fixed options plus random ones) comes with the
    // equipped items; on the floor the champion's hits poison monsters.
    [Fact]
    public void EquippedItemsOptionComesOverTheWireAndPoisonsMonstersInTheFight()
    {
        using (var session = new Session())
        {
            ServerItem helmet;
            lock (session.Server.Account)
            {
                Account a = session.Server.Account;
                helmet = a.NewItem(session.Server.Data.GetItem(200006), 1);
                a.Equipped[eITEM_SLOT.HELMET] = helmet;
            }
            session.Login("hero");
            KItem shown = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipItem(helmet.Id);
            // Options arrive in the same order. The second value travels as m_optionValue2 and
            // lands in m_values[1].
            Assert.Equal(helmet.Options.Select(o => (int)o.m_optionIndex), shown.m_options.Select(o => o.m_index));
            Assert.Equal(helmet.Options.Select(o => (float)o.m_optionValue2), shown.m_options.Select(o => o.m_values[1]));
            // The first option is the fixed one.
            Assert.IsType<KOption_HIT_POISON>(shown.m_options[0]);

            session.Click("btn_battle");
            session.WaitFor("root dungeon");
            session.Click("btn_enter");
            session.WaitFor("root help");
            session.Click("btn_close");
            // The option is already a buff on the champion once the floor is entered.
            Assert.Contains(Champ.AgentBuff.GetBuffs(), b => b is KBuffHitPoison);
            // 120 seconds gives the champion time to reach and hit a monster.
            Assert.True(session.RunUntil(() => KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Any(
                u => u.Team != Champ.Team && u.AgentBuff.IsApplyDebuff(eBUFF_TYPE.Poison)), 120f), "no monster poisoned; screen:\n" + session.Screen);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
