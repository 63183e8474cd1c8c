/*
 * Holds a monster's grade and hit points as plain public fields.
 */
using UnityEngine;

public class KBalanceMonData
{
	public int m_grade;
	public int m_HP;
}
