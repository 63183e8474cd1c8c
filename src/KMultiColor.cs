/*
 * Pairs a color with a duration as a plain data holder.
 */
using UnityEngine;

public class KMultiColor
{
	public Color m_color;
	public float m_duration;
}
