/*
 * Splits a label of the form version:code at its first colon, stores both halves on KApp, and then
 * shows only the version.
 */
using UnityEngine;

[ExecuteInEditMode]
public class KVersion : MonoBehaviour 
{
	public	UILabel		m_labVersion;

	void Update () 
	{

	}

	private int GetBundleVersionCode()
	{
		int bundleVersion = 0;
		
		string str		= m_labVersion.text;
		int index		= str.IndexOf(":") + 1;
		
		string strSub	= str.Substring( index, str.Length - index );
		bundleVersion	= int.Parse( strSub );
		
		return bundleVersion;
	}

	private string GetBundleVersion()
	{
		string str		= m_labVersion.text;
		str				= str.Substring( 0, str.IndexOf(":") );

		return str;
	}

	public void UpdateVersion()
	{
		// Both reads come before the label is overwritten, since the new text has no colon.
		KApp.Instance.BundleVersionCode = GetBundleVersionCode();
		KApp.Instance.BundleVersion		= GetBundleVersion();

		m_labVersion.text	= KApp.Instance.BundleVersion;
	}
}
