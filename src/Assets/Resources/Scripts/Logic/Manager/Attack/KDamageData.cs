/*
 * Declares KDamageData, a class with no members.
 */
using UnityEngine;

public class KDamageData
{
}
