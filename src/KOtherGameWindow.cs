/*
 * Promotion panel with three buttons, found by the object names FF, CN and BZ. Each button opens a
 * fixed store page through Application.OpenURL.
 */
using UnityEngine;

public class KOtherGameWindow : KWindow
{
    public KOtherGameWindow() 
    {
    }

    public override bool Init()
    {
        base.Init();

        GameObject go = KUtil.FindGameObjectByName(gameObject, "FF");
        UIEventListener.Get(go).onClick = OnClickFF;

        go = KUtil.FindGameObjectByName(gameObject, "CN");
        UIEventListener.Get(go).onClick = OnClickCN;

        go = KUtil.FindGameObjectByName(gameObject, "BZ");
        UIEventListener.Get(go).onClick = OnClickBZ;

        return true;
    }

    /// <summary>
    /// Each handler ignores the clicked object; the page it opens is fixed per button.
    /// </summary>
    private void OnClickFF(GameObject go)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame1");
    }

    private void OnClickCN(GameObject go)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame2");
    }

    private void OnClickBZ(GameObject go)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame3");
    }
}
