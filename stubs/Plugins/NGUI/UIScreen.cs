// Stand-in driver for the NGUI screen (NGUI plug-in; takes the place of touches through UICamera): click and type by object name, and draw the screen as text.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class UIScreen
{
    // Sends OnClick to the front-most active object of that name whose collider is enabled.
    // A name "a/b/c" means the object c whose parent is b and grandparent a (cells of the same name apart).
    public static bool Click(string name)
    {
        GameObject target = null;
        foreach (GameObject go in FindActive(name))
        {
            Collider c = go.GetComponent<Collider>();
            if (c != null && c.enabled)
                target = go;
        }
        if (target == null)
            return false;
        target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }

    // Sets the text of the front-most active input of that name (onChange), then submits it (onSubmit).
    public static bool Type(string name, string text)
    {
        UIInput input = null;
        foreach (GameObject go in FindActive(name))
        {
            UIInput i = go.GetComponent<UIInput>();
            if (i != null && i.enabled)
                input = i;
        }
        if (input == null)
            return false;
        input.value = text;
        input.Submit();
        return true;
    }

    // Each active window under "ui root": its name, then its labels' texts and its clickable objects.
    public static string Draw()
    {
        StringBuilder sb = new StringBuilder();
        GameObject root = GameObject.Find("ui root");
        if (root == null)
            return "";
        Transform t = root.transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform window = t.GetChild(i);
            if (!window.gameObject.activeSelf)
                continue;
            sb.AppendLine(window.name);
            DrawTree(window, sb);
        }
        return sb.ToString();
    }

    static void DrawTree(Transform t, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
            sb.Append("  ").AppendLine(label.text.Replace("\n", "\n  "));

        Collider c = go.GetComponent<Collider>();
        if (c != null && c.enabled)
        {
            UIInput input = go.GetComponent<UIInput>();
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (input != null)
                sb.Append("  [").Append(go.name).Append(": ").Append(input.value).AppendLine("]");
            else if (toggle != null)
                sb.Append("  [").Append(go.name).Append(toggle.isChecked ? ": on]" : ": off]").AppendLine();
            else if (go.GetComponent<UIEventListener>() != null || go.GetComponent<UIButton>() != null)
                sb.Append("  [").Append(go.name).AppendLine("]");
        }

        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (child.gameObject.activeSelf)
                DrawTree(child, sb);
        }
    }

    // Every active object of that name, depth-first through every root object.
    static List<GameObject> FindActive(string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
                Collect(t, name, found);
        }
        return found;
    }

    static bool IsPath(Transform t, string path)
    {
        string[] names = path.Split('/');
        if (names.Length < 2)
            return false;
        for (int i = names.Length - 1; i >= 0; --i, t = t.parent)
        {
            if (t == null || t.name != names[i])
                return false;
        }
        return true;
    }

    static void Collect(Transform t, string name, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf)
            return;
        if (t.name == name || IsPath(t, name))
            found.Add(t.gameObject);
        for (int i = 0; i < t.childCount; ++i)
            Collect(t.GetChild(i), name, found);
    }
}
