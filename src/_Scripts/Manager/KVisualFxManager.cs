using UnityEngine;
using System.Collections.Generic;

//! KVisualFxManager 이펙트(vfx/...)를 만들어 유닛의 노드나 월드 위치에 붙이고, 시간이 되면 지운다.
public class KVisualFxManager : KMonoSingletonGeneratable<KVisualFxManager>
{
    #region Members

    List<GameObject> m_vfxs = new List<GameObject>();

    #endregion

    #region Methods

    public bool Init()
    {
        return true;
    }

    //! 살아 있는 이펙트를 모두 지운다. (씬 종료)
    public void Clear()
    {
        for (int i = 0; i < m_vfxs.Count; ++i)
        {
            if (null != m_vfxs[i])
            {
                Destroy(m_vfxs[i]);
            }
        }
        m_vfxs.Clear();
    }

    //! path 의 이펙트를 만든다.
    //! node 가 있으면 parent 안의 그 노드 기준 offset 에(attach 면 노드에 붙여서), 없으면 월드 위치 offset 에(attach 면 parent 에 붙여서) 놓는다.
    //! duration 이 0 보다 크면 그 시간 뒤에 지운다. (0 이하: 이펙트가 스스로 끝나거나 만든 쪽이 지운다)
    public GameObject CreateVisualFx(GameObject parent, string path, string node, Vector3 offset, float scale, float speed, float duration, bool attach = true)
    {
        GameObject vfx = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(path);
        if (null == vfx)
        {
            return null;
        }

        Transform tm = vfx.transform;
        Vector3 localScale = tm.localScale * scale;

        Transform tmNode = null;
        if (null != parent && false == string.IsNullOrEmpty(node))
        {
            GameObject goNode = KUtil.FindGameObjectByName(parent, node);
            tmNode = (null != goNode) ? goNode.transform : parent.transform;
        }

        if (null != tmNode)
        {
            if (attach)
            {
                tm.SetParent(tmNode, false);
                tm.localPosition = offset;
                tm.localRotation = Quaternion.identity;
            }
            else
            {
                tm.position = tmNode.position + tmNode.rotation * offset;
                tm.rotation = tmNode.rotation;
            }
        }
        else
        {
            if (attach && null != parent)
            {
                tm.SetParent(parent.transform, false);
            }
            tm.position = offset;
        }
        tm.localScale = localScale;

        m_vfxs.RemoveAll(go => null == go);
        m_vfxs.Add(vfx);

        if (duration > 0.0f)
        {
            Destroy(vfx, duration);
        }

        return vfx;
    }

    #endregion
}
