/*
 * Owns every live judge by ID and ticks them. Removal is deferred: RemoveJudge only queues an ID,
 * and the next Tick destroys the queued judges before ticking the rest. This order matters because
 * judges call RemoveJudge from their own Tick while the dictionary is being enumerated. Removing
 * entries during that enumeration would break it.
 */
using UnityEngine;
using System.Collections.Generic;

public class KJudgeManager : KMonoSingletonGeneratable<KJudgeManager>
{
    private GameObject				m_goRootJudge;
	private Dictionary<int, KJudge> m_judges = new Dictionary<int, KJudge>();
    private List<int>               m_removeIDs = new List<int>();
    private int                     m_unique    = 1;

    public bool Init()
    {
        m_unique   = 1;
        return true;
    }

    public void Tick()
    {
        int		cnt = m_removeIDs.Count;
		if ( cnt > 0 )
		{
			for ( int i = 0; i < cnt; ++i )
			{
                int ID = m_removeIDs[i];
				DeleteJudge( ID );
			}
			m_removeIDs.Clear();
		}

		Dictionary<int, KJudge>.Enumerator e = m_judges.GetEnumerator();
		while ( e.MoveNext() )
		{
			KJudge judge = e.Current.Value;
			judge.Tick();
		}
    }

    /// <summary>
    /// Creates a bare object at pos that carries a circle judge. The default lifetime of -1 keeps
    /// the judge until RemoveJudge is called.
    /// </summary>
    public KJudgeCircle CreateJudgeCircle(Vector3 pos, float radius, float lifeTime = -1.0f)
    {
        GameObject  go      = new GameObject();              
        go.transform.position = pos;

        KJudgeCircle    judge   = go.AddComponent<KJudgeCircle>();        
        judge.Init();
        judge.SetData(radius);
        judge.LifeTime = lifeTime;
        AddJudge(judge);

        go.name = "judge normal : ID = " + judge.ID;
               
        return judge;                
    }

    public void RemoveJudge(int ID)
    {
		m_removeIDs.Add( ID );
    }

	private void DeleteJudge(int ID)
	{
		KJudge  judge   = m_judges[ID];
		m_judges.Remove( ID );
		GameObject.Destroy(judge.gameObject);
	}

    /// <summary>
    /// The root object is created on first use and parents every judge. IDs are handed out in
    /// increasing order from m_unique.
    /// </summary>
    private void AddJudge(KJudge judge)
    {
        if(null == m_goRootJudge)
        {
            m_goRootJudge      = new GameObject("root_judge");
        }

        KUtil.AttachNode(m_goRootJudge, judge.gameObject);
        m_judges.Add(m_unique, judge);
        judge.ID = m_unique;
        ++m_unique;
    }
}
