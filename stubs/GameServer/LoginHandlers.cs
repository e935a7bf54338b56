// Stand-in for the game server's login and sync commands: the four logins (emulator, pass hub,
// HUB2 guest, HUB2) find or create the account and issue its login key; the syncs answer the
// account's state; the hub and facebook binds and the account reset change who owns which account.
using System.Linq;

namespace GameServer
{
	static class LoginHandlers
	{
		/// <summary>INFLOW_TYPE of the accounts a login makes: 0 emulator, 2 hub.</summary>
		const int INFLOW_EMULATOR = 0, INFLOW_HUB = 2;
		/// <summary>SettingManager.m_iFacebookLoginBonus: gems the first facebook bind pays.</summary>
		const int FACEBOOK_BIND_GEMS = 10;
		/// <summary>SettingManager.m_iHubLoginBonus: gems a guest account's first bind to a hub account pays.</summary>
		const int HUB_BIND_GEMS = 10;

		static void Login(Call c, Account acc)
		{
			acc.szLoginKey = c.state.NewLoginKey();
			acc.iLastLoginTime = c.lNow;
			c.acc = acc;
			c.Put("szLoginKey", acc.szLoginKey);
			c.Put("iAccountId", acc.iAccountId);
			c.Put("iServerTime", c.lNow);
		}

		[Command("emulator_login", true)]
		static void EmulatorLogin(Call c)
		{
			string udid = c.Str("szUDID");
			if (udid.Length == 0) { c.Fail(Err.SERVER_REQUIRED_PARAM_NOT_EXIST); return; }
			Login(c, c.state.FindOrCreate(a => a.szUDID == udid, a => { a.szUDID = udid; a.iInflowType = INFLOW_EMULATOR; }));
		}

		[Command("pass_hub_login", true)]
		static void PassHubLogin(Call c)
		{
			long lHubUid = c.Long("iHubUid");
			Login(c, c.state.FindOrCreate(a => a.lHubUid == lHubUid && a.lHubUid != 0, a => { a.lHubUid = lHubUid; a.iInflowType = INFLOW_HUB; }));
		}

		[Command("hub2_guest_login", true)]
		static void Hub2GuestLogin(Call c)
		{
			long lGuestUid = c.Long("iGuestUid");
			if (lGuestUid == 0) { c.Fail(Err.SERVER_ERROR_HUB_SESSION_VERIFY_FAILED); return; }
			Login(c, c.state.FindOrCreate(a => a.lGuestUid == lGuestUid, a => { a.lGuestUid = lGuestUid; a.iInflowType = INFLOW_HUB; }));
		}

		/// <summary>bReLogin (after a bind) finds the account the hub uid now owns, which may be another one.</summary>
		[Command("hub2_login", true)]
		static void Hub2Login(Call c)
		{
			long lHubUid = c.Long("iHubUid");
			if (lHubUid == 0) { c.Fail(Err.SERVER_ERROR_HUB_SESSION_VERIFY_FAILED); return; }
			Login(c, c.state.FindOrCreate(a => a.lHubUid == lHubUid, a => { a.lHubUid = lHubUid; a.iInflowType = INFLOW_HUB; }));
		}

		[Command("check_ver", true)]
		static void CheckVer(Call c)
		{
			c.Put("szFTPURL", c.state.szFTPURL);
		}

		[Command("notice", true)]
		static void Notice(Call c)
		{
			c.Put("notice_list", c.state.notices.Select(n => new { szMessage = n }).ToList());
		}

		/// <summary>The keep-alive; its reply is never read.</summary>
		[Command("alive", true)]
		static void Alive(Call c)
		{
		}

		[Command("full_synchronize")]
		static void FullSync(Call c)
		{
			Account a = c.acc;
			c.PutUser();
			c.PutItems();
			c.PutUnits();
			c.PutSkills();
			c.Put("building_list", a.buildings);
			c.PutQuests();
			c.Put("questProduct_list", a.questProducts);
			c.Put("iMailCount", a.UnreadMailCount());
			c.Put("bReview", a.bReviewRewarded);
			c.Put("bCompleteCollection", MiscHandlers.HasCompleteCollection(c));
			c.Put("bNewCollectionUnit", a.bNewCollectionUnit);
			c.Put("scenario", a.scenario);
		}

		[Command("simple_synchronize")]
		static void SimpleSync(Call c)
		{
			c.PutUser();
			c.Put("iMailCount", c.acc.UnreadMailCount());
			c.Put("mailCount_list", new int[0]);
		}

		[Command("user_info")]
		static void UserInfo(Call c)
		{
			c.PutUser();
		}

		/// <summary>infoType_bitSet: 1 user, 2 items, 4 units; the collection marks always come along.</summary>
		[Command("info_pack")]
		static void InfoPack(Call c)
		{
			int iBits = c.Int("infoType_bitSet");
			if ((iBits & 1) != 0) c.PutUser();
			if ((iBits & 2) != 0) c.PutItems();
			if ((iBits & 4) != 0) c.PutUnits();
			c.Put("bCompleteCollection", MiscHandlers.HasCompleteCollection(c));
			c.Put("bNewCollectionUnit", c.acc.bNewCollectionUnit);
		}

		[Command("items_info")]
		static void ItemsInfo(Call c)
		{
			c.PutItems();
		}

		[Command("units_info")]
		static void UnitsInfo(Call c)
		{
			c.PutUnits();
		}

		/// <summary>Whether the hub account the guest would bind to already owns another account.</summary>
		[Command("check_bind_hub2")]
		static void CheckBindHub2(Call c)
		{
			long lHubUid = c.Long("iCandidateHubUid");
			c.Put("bExistAccount", lHubUid != 0 && c.state.Accounts.Any(a => a.lHubUid == lHubUid && a != c.acc));
		}

		/// <summary>
		/// bSelectGuestData: this (guest) account becomes the hub uid's (the first time, with
		/// HUB_BIND_GEMS), and an account the hub uid had loses it. Otherwise nothing changes here: the
		/// hub uid keeps its account, which the next hub2_login (bReLogin) finds.
		/// </summary>
		[Command("bind_hub2")]
		static void BindHub2(Call c)
		{
			long lHubUid = c.Long("iCandidateHubUid");
			if (lHubUid == 0) { c.Fail(Err.SERVER_ERROR_HUB_BIND_NOT_PAIR); return; }
			if (!c.Bool("bSelectGuestData")) return;
			foreach (Account other in c.state.Accounts.Where(a => a.lHubUid == lHubUid && a != c.acc))
				other.lHubUid = 0;
			if (c.acc.lHubUid == 0) c.acc.user.iUserGem += HUB_BIND_GEMS;
			c.acc.lHubUid = lHubUid;
			c.acc.iInflowType = INFLOW_HUB;
		}

		[Command("bind_facebook")]
		static void BindFacebook(Call c)
		{
			string szFacebookId = c.Str("szFacebookId");
			if (szFacebookId.Length == 0) { c.Fail(Err.SERVER_REQUIRED_PARAM_NOT_EXIST); return; }
			if (c.acc.szFacebookId.Length > 0 && c.acc.szFacebookId != szFacebookId) { c.Fail(Err.SERVER_ERROR_ALREADY_FACEBOOK_BIND); return; }
			if (c.acc.szFacebookId.Length == 0)
			{
				c.acc.szFacebookId = szFacebookId;
				c.acc.user.iUserGem += FACEBOOK_BIND_GEMS;
			}
			c.PutUser();
		}

		[Command("reset_account")]
		static void ResetAccount(Call c)
		{
			c.state.Reset(c.acc);
		}
	}
}
