/*
 * Creates an option from its type by name: HIT_POISON becomes the class KOption_HIT_POISON in the
 * running assembly, and a missing or non-KOption class yields null.
 */
using System.Reflection;
using UnityEngine;

public class KOptionGenerator : MonoBehaviour
{
	public static void GenerateOption(eOPTION_TYPE type, out KOption option)
	{
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		System.Type type2 = executingAssembly.GetType(KString.Format("KOption_{0}", type.ToString()));
		if (type2 == null)
		{
			option = null;
		}
		else
		{
			object obj = System.Activator.CreateInstance(type2);
			option = (obj as KOption);
		}
	}
}
