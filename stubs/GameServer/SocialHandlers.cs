// Stand-in for the game server's mail and friends: the mailbox (presents, friend requests),
// presents between friends, friend requests and removal, finding users, a user's record, invites,
// the points friends' battles earned, and server pushes (no device here, so none is delivered).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	static class SocialHandlers
	{
		/// <summary>MailFucPacket.MAIL_FUNC_TYPE.</summary>
		const int MAIL_READ = 0, MAIL_FRIEND_ACCEPT = 1, MAIL_FRIEND_REJECT = 2;
		/// <summary>Mail types (tb_Logstring iLogType): 1 a friend request, 2 a friend's present.</summary>
		const int MAIL_TYPE_FRIEND_REQUEST = 1, MAIL_TYPE_GIFT = 2;
		/// <summary>A present to a friend can be sent again after this long.</summary>
		const long GIFT_COOLDOWN_SECONDS = 24 * 3600;
		/// <summary>An invited friend can be invited again after this long.</summary>
		const long INVITE_COOLDOWN_SECONDS = 7 * 24 * 3600;
		/// <summary>How many users the recommend and adventurer lists show.</summary>
		const int LIST_SIZE = 5;

		/// <summary>The account's leader: its first equipped hero, else its first hero, else an empty unit.</summary>
		public static UnitDto Leader(Call c, Account a)
		{
			foreach (EquipUnitSlotDto slot in a.equipUnitSlots)
			{
				UnitDto unit = a.FindUnit(slot.iUnitId);
				if (unit != null && c.tables.IsHero(unit.iStaticUnitId)) return unit;
			}
			return a.units.FirstOrDefault(u => c.tables.IsHero(u.iStaticUnitId)) ?? new UnitDto();
		}

		static object FriendDto(Call c, Account a, bool bOwner)
		{
			long lGiftOff;
			c.acc.giftOffExpire.TryGetValue(a.iAccountId, out lGiftOff);
			return new
			{
				iUserId = a.iAccountId, iInflowType = a.iInflowType, hub_uid = a.lHubUid, szNickname = a.user.szNickname, szCountry = a.szCountry,
				iUserLevel = a.user.iUserLevel, iLastLoginDateTime = (int)a.iLastLoginTime, iUseOffExpireDate = 0L, iBattleOffExpireDate = 0L,
				iGiftOffExpireDate = lGiftOff, unit = Leader(c, a), iTrophy = a.user.iTrophy, bOwner = bOwner,
			};
		}

		static List<object> FriendList(Call c)
		{
			List<object> list = new List<object> { FriendDto(c, c.acc, true) };
			foreach (long lId in c.acc.friends)
			{
				Account friend = c.state.FindAccount(lId);
				if (friend != null) list.Add(FriendDto(c, friend, false));
			}
			return list;
		}

		static object SearchUserDto(Call c, Account a)
		{
			return new
			{
				iUserId = a.iAccountId, iInflowType = a.iInflowType, hub_uid = a.lHubUid, szNickname = a.user.szNickname, szCountry = a.szCountry,
				iUserLevel = a.user.iUserLevel, iWinCount = a.iWinCountInArena, iLoseCount = a.iLoseCountInArena, bFriend = c.acc.friends.Contains(a.iAccountId),
			};
		}

		static MailDto MailFrom(Account from, int iType, long lNow)
		{
			return new MailDto
			{
				iMailType = iType, iFromUserId = from.iAccountId, iFromUserHubUid = from.lHubUid, iFromUserInflowType = from.iInflowType,
				szFromUserCountry = from.szCountry, szNickname = from.user.szNickname, iReceiveTime = lNow,
			};
		}

		static void Deliver(Account to, MailDto mail)
		{
			mail.iMailId = to.NewId();
			to.mails.Add(mail);
		}

		static int FriendMax(Account a) { return a.user.iFriendSlotNumber; }

		static void MakeFriends(Account a, Account b)
		{
			if (!a.friends.Contains(b.iAccountId)) a.friends.Add(b.iAccountId);
			if (!b.friends.Contains(a.iAccountId)) b.friends.Add(a.iAccountId);
		}

		[Command("mail_count")]
		static void MailCount(Call c)
		{
			c.Put("iMailCount", c.acc.UnreadMailCount());
		}

		[Command("mail_list")]
		static void MailList(Call c)
		{
			c.Put("iMailCount", c.acc.UnreadMailCount());
			c.Put("mail_list", c.acc.mails);
		}

		/// <summary>READ takes a mail's present and deletes it; ACCEPT makes both friends; REJECT deletes a request.</summary>
		[Command("mail_function")]
		static void MailFunction(Call c)
		{
			List<MailFunctionDto> functions = c.List<MailFunctionDto>("mailFunction_list");
			foreach (MailFunctionDto f in functions)
			{
				MailDto mail = c.acc.mails.FirstOrDefault(m => m.iMailId == f.iMailId);
				if (mail == null) { c.Fail(Err.SERVER_ERROR_MAIL_NOT_EXIST); return; }
				bool bRequest = mail.iMailType == MAIL_TYPE_FRIEND_REQUEST;
				if (f.iMailFunctionType != MAIL_READ && f.iMailFunctionType != MAIL_FRIEND_ACCEPT && f.iMailFunctionType != MAIL_FRIEND_REJECT) { c.Fail(Err.SERVER_ERROR_UNDEFINED_FUNCTION_TYPE); return; }
				if (bRequest == (f.iMailFunctionType == MAIL_READ)) { c.Fail(Err.SERVER_ERROR_MAIL_ILLEGAL_FUNCTION); return; }
				if (f.iMailFunctionType == MAIL_FRIEND_ACCEPT)
				{
					Account from = c.state.FindAccount(mail.iFromUserId);
					if (from == null) { c.Fail(Err.SERVER_NOT_EXIST_ACCOUNT); return; }
					if (!c.acc.friends.Contains(from.iAccountId))
					{
						if (c.acc.friends.Count + functions.Count(x => x.iMailFunctionType == MAIL_FRIEND_ACCEPT) > FriendMax(c.acc)) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_FRIEND_USER); return; }
						if (from.friends.Count >= FriendMax(from)) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_FRIEND_OTHER); return; }
					}
				}
			}
			foreach (MailFunctionDto f in functions)
			{
				MailDto mail = c.acc.mails.First(m => m.iMailId == f.iMailId);
				if (f.iMailFunctionType == MAIL_READ) c.acc.Give(c.tables, mail.reward);
				if (f.iMailFunctionType == MAIL_FRIEND_ACCEPT) MakeFriends(c.acc, c.state.FindAccount(mail.iFromUserId));
				c.acc.mails.Remove(mail);
			}
			c.Put("iMailCount", c.acc.UnreadMailCount());
			c.PutUser();
			c.Put("mail_list", c.acc.mails);
			c.Put("friend_list", FriendList(c));
		}

		/// <summary>
		/// Sends each friend a present mail of tb_manage iFriendGift (col 6) friendship points (unless it
		/// turned presents off); the next present to the same friend waits GIFT_COOLDOWN_SECONDS.
		/// </summary>
		[Command("send_mail")]
		static void SendMail(Call c)
		{
			List<long> targets = c.List<long>("toUserId_list");
			foreach (long lId in targets)
			{
				long lOff;
				if (lId == c.acc.iAccountId) { c.Fail(Err.SERVER_ERROR_SEND_MAIL_TO_ME); return; }
				if (!c.acc.friends.Contains(lId) || c.state.FindAccount(lId) == null) { c.Fail(Err.SERVER_ERROR_NOT_EXIST_FRIEND); return; }
				if (c.acc.giftOffExpire.TryGetValue(lId, out lOff) && lOff > c.lNow) { c.Fail(Err.SERVER_ERROR_RESTRICTION_PRESENT); return; }
			}
			Tables.Row manage = c.tables.Manage();
			int iPoints = manage == null ? 0 : manage.Int(6);
			foreach (long lId in targets)
			{
				Account friend = c.state.FindAccount(lId);
				if (friend.bAcceptPresent)
				{
					MailDto mail = MailFrom(c.acc, MAIL_TYPE_GIFT, c.lNow);
					mail.szParam = c.Str("szMessage");
					mail.reward = new RewardDto { iRewardType = Tables.REWARD_FRIENDSHIP_POINT, iFriendshipPoint = iPoints };
					Deliver(friend, mail);
				}
				c.acc.giftOffExpire[lId] = c.lNow + GIFT_COOLDOWN_SECONDS;
			}
			c.PutUser();
			c.Put("friend_list", FriendList(c));
		}

		[Command("change_present_option")]
		static void ChangePresentOption(Call c)
		{
			c.acc.bAcceptPresent = c.Bool("bAcceptPresent");
			c.Put("bAcceptPresent", c.acc.bAcceptPresent);
		}

		/// <summary>The friends (the account's own entry first, bOwner); with bAdventurer also other users to take along as allies.</summary>
		[Command("friend_list")]
		static void FriendListCommand(Call c)
		{
			c.Put("friend_list", FriendList(c));
			List<object> adventurers = new List<object>();
			if (c.Bool("bAdventurer"))
				foreach (Account a in c.state.Accounts.Where(a => a != c.acc && !c.acc.friends.Contains(a.iAccountId)).OrderBy(a => Math.Abs(a.user.iUserLevel - c.acc.user.iUserLevel)).Take(LIST_SIZE))
					adventurers.Add(new { iUserId = a.iAccountId, iInflowType = a.iInflowType, hub_uid = a.lHubUid, szNickname = a.user.szNickname, unit = Leader(c, a) });
			c.Put("adventurer_list", adventurers);
		}

		/// <summary>Puts a friend-request mail (type 1, its log text takes szParam: the sender's nickname) into the other user's mailbox.</summary>
		[Command("request_friend")]
		static void RequestFriend(Call c)
		{
			long lId = c.Long("iFriendUserId");
			if (lId == c.acc.iAccountId) { c.Fail(Err.SERVER_ERROR_REQUEST_FRIEND_SAME_USER); return; }
			Account other = c.state.FindAccount(lId);
			if (other == null) { c.Fail(Err.SERVER_NOT_EXIST_ACCOUNT); return; }
			if (c.acc.friends.Contains(lId)) return;
			if (c.acc.friends.Count >= FriendMax(c.acc)) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_FRIEND_USER); return; }
			if (other.friends.Count >= FriendMax(other)) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_FRIEND_OTHER); return; }
			if (!other.mails.Any(m => m.iMailType == MAIL_TYPE_FRIEND_REQUEST && m.iFromUserId == c.acc.iAccountId))
			{
				MailDto request = MailFrom(c.acc, MAIL_TYPE_FRIEND_REQUEST, c.lNow);
				request.szParam = c.acc.user.szNickname;
				Deliver(other, request);
			}
		}

		[Command("remove_friend")]
		static void RemoveFriend(Call c)
		{
			long lId = c.Long("iFriendUserId");
			if (!c.acc.friends.Contains(lId)) { c.Fail(Err.SERVER_ERROR_NOT_EXIST_FRIEND); return; }
			c.acc.friends.Remove(lId);
			c.acc.giftOffExpire.Remove(lId);
			Account other = c.state.FindAccount(lId);
			if (other != null) other.friends.Remove(c.acc.iAccountId);
		}

		/// <summary>The user of that nickname (any case), or iUserId 0 when nobody has it.</summary>
		[Command("search_user")]
		static void SearchUser(Call c)
		{
			string name = c.Str("szNickname").Trim();
			Account found = c.state.Accounts.FirstOrDefault(a => a != c.acc && string.Equals(a.user.szNickname, name, StringComparison.OrdinalIgnoreCase));
			c.Put("searchUser", found == null ? (object)new { iUserId = 0L } : SearchUserDto(c, found));
		}

		/// <summary>Users who are not friends yet, nearest in level first.</summary>
		[Command("recommend_search_user")]
		static void RecommendSearchUser(Call c)
		{
			c.Put("searchUser_list", c.state.Accounts.Where(a => a != c.acc && !c.acc.friends.Contains(a.iAccountId))
				.OrderBy(a => Math.Abs(a.user.iUserLevel - c.acc.user.iUserLevel)).Take(LIST_SIZE).Select(a => SearchUserDto(c, a)).ToList());
		}

		/// <summary>Another user's record: leader hero, its equipped gear, arena record and ranks.</summary>
		[Command("battle_record")]
		static void BattleRecord(Call c)
		{
			Account a = c.state.FindAccount(c.Long("iTargetUserId"));
			if (a == null) { c.Fail(Err.SERVER_NOT_EXIST_ACCOUNT); return; }
			c.Put("iUserId", a.iAccountId);
			c.Put("iUserLevel", a.user.iUserLevel);
			c.Put("iInflowType", a.iInflowType);
			c.Put("hub_uid", a.lHubUid);
			c.Put("szNickname", a.user.szNickname);
			c.Put("szCountry", a.szCountry);
			c.Put("unit", Leader(c, a));
			c.Put("iHighestWinningPointInArena", a.iHighestWinningPointInArena);
			c.Put("iWinCountInArena", a.iWinCountInArena);
			c.Put("iLoseCountInArena", a.iLoseCountInArena);
			c.Put("bFriend", c.acc.friends.Contains(a.iAccountId));
			c.Put("enemyItem_list", BattleHandlers.EquippedItems(a));
			c.Put("userRanking_list", BattleHandlers.Rankings(c, a));
		}

		/// <summary>
		/// Counts the friends invited (one invite per uid each INVITE_COOLDOWN_SECONDS, else
		/// 12805); each seed inviteRewards step the count reaches pays its reward.
		/// </summary>
		[Command("invite_friend")]
		static void InviteFriend(Call c)
		{
			List<InviteFriendDto> sent = c.List<InviteFriendDto>("inviteInfo_list");
			List<InviteFriendDto> accepted = sent.Where(s => !c.acc.invites.Any(i => i.szInviteFriendUid == s.szInviteFriendUid && i.iInviteOffExpireDate > c.lNow)).ToList();
			if (sent.Count > 0 && accepted.Count == 0) { c.Fail(Err.SERVER_ERROR_DUPLECATE_INVITED_FRIEND); return; }
			int iBefore = c.acc.invites.Count;
			foreach (InviteFriendDto invite in accepted)
			{
				c.acc.invites.RemoveAll(i => i.szInviteFriendUid == invite.szInviteFriendUid);
				c.acc.invites.Add(new InviteFriendDto { iInviteType = invite.iInviteType, szInviteFriendUid = invite.szInviteFriendUid, iInviteOffExpireDate = c.lNow + INVITE_COOLDOWN_SECONDS });
			}
			List<RewardDto> rewards = new List<RewardDto>();
			foreach (var step in c.state.inviteRewards.Where(r => r.iInviteCount > iBefore && r.iInviteCount <= c.acc.invites.Count))
				rewards.AddRange(c.tables.ParseRewards(step.szReward));
			c.acc.Give(c.tables, rewards);
			c.PutUser();
			c.Put("invite", new { iInviteCount = c.acc.invites.Count });
			c.Put("inviteInfo_list", accepted.Select(i => new { i.iInviteType, i.szInviteFriendUid }).ToList());
			c.Put("reward_list", rewards);
		}

		[Command("come_in_invite")]
		static void ComeInInvite(Call c)
		{
			c.Put("invite", new { iInviteCount = c.acc.invites.Count });
			c.Put("inviteReward_list", c.state.inviteRewards.Select(r => new { r.iInviteCount, reward = c.tables.ParseRewards(r.szReward).FirstOrDefault() ?? new RewardDto() }).ToList());
			c.Put("invitedFriend_list", c.acc.invites);
			c.Put("bBindFacebookReward", c.acc.szFacebookId.Length > 0);
		}

		/// <summary>Moves the friendship points and trophies friends' battles earned into the user record.</summary>
		[Command("take_battle_social_point")]
		static void TakeBattleSocialPoint(Call c)
		{
			BattleSocialPointDto earned = c.acc.socialPoint;
			c.acc.user.iFriendshipPoint += earned.iFriendshipPoint;
			c.acc.user.iTrophy += earned.iTrophy;
			c.acc.socialPoint = new BattleSocialPointDto();
			c.PutUser();
			c.Put("battleSocialPoint", earned);
		}

		[Command("send_push")]
		static void SendPush(Call c)
		{
			Account target = c.state.FindAccount(c.Long("iTargetUserId"));
			if (target == null) { c.Fail(Err.SERVER_ERROR_REMOVED_USER); return; }
		}
	}
}
