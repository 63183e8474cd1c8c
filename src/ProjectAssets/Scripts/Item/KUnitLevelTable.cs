//모든 유닛이 레벨 당 증가하는 능력치 값을 가지고 있는다.
//유닛 안에서 소유
public class KEnemyAbilityByLevel
{
    /// <summary>
    /// All three stats stay zero until the table data is assigned.
    /// </summary>
    public int m_attack = 0; //공격력
    public int m_hp = 0; //HP
    public int m_defense = 0; //방어력
}
