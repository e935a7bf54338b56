using UnityEngine;

/// <summary>
/// A business building (type 3): it earns its table coin every table produce time. An idle one
/// starts earning by touch.
/// </summary>
public class BizObject : BaseBuildObject
{
	protected override void OnClickIdle()
	{
		StartProduce(m_stBuildTable.iID, 1, m_stBuildTable.iProduceTime);
	}

	protected override Popup_UI_Controller.Popup_Mode_Style GetUseGemMode()
	{
		return Popup_UI_Controller.Popup_Mode_Style.USE_GEM_BUSINESS;
	}
}
