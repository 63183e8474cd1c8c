using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// Item options: the server gives its items options from the OPTION table, the client builds them (KOptionGenerator)
// and they act in a fight.
public class OptionTests
{
    static KChampion Champ { get { return KMonoSingletonGeneratable<KActorManager>.Instance.Chamion; } }
    static KDataManager Data { get { return KMonoSingletonGeneratable<KDataManager>.Instance; } }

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
            Assert.Equal(helmet.Options.Select(o => (int)o.m_optionIndex), shown.m_options.Select(o => o.m_index));
            Assert.Equal(helmet.Options.Select(o => (float)o.m_optionValue2), shown.m_options.Select(o => o.m_values[1]));
            Assert.IsType<KOption_HIT_POISON>(shown.m_options[0]);

            session.Click("btn_battle");
            session.WaitFor("root dungeon");
            session.Click("btn_enter");
            session.WaitFor("root help");
            session.Click("btn_close");
            Assert.Contains(Champ.AgentBuff.GetBuffs(), b => b is KBuffHitPoison);
            Assert.True(session.RunUntil(() => KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Any(
                u => u.Team != Champ.Team && u.AgentBuff.IsApplyDebuff(eBUFF_TYPE.Poison)), 120f), "no monster poisoned; screen:\n" + session.Screen);
            Assert.Empty(EngineLoop.Errors);
        }
    }

    // The generator's rule on every item the client holds, identified ones included: NORMAL none, RARE two groups of
    // 1..3, LEGEND and SET the row's fixed options first and then its option count; types distinct and allowed for the
    // item's type; each value ceil(min..max) of its OPTION row.
    [Fact]
    public void OptionsFollowTheGeneratorsRuleAndComeWithIdentification()
    {
        using (var session = new Session())
        {
            Account a = session.Server.Account;
            lock (a)
            {
                foreach (ItemRow row in session.Server.Data.Equipments)
                    a.Storage.Add(a.NewItem(row, 1));
                ServerItem drop = a.NewItem(session.Server.Data.GetItem(200001), 1);   // a NORMAL floor drop, as END_FLOOR stores it
                drop.Class = eITEM_CLASS.NORMAL;
                drop.Identified = false;
                a.Storage.Add(drop);
            }
            session.Login("hero");
            session.Click("btn_character");
            session.WaitFor("보관함의 아이템을 눌러 장착합니다.");
            session.Click("btn_close");
            KUser user = KMonoSingletonGeneratable<KMy>.Instance.User;
            KItem hidden;
            while ((hidden = user.m_warehouse.Find(i => !i.m_identify && i.m_index != Account.RandomBox)) != null)
            {
                Assert.Empty(hidden.m_options);
                ulong id = hidden.m_ID;
                string cell = null;
                foreach (KItemButton button in GameObject.Find("warehouse_slots").GetComponentsInChildren<KItemButton>())
                    if (button.m_item.m_ID == id)
                        cell = "warehouse_slots/" + button.transform.parent.name + "/" + button.name;
                session.Click(cell);
                session.Click("btn_1");     // identify with a scroll
                Assert.True(session.RunUntil(() => user.GetItemByItemID(id).m_identify), session.Screen);
                session.Click("btn_close");
            }

            List<KItem> items = user.m_warehouse.Where(i => i.m_type != eITEM_TYPE.CONSUMABLE)
                .Concat(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipItems.Values).ToList();
            Assert.Equal(new[] { eITEM_CLASS.NORMAL, eITEM_CLASS.RARE, eITEM_CLASS.LEGEND, eITEM_CLASS.SET }, items.Select(i => i.m_class).Distinct().OrderBy(c => c));
            foreach (KItem item in items)
            {
                KItemData row = Data.GetItemData(item.m_index);
                List<int> fixedOptions = row.m_options ?? new List<int>();
                List<KOptionData> options = item.m_options.Select(o => Data.GetOptionData(o.m_index)).ToList();
                switch (item.m_class)
                {
                    case eITEM_CLASS.NORMAL: Assert.Empty(options); break;
                    case eITEM_CLASS.RARE: Assert.InRange(options.Count, 2, 6); break;
                    default:
                        Assert.Equal(fixedOptions, options.Take(fixedOptions.Count).Select(o => o.m_index));
                        Assert.Equal(fixedOptions.Count + row.m_optionCount, options.Count);
                        break;
                }
                Assert.Equal(options.Count, options.Select(o => o.m_type).Distinct().Count());
                for (int k = 0; k < options.Count; k++)
                {
                    Assert.Equal("KOption_" + options[k].m_type, item.m_options[k].GetType().Name);
                    Assert.True(k < fixedOptions.Count || options[k].m_possibleClass[(int)item.m_type]);
                    for (int j = 0; j < 2; j++)
                        Assert.InRange(item.m_options[k].m_values[j], Mathf.CeilToInt(options[k].m_min[j]), Mathf.CeilToInt(options[k].m_max[j]));
                }
            }
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
