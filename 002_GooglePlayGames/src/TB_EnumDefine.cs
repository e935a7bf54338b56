/// <summary>
/// Codes the tables and the server share.
/// </summary>
public class TB_EnumDefine
{
	/// <summary>
	/// iRewardType of a reward: REWARD_TYPE_n is code n (0 none, 1 coin, 2 gem, 4 exp, 10 coupon,
	/// 11 friend point, 12 trophy, 20 item, 30 birthstone).
	/// </summary>
	public enum REWARD_TYPE
	{
		REWARD_TYPE_0 = 0,
		REWARD_TYPE_1 = 1,
		REWARD_TYPE_2 = 2,
		REWARD_TYPE_4 = 4,
		REWARD_TYPE_10 = 10,
		REWARD_TYPE_11 = 11,
		REWARD_TYPE_12 = 12,
		REWARD_TYPE_20 = 20,
		REWARD_TYPE_30 = 30,
	}
}
