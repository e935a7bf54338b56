using UnityEngine;

/// <summary>
/// Bridge to the review plugin: the market's review page of this game and the main quest after
/// which the game asks for a review.
/// </summary>
public class DRATADEXReviewPlugin : DRATADEXCommonPluginInterface
{
	private AndroidJavaObject m_Review;

	public DRATADEXReviewPlugin()
	{
		m_Review = CreatePlugin("com.galrarex.review.ReviewPlugin");
	}

	public int getReviewQuestID()
	{
		return m_Review.Call<int>("CS_GetReviewQuestID");
	}

	public void showReviewPage()
	{
		m_Review.Call("CS_ShowReviewPage");
	}
}
