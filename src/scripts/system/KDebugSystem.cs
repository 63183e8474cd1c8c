using UnityEngine;
using System;

/// <summary>
/// Code in the global namespace that writes Debug.X resolves to this class rather than
/// UnityEngine.Debug, even with using UnityEngine.
/// </summary>
public class Debug
{
	//**************// 
    // properties 	// 
    //**************//

	/// <summary>
	/// Controls the visibility of the developer console.
	/// </summary>
	public static bool developerConsoleVisible {
			// The properties are not conditional and forward to UnityEngine.Debug in every build.
			get {
					return global::UnityEngine.Debug.developerConsoleVisible;
			}
			set {
					global::UnityEngine.Debug.developerConsoleVisible = value;
			}
	}

	/// <summary>
	/// Returns true if the currently running Unity player is a debug build.
	/// Returns false if it's a release build.
	/// </summary>
	public static bool isDebugBuild {
			get {
					return global::UnityEngine.Debug.isDebugBuild;
			}
	}

	//***************// 
    // method list 	// 
    //***************//

	/// <summary>
	/// Pauses the editor.
	/// </summary>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void Break ()
	{
	}
	
	/// <summary>
	/// Clears errors from the developer console.
	/// </summary>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void ClearDeveloperConsole ()
	{
	}

	/// <summary>
	/// Pauses the editor.
	/// </summary>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void DebugBreak ()
	{
	}

	/// <summary>
	/// Draws a line between specified start and end points.
	/// </summary>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void DrawLine (global::UnityEngine.Vector3 start, global::UnityEngine.Vector3 end)
	{
	}

	/// <summary>
	/// Draws a line between specified start and end points.
	/// </summary>
	/// <param name="color">Color of the line.</param>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void DrawLine (global::UnityEngine.Vector3 start, global::UnityEngine.Vector3 end, global::UnityEngine.Color color)
	{
	}

	/// <summary>
	/// Draws a line between specified start and end points.
	/// </summary>
	/// <param name="color">Color of the line.</param>
	/// <param name="duration">How long the line should be visible for.</param>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void DrawLine (global::UnityEngine.Vector3 start, global::UnityEngine.Vector3 end, global::UnityEngine.Color color, [global::UnityEngine.Internal.DefaultValue("0.0f")] float duration)
	{
	}

	/// <summary>
	/// Draws a line between specified start and end points.
	/// </summary>
	/// <param name="color">Color of the line.</param>
	/// <param name="duration">How long the line should be visible for.</param>
	/// <param name="depthTest">Should the line be obscured by objects closer to the camera?</param>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void DrawLine (global::UnityEngine.Vector3 start, global::UnityEngine.Vector3 end, global::UnityEngine.Color color, [global::UnityEngine.Internal.DefaultValue("0.0f")] float duration, [global::UnityEngine.Internal.DefaultValue("true")] bool depthTest)
	{
	}

	/// <summary>
	/// Draws a line starting at /start/ going in the direction of /dir/.
	/// </summary>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void DrawRay (global::UnityEngine.Vector3 start, global::UnityEngine.Vector3 dir)
	{
	}

	/// <summary>
	/// Draws a line starting at /start/ going in the direction of /dir/.
	/// </summary>
	/// <param name="color">Color of the line.</param>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void DrawRay (global::UnityEngine.Vector3 start, global::UnityEngine.Vector3 dir, global::UnityEngine.Color color)
	{
	}

	/// <summary>
	/// Draws a line starting at /start/ going in the direction of /dir/.
	/// </summary>
	/// <param name="color">Color of the line.</param>
	/// <param name="duration">How long the line will be visible for (in seconds).</param>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void DrawRay (global::UnityEngine.Vector3 start, global::UnityEngine.Vector3 dir, global::UnityEngine.Color color, [global::UnityEngine.Internal.DefaultValue("0.0f")] float duration)
	{
	}

	/// <summary>
	/// Draws a line starting at /start/ going in the direction of /dir/.
	/// </summary>
	/// <param name="color">Color of the line.</param>
	/// <param name="duration">How long the line will be visible for (in seconds).</param>
	/// <param name="depthTest">Should the line be obscured by other objects closer to the camera?</param>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void DrawRay (global::UnityEngine.Vector3 start, global::UnityEngine.Vector3 dir, global::UnityEngine.Color color, [global::UnityEngine.Internal.DefaultValue("0.0f")] float duration, [global::UnityEngine.Internal.DefaultValue("true")] bool depthTest)
	{
	}

	/// <summary>
	/// With Conditional("ENABLE_LOG"), calls, and their argument expressions, are removed at
	/// compile time unless the calling file defines ENABLE_LOG.
	/// </summary>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void Log (object message)
	{
	}

	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void Log (object message, global::UnityEngine.Object context)
	{
	}

	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void LogError (object message)
	{
	}
	
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void LogError (object message, global::UnityEngine.Object context)
	{
	}

	/// <summary>
	/// A variant of Debug.LogError that logs an exception message.
	/// </summary>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void LogException (global::System.Exception exception)
	{
	}

	/// <summary>
	/// A variant of Debug.LogError that logs an exception message.
	/// </summary>
	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void LogException (global::System.Exception exception, global::UnityEngine.Object context)
	{
	}

	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void LogWarning (object message)
	{
	}

	[global::System.Diagnostics.Conditional("ENABLE_LOG")]
	public static void LogWarning (object message, global::UnityEngine.Object context)
	{
	}
}

/// <summary>
/// AddMsg drops messages while m_debugMsgs is null.
/// </summary>
public class KDebugSystem : KMonoSingletonGeneratable<KDebugSystem>
{
    private UITextList m_debugMsgs = null;

    // Use this for initialization
    public bool Init()
    {
        return true;
    }

    public void AddMsg(string msg)
    {
        if (null == m_debugMsgs)
        {
            return;
        }

        m_debugMsgs.Add(msg);
    }
}
