/*
 * Character stat window. Init collects the four stat labels and their plus and minus buttons,
 * renames each button so one handler per direction can switch on its name, and records the current
 * base stats as a baseline. Plus spends a remaining point and minus refunds one, but never below
 * that baseline. Both reapply the champion's status and redraw. Ability rows are cloned once per
 * name into two grids and reused on later redraws. Release compares the stats with the baseline
 * and, if any differ, sends the per-stat differences in one network request.
 */
using UnityEngine;
using System.Collections.Generic;
using KEngine;

public class KStatWindow : KWindow
{
    /// <summary>
    /// Holds every cloned header and stat row by its label text. Bars and rows share this map, so a
    /// name used twice refers to one cell, and a second AddStat call only rewrites its value.
    /// </summary>
    private Dictionary<string, GameObject> m_statistics = new Dictionary<string, GameObject>();
    private UIGrid m_gridAbility0;
    private UIGrid m_gridAbility1;

    //Stat
    private UILabel m_labSTR;
    private UILabel m_labDEX;
    private UILabel m_labVIT;
    private UILabel m_labINT;

    //나머지 스탯 포인트
    private UILabel m_labStatPoint;

    /// <summary>
    /// Base stats as of Init or the last UpdateSaveStatus call. OnClickMinusStat will not lower a
    /// stat below these, and Release diffs against them.
    /// </summary>
    private int m_saveSTR;
    private int m_saveDEX;
    private int m_saveVIT;
    private int m_saveINT;
    private int m_saveRemainPoint;

	public override bool Init()
	{
		base.Init();

        m_gridAbility0 = KUtil.FindComponentByName<UIGrid>(gameObject, "ability_grid_0");
        // Removes any existing children so the grids start empty and match the empty row map.
        NGUITools.DestroyChildren(m_gridAbility0.transform);

        m_gridAbility1 = KUtil.FindComponentByName<UIGrid>(gameObject, "ability_grid_1");
        NGUITools.DestroyChildren(m_gridAbility1.transform);

        m_labSTR = KUtil.FindComponentByName<UILabel>(gameObject, "str");
        m_labDEX = KUtil.FindComponentByName<UILabel>(gameObject, "dex");
        m_labVIT = KUtil.FindComponentByName<UILabel>(gameObject, "vit");
        m_labINT = KUtil.FindComponentByName<UILabel>(gameObject, "int");
        m_labStatPoint = KUtil.FindComponentByName<UILabel>(gameObject, "point");

        // Each plus and minus button is found under the parent of its stat label, so all four stat
        // rows must use the same child names.
        UIButton io_btPlus = KUtil.FindComponentByName<UIButton>(m_labSTR.transform.parent.gameObject, "btn_plus");
        // The names set here must match the case labels in OnClickPlusStat and OnClickMinusStat; a
        // button with any other name falls through their switches.
        io_btPlus.name = "str_plus";
        UIEventListener.Get(io_btPlus.gameObject).onClick = OnClickPlusStat;

        io_btPlus = KUtil.FindComponentByName<UIButton>(m_labDEX.transform.parent.gameObject, "btn_plus");
        io_btPlus.name = "dex_plus";
        UIEventListener.Get(io_btPlus.gameObject).onClick = OnClickPlusStat;

        io_btPlus = KUtil.FindComponentByName<UIButton>(m_labVIT.transform.parent.gameObject, "btn_plus");
        io_btPlus.name = "vit_plus";
        UIEventListener.Get(io_btPlus.gameObject).onClick = OnClickPlusStat;

        io_btPlus = KUtil.FindComponentByName<UIButton>(m_labINT.transform.parent.gameObject, "btn_plus");
        io_btPlus.name = "int_plus";
        UIEventListener.Get(io_btPlus.gameObject).onClick = OnClickPlusStat;

        UIButton io_btMinus = KUtil.FindComponentByName<UIButton>(m_labSTR.transform.parent.gameObject, "btn_minus");
        io_btMinus.name = "str_minus";
        UIEventListener.Get(io_btMinus.gameObject).onClick = OnClickMinusStat;

        io_btMinus = KUtil.FindComponentByName<UIButton>(m_labDEX.transform.parent.gameObject, "btn_minus");
        io_btMinus.name = "dex_minus";
        UIEventListener.Get(io_btMinus.gameObject).onClick = OnClickMinusStat;

        io_btMinus = KUtil.FindComponentByName<UIButton>(m_labVIT.transform.parent.gameObject, "btn_minus");
        io_btMinus.name = "vit_minus";
        UIEventListener.Get(io_btMinus.gameObject).onClick = OnClickMinusStat;

        io_btMinus = KUtil.FindComponentByName<UIButton>(m_labINT.transform.parent.gameObject, "btn_minus");
        io_btMinus.name = "int_minus";
        UIEventListener.Get(io_btMinus.gameObject).onClick = OnClickMinusStat;

        UIButton io_btResetStat = KUtil.FindComponentByName<UIButton>(gameObject, "btn_reset");
        UIEventListener.Get(io_btResetStat.gameObject).onClick = OnClickResetStatPoint;

        //창 닫을 시 갱신에 사용
        m_saveSTR = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str;
        m_saveDEX = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex;
        m_saveVIT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit;
        m_saveINT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int;
        m_saveRemainPoint = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount;

		return true;
	}

    public override void Release ()
    {
        //스테이터스가 차이가 발생할시 갱신
        if (m_saveSTR != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str ||
            m_saveDEX != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex ||
            m_saveVIT != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit ||
            m_saveINT != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int)
        {
            // Each difference is the points spent this session. For example, saved STR 10 and
            // current 13 give 3, and an unchanged stat sends 0.
            int io_str = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str - m_saveSTR;
            int io_dex = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex - m_saveDEX;
            int io_vit = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit - m_saveVIT;
            int io_int = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int - m_saveINT;

            // Sent only when at least one stat differs, so adding and then removing the same point
            // in one session sends nothing.
            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_STATUS_UP(io_str, io_dex, io_vit, io_int);
        }
    }

    public override void UpdateWindow()
    {
        UpdateStat();
        UpdateAblility();
    }

    /// <summary>
    /// Moves the baseline to the current stats, so later minus clicks cannot go below them and
    /// Release sends only changes made after this call; remaining points are not re-saved.
    /// </summary>
    public void UpdateSaveStatus()
    {
        m_saveSTR = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str;
        m_saveDEX = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex;
        m_saveVIT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit;
        m_saveINT = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int;
    }

    public void UpdateStat()
    {
        // The shown value is the item bonus truncated to int plus the base stat. For example, item
        // 4.7 and base 12 show 16.
        int io_str = (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemSTR + KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str;
        int io_dex = (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemDEX + KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex;
        int io_vit = (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemVIT + KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit;
        int io_int = (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemINT + KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int;

        m_labSTR.text = io_str.ToString();
        m_labDEX.text = io_dex.ToString();
        m_labVIT.text = io_vit.ToString();
        m_labINT.text = io_int.ToString();

        // A label takes the first color when equipment adds a positive bonus and the second color
        // otherwise, including for zero or negative bonuses.
        if(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemSTR > 0)
            m_labSTR.color = KUtil.ConvertColor(27, 180, 219);
        else
            m_labSTR.color = KUtil.ConvertColor(59, 78, 97);

        if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemDEX > 0)
            m_labDEX.color = KUtil.ConvertColor(27, 180, 219);
        else
            m_labDEX.color = KUtil.ConvertColor(59, 78, 97);

        if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemVIT > 0)
            m_labVIT.color = KUtil.ConvertColor(27, 180, 219);
        else
            m_labVIT.color = KUtil.ConvertColor(59, 78, 97);

        if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemINT > 0)
            m_labINT.color = KUtil.ConvertColor(27, 180, 219);
        else
            m_labINT.color = KUtil.ConvertColor(59, 78, 97);

        m_labStatPoint.text = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount.ToString();
    }

    public void UpdateAblility()
    {
        KChampion io_chamption = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        // Headers and rows whose names already exist are left in place, so on repeated calls only
        // the values below are replaced and row order stays as first built.
        AddStatBar("종합");

        //잡다구리하게 넣을수도 있음으로 정확하게 필요한 항목만 넣는다
        string io_dps = KString.Format("{0:N}", io_chamption.Ablility.DPS);
        // The (int) cast truncates before {0:N} adds group separators and decimals. For example,
        // 1234.9 becomes 1,234.00 under an English culture.
        string io_defense = KString.Format("{0:N}", (int)io_chamption.Ablility.m_defense);
        string io_resist = KString.Format("{0:N}",(int)io_chamption.Ablility.Resist);

        AddStat("전투력", KString.FormatSubstring("{0}", ".", io_dps), 0);
        AddStat("방어력", KString.FormatSubstring("{0}", ".", io_defense), 0);
        AddStat("저항력", KString.FormatSubstring("{0}", ".", io_resist), 0);
        AddStat("체   력", KString.Format("{0}", (int)io_chamption.Ablility.m_maxHP), 0);


        AddStatBar("공격");
        AddStat("데미지", KString.Format("{0} - {1}", (int)io_chamption.Ablility.m_realAttackMinDamage, (int)io_chamption.Ablility.m_realAttackMaxDamage), 0);
        AddStat("힘 증가 공격력", KString.Format("{0}%", io_chamption.ChampionInfo.m_status.m_str + io_chamption.Ablility.m_itemSTR), 0);
        AddStat("초당 공격 횟수", KString.Format("{0:F2}", io_chamption.Ablility.m_attackSpeed), 0);
        AddStat("공격 속도 증가", KString.Format("{0} %", KUtil.GetIncreasePercent(io_chamption.Ablility.m_attackSpeed)), 0);
        AddStat("치명타 확률", KString.Format("{0} %", (int)io_chamption.Ablility.m_criticalChance), 0);
        AddStat("치명타 피해량", KString.Format("{0} %", (int)io_chamption.Ablility.m_criticalDamage), 0);
        AddStat("스킬 피해량", KString.Format("{0} %", (int)io_chamption.Ablility.m_skillDamage), 0);

        // The trailing 1 places this header and the rows after it in m_gridAbility1; rows with 0
        // or no argument go to m_gridAbility0.
        AddStatBar("방어", 1);
        AddStat("마력", KString.Format("{0}", (int)io_chamption.Ablility.m_maxMP), 1);
        AddStat("방어력", KString.Format("{0}", (int)io_chamption.Ablility.m_defense), 1);
        AddStat("체력 재생", KString.Format("{0}", (int)io_chamption.Ablility.m_regenerationHP), 1);
        AddStat("마력 재생", KString.Format("{0}", (int)io_chamption.Ablility.m_regenerationMP), 1);
        AddStat("회피율", KString.Format("{0} %", (int)io_chamption.Ablility.m_dodgeChance), 1);

        AddStatBar("기타", 1);
        AddStat("이동속도 증가", KString.Format("{0} %", KUtil.GetIncreasePercent(io_chamption.Ablility.m_runSpeedRate)), 1);
        AddStat("추가 경험치", KString.Format("{0} %", (int)io_chamption.Ablility.m_expBonus), 1);
        AddStat("추가 골드", KString.Format("{0} %", (int)io_chamption.Ablility.m_goldBonus), 1);
        AddStat("행운", KString.Format("{0} %", (int)io_chamption.Ablility.m_luck), 1);

        m_gridAbility0.repositionNow = true;
    }

    private GameObject GetStatistic(string name)
    {
        GameObject io_cloned;
        // TryGetValue leaves io_cloned null on a miss, and both callers use that null to decide
        // whether to create a new cell.
        m_statistics.TryGetValue(name, out io_cloned);

        return io_cloned;
    }

    private void AddStatBar(string name, int index = 0)
    {
        GameObject io_cloned = GetStatistic(name);
        if(null == io_cloned)
        {
            // A bar is cloned, attached and labelled only the first time its name is seen; later
            // calls with the same name do nothing.
            io_cloned = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_statistic_bar");
            m_statistics.Add(name, io_cloned);

            if (index == 0)
                KUtil.AttachNodeIdentity(m_gridAbility0.gameObject, io_cloned);
            else
                KUtil.AttachNodeIdentity(m_gridAbility1.gameObject, io_cloned);

            UILabel io_labelname = KUtil.FindComponentByName<UILabel>(io_cloned, "text");
            io_labelname.text = name;            
        }        
    }

    private void AddStat(string name, string stat, int index = 0)
    {
        GameObject io_cloned = GetStatistic(name);
        if (null == io_cloned)
        {
            io_cloned = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_statistic");
            m_statistics.Add(name, io_cloned);

            if (index == 0)
                KUtil.AttachNodeIdentity(m_gridAbility0.gameObject, io_cloned);
            else
                KUtil.AttachNodeIdentity(m_gridAbility1.gameObject, io_cloned);


            UILabel io_labelname = KUtil.FindComponentByName<UILabel>(io_cloned, "text");
            io_labelname.text = name;
        }

        // The value label is looked up and rewritten on every call, for new and existing rows
        // alike.
        UILabel io_labelStat = KUtil.FindComponentByName<UILabel>(io_cloned, "value");
        io_labelStat.text = stat;
    }

    private static UIEventListener.VoidDelegate mu;
    public void OnClickPlusStat(GameObject go)
    {
        // With no point left, the handler returns before any change, sound or redraw.
        if (1 > KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount)
            return;

        // The point is taken before the switch, relying on the four button names set in Init being
        // the only ones routed here.
        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount--;

        switch(go.name)
        {
            case "str_plus":
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str++;
                break;
            case "dex_plus":
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex++;
                break;
            case "vit_plus":
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit++;
                break;
            case "int_plus":
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int++;
                break;
        }

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

        // ApplyStatus runs before the redraw so the item and ability values read from the champion
        // reflect the new stat.
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ApplyStatus();
        UpdateStat();
        UpdateAblility();
    }

    public void OnClickMinusStat(GameObject go)
    {
        // Each case refunds only while the stat is above its baseline. For example, saved DEX 8
        // and current 10 allow two clicks; at 8 the handler returns with no sound and no redraw.
        switch(go.name)
        {
            case "str_minus":
                if (m_saveSTR < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str)
                {
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str--;
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount += 1;
                }
                else
                    return;
                break;
            case "dex_minus":
                if (m_saveDEX < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex)
                {
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex--;
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount += 1;
                }
                else
                    return;
                break;
            case "vit_minus":
                if (m_saveVIT < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit)
                {
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit--;
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount += 1;
                }
                else
                    return;
                break;
            case "int_minus":
                if (m_saveINT < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int)
                {
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int--;
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_remainStatCount += 1;
                }
                else
                    return;
                break;
        }

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ApplyStatus();
        UpdateStat();
        UpdateAblility();
    }

    public void OnClickResetStatPoint(GameObject go)
    {
        // Requires at least the configured m_resurrectionCont amount of diamonds, and an equal
        // amount is enough. Otherwise an OK box is shown and nothing else happens.
        if (KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond < KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_resurrectionCont)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "재화가 부족합니다.", null, null, false);
            return;
        }

        // Compares the current base stats with the table data for the champion's m_index. When all
        // four already match there is nothing to reset, so the confirmation is not offered.
        KChampData io_oroginChapmData = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_index);
        if(io_oroginChapmData.m_str == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str &&
            io_oroginChapmData.m_dex == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex &&
            io_oroginChapmData.m_vit == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit &&
            io_oroginChapmData.m_int == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "이미 스탯이 초기화 되어있습니다.", null, null, false);
            return;
        }

        // Only the OK callback sends REQ_INIT_STATUS, and cancel passes null; no local stat or
        // diamond value is changed here.
        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx(eMASSEGE_TYPE.OK_CANCEL, "알  림", "스탯을 초기화 하시겠습니까?", "diamond_0004", KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_resurrectionCont,
            delegate(GameObject sender)
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_INIT_STATUS();
            }, null);
    }
}
