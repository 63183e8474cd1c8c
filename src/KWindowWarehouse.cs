using UnityEngine;

public class KWarehouseWindow : KWindow
{
	UIScrollView	m_sv;			//Scroll View Component
	UIGrid 			m_grid;			//Item Grid Component

	eITEM_CATEGORY m_currentCategory = eITEM_CATEGORY.NONE;
	/// <summary>
	/// Four tabs, indexed by the category's integer value.
	/// </summary>
	UIButton[] m_tabs = new UIButton[4];

	public override bool Init()
	{
		base.Init();

		//창고 창의 스크롤 뷰 컴포넌트 가져오기 
		m_sv = gameObject.GetComponentInChildren<UIScrollView>();

		//창고 창에 그리드 컴포넌트
		m_grid = gameObject.GetComponentInChildren<UIGrid>(true);

		//탭 버튼 설정
		for(eITEM_CATEGORY type = eITEM_CATEGORY.WEAPON; (int)type < 4; type++)
		{
			// The category value indexes m_tabs, so every category in the loop must stay below 4.
			// Renaming each tab to its enum name lets OnClickTab parse it back.
			int i = (int)type;

			m_tabs[i] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", i+1));
			UIEventListener.Get(m_tabs[i].gameObject).onClick = OnClickTab;
			m_tabs[i].name = type.ToString();
		}

		//처음에는 무기 탭으로 시작하게 한다.
		SetCategory(eITEM_CATEGORY.WEAPON);

		return true;
	}

	public override void UpdateWindow()
	{
		SetCategory(m_currentCategory);
	}

	//탭 버튼을 눌렀을 때 콜백 메소드
	public void OnClickTab(GameObject go)
	{
		// Enum.Parse throws if the tab's name is not a category name.
		eITEM_CATEGORY category = (eITEM_CATEGORY)System.Enum.Parse(typeof(eITEM_CATEGORY), go.name);
		SetCategory(category);
	}

	//아이템을 눌렀을 때
	public void OnClickItem(GameObject go)
	{
		//클릭된 아이템 UID를 저장 
		KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID = ulong.Parse(go.name);

		KItem item = KMonoSingletonGeneratable<KMy>.Instance.GetSelectItem();

		if(item.m_identify == false)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, "알  림", "아이템을 감별하시겠습니까?",
														(GameObject sender)=>
														{
															// Identification is requested by the item's class
															// and type.
															KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_IDENTITY(item.m_class, item.m_type);
														});
		}
		else
		{	
			KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		}
	}

	//아이템 종류를 변경적용하는 함수
	public void SetCategory(eITEM_CATEGORY category)
	{
		//카테고리 변경
		m_currentCategory = category;

		//grid 초기화
		NGUITools.DestroyChildren(m_grid.transform);

		KUser user = KMonoSingletonGeneratable<KMy>.Instance.User;

		for( int i=0; i<user.m_warehouse.Count ; i++ )
		{
			//아이템을 탭 정보(무기, 갑옷 등 구분해주는 정보 )에 맞게 그리드에 넣어준다.
			KItem item = user.m_warehouse[i];

			//카테고리에 가져온 탭 정보와 아이템 카테고리가 일치하지 않으면 넘어간다.
			if(item.GetCategory() != category)
				continue;

			GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/item");
			// The ID used as the name is what OnClickItem reads back.
			clone.name = item.m_ID.ToString();
			KUtil.AttachNodeIdentity(m_grid.gameObject, clone);

			KItemGrid itemGrid = clone.AddComponent<KItemGrid>();
			itemGrid.Init();
			itemGrid.SetItem(item);

			//버튼에 함수 연결
			UIEventListener.Get(clone).onClick = OnClickItem;
		}

		// Reposition runs after all cells are added, then the scroll view returns to its start.
		m_grid.Reposition();
		m_sv.ResetPosition();
	}
}
