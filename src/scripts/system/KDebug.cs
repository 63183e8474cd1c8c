//! KDebug 로그 출력: 프로젝트의 Debug 래퍼(KDebugSystem.cs)로 넘긴다.
public static class KDebug
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }

    public static void LogError(string msg)
    {
        Debug.LogError(msg);
    }
}
