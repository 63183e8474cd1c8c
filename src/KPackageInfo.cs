/*
 * Status of one bought package: ID, index, received reward step, time.
 */
using System;
using UnityEngine;

public class KPackageInfo
{
	public UInt64 m_ID;
	public int m_packageIdx;
	public int m_receivedIdx;
	public DateTime m_receivedDateTime;
}
