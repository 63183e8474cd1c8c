/*
 * Rebuilds the mail list. Init finds the grid and fills it, and UpdateMailList destroys the grid's
 * children, sorts the manager's mail, clones one cell per mail with a KMailItem initialised from
 * it, then repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class KMailWindow : KWindow
{
	UIGrid	m_grid;

	public override bool Init()
	{
		base.Init();

		m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
		UpdateMailList();
		return true;
	}

	public void UpdateMailList()
	{
		NGUITools.DestroyChildren(m_grid.transform);
		KMonoSingletonGeneratable<KMailManager>.Instance.Sort();

		List<KMail> mails = KMonoSingletonGeneratable<KMailManager>.Instance.Mails;
		for (int i = 0; i < mails.Count; ++i)
		{
			KMail mail = mails[i];

			GameObject obj = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_mail");
			KUtil.AttachNodeIdentity(m_grid.gameObject, obj);
			KMailItem mailItem = obj.AddComponent<KMailItem>();

			mailItem.Init(mail);
		}

		m_grid.Reposition();
	}
}
