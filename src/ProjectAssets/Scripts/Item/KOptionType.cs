using System.Collections.Generic;
using UnityEngine;

public class KOptionData
{
    public int m_index;
    public eOPTION_TYPE m_type; //Option Token
    public string m_description;
    public string m_name;
    public int m_optionGrade; //Option 등급
    public int m_grow;//Option 성장성
    public eOPTION_CLASS m_optionClass;

    //optionvalue가 1인 아이템이 3개의 옵션을 가진다고 가정하면.
    //OptionValque[0] = -> mvalues[]에 0번에 들어감.
    //OptionValque[1] = -> mvalues[]에 1번에 들어감.
    //OptionValque[2] = -> mvalues[]에 2번에 들어감.
    public List<float> m_min = new List<float>();
    /// <summary>
    /// Kept in parallel with m_min; both lists start empty.
    /// </summary>
    public List<float> m_max = new List<float>();

    //아이템이 장착 가능한 직업
    public bool[] m_possibleClass = new bool[8];
}
