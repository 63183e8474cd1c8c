// Stand-in for Stan's Assets Android Native sign-in (PermissionsManager, GooglePlayConnection, GooglePlayManager): grants what is asked, connects, and hands back the token and account that GAME_AUTH_TOKEN / GAME_ACCOUNT name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum AN_Permission
{
    GET_ACCOUNTS,
}

public enum AN_PermissionState
{
    GRANTED,
}

public class AN_GrantPermissionsResult
{
    public Dictionary<AN_Permission, AN_PermissionState> RequestedPermissionsState = new Dictionary<AN_Permission, AN_PermissionState>();
}

public class PermissionsManager : SA.Common.Pattern.Singleton<PermissionsManager>
{
    public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

    HashSet<AN_Permission> m_granted = new HashSet<AN_Permission>();

    /// <summary>
    /// A permission reads as granted only once RequestPermissions has answered for it in this run
    /// and the singleton exists; Android itself keeps grants across runs.
    /// </summary>
    public static bool IsPermissionGranted(AN_Permission permission)
    {
        return HasInstance && Instance.m_granted.Contains(permission);
    }

    // The player always allows: every permission asked is granted, answered on the next frame.
    public void RequestPermissions(params AN_Permission[] permissions)
    {
        StartCoroutine(CoRequest(permissions));
    }

    IEnumerator CoRequest(AN_Permission[] permissions)
    {
        yield return null;
        AN_GrantPermissionsResult result = new AN_GrantPermissionsResult();
        foreach (AN_Permission p in permissions)
        {
            m_granted.Add(p);
            result.RequestedPermissionsState[p] = AN_PermissionState.GRANTED;
        }
        if (ActionPermissionsRequestCompleted != null)
            ActionPermissionsRequestCompleted(result);
    }
}

public enum GP_ConnectionResultCode
{
    SUCCESS,
    SIGN_IN_REQUIRED,
    SERVICE_VERSION_UPDATE_REQUIRED,
    DEVELOPER_ERROR,
}

public class GooglePlayConnectionResult
{
    public GP_ConnectionResultCode code;

    public bool IsSuccess
    {
        get { return code == GP_ConnectionResultCode.SUCCESS; }
    }
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    // Always connects; the result comes on the next frame.
    public void Connect()
    {
        StartCoroutine(CoConnect());
    }

    IEnumerator CoConnect()
    {
        yield return null;
        GooglePlayConnectionResult result = new GooglePlayConnectionResult();
        result.code = GP_ConnectionResultCode.SUCCESS;
        if (ActionConnectionResultReceived != null)
            ActionConnectionResultReceived(result);
    }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    public static event Action<string> ActionOAuthTokenLoaded;

    public string loadedAuthToken;

    public string currentAccount
    {
        get { return Setting("GAME_ACCOUNT", "player@localhost"); }
    }

    public List<string> deviceGoogleAccountList
    {
        // Always one entry, the current account.
        get { return new List<string> { currentAccount }; }
    }

    // The token is GAME_AUTH_TOKEN (or "token-local"), handed over on the next frame.
    public void LoadToken()
    {
        StartCoroutine(CoLoadToken());
    }

    IEnumerator CoLoadToken()
    {
        yield return null;
        loadedAuthToken = Setting("GAME_AUTH_TOKEN", "token-local");
        if (ActionOAuthTokenLoaded != null)
            ActionOAuthTokenLoaded(loadedAuthToken);
    }

    /// <summary>
    /// An unset or empty variable gives the fallback, so the account and token are never empty.
    /// </summary>
    static string Setting(string name, string fallback)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? fallback : value;
    }
}
