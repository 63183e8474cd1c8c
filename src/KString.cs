/*
 * Builds formatted or concatenated strings through one shared StringBuilder, clearing it at the
 * start of each call and returning a new string copied from it.
 */
using UnityEngine;
using System.Text;

public class KString  
{
	private static StringBuilder m_sb = new StringBuilder();

	/// <summary>
	/// Formats, then cuts at the first occurrence of substring: format "{0}-{1}" with 3 and 4 gives
	/// "3-4", and substring "-" leaves "3"; with no match the whole text is returned.
	/// </summary>
	public static string FormatSubstring( string format, string substring, params object[] args )
	{
		if( string.IsNullOrEmpty(format) )
			return string.Empty;

		m_sb.Length = 0;
		m_sb.AppendFormat( format, args );

		string str = m_sb.ToString();
		int index = str.IndexOf( substring );
		if( index >= 0 )
			str = str.Substring( 0, index );

		return str;
	}
	
	public static string Format( string format, params object[] args )
	{
		if( string.IsNullOrEmpty(format) )
			return string.Empty;

		m_sb.Length = 0;
		m_sb.AppendFormat( format, args );
		return m_sb.ToString();
	}

	public static string Format( string format, object arg1 )
	{
		if( string.IsNullOrEmpty(format) )
			return string.Empty;

		m_sb.Length = 0;
		m_sb.AppendFormat( format, arg1 );
		return m_sb.ToString();
	}

	public static string Format( string format, object arg1, object arg2 )
	{
		if( string.IsNullOrEmpty(format) )
			return string.Empty;

		m_sb.Length = 0;
		m_sb.AppendFormat( format, arg1, arg2 );
		return m_sb.ToString();
	}

	public static string Format( string format, object arg1, object arg2, object arg3 )
	{
		if( string.IsNullOrEmpty(format) )
			return string.Empty;

		m_sb.Length = 0;
		m_sb.AppendFormat( format, arg1, arg2, arg3 );
		return m_sb.ToString();
	}

	/// <summary>
	/// Joins each argument's ToString with no separator, so every element must be non-null; a null
	/// or empty array gives an empty string.
	/// </summary>
	public static string AppendAll(params object[] args)
	{
		if (args == null || args.Length == 0)
			return string.Empty;

		m_sb.Length = 0;
		int size = args.Length;
		for ( int i = 0; i < size; ++i )
			m_sb.Append(args[i].ToString());

		return m_sb.ToString();
	}

	/// <summary>
	/// Unlike the params version there is no null check, so both arguments must be non-null.
	/// </summary>
	public static string AppendAll(object arg1, object arg2)
	{
		m_sb.Length = 0;

		m_sb.Append(arg1.ToString());
		m_sb.Append(arg2.ToString());

		return m_sb.ToString();
	}

	public static string AppendAll(object arg1, object arg2, object arg3)
	{
		m_sb.Length = 0;

		m_sb.Append(arg1.ToString());
		m_sb.Append(arg2.ToString());
		m_sb.Append(arg3.ToString());

		return m_sb.ToString();
	}
}
