// Stand-in for the Java class com.galrarex.review.ReviewPlugin, the review plugin: no quest is set
// to ask for a review after (quest id 0), and the market's review page is not shown.
namespace Android
{
	public class ReviewPlugin
	{
		public const int NO_REVIEW_QUEST = 0;

		public ReviewPlugin(Activity activity) { }

		public int CS_GetReviewQuestID() { return NO_REVIEW_QUEST; }

		public void CS_ShowReviewPage() { }
	}
}
