using UnityEngine;

/// <summary>
/// The kinds of hero active skills (tb_heroskill iSkillType) and the records of one use: what
/// each card received, and what the caster itself gained.
/// </summary>
public class ActiveSkillManager : MonoBehaviour
{
	public enum ACTIVE_SKILL_TYPE
	{
		ADD_HP					= 1,	// the caster's max HP rises and it heals that much
		SPELL_DAMAGE_ADD_HP		= 2,	// magic hit, the caster heals
		MELEE_LEECH_ATTACK		= 3,	// melee hit, the caster heals
		ADD_PHYSICAL_ATTACK		= 4,	// physical hit with an attack buff
		ADD_SPELL_ATTACK		= 5,	// magic hit with a spell buff
		PHYSICAL_DAMAGE			= 6,	// physical damage, no target priority
		SPELL_DAMAGE			= 7,	// magic damage, no target priority
		ADD_CRITICAL			= 8,	// hit that is always critical
		SPELL_DAMAGE_CHOICE		= 9,	// magic hit on one chosen target
		FIXED_PER_DAMAGE		= 10,	// damage of a percent of the target's max HP
		HEAL					= 11,	// heal of the caster's power
		HEAL_CHOICE				= 12,	// heal of one chosen ally
		PER_HEAL				= 13,	// heal of a percent of max HP
		FIXED_HEAL				= 14,	// heal of a fixed amount
		ADD_DEFENSE				= 15,	// defense buff
		ADD_AVOID				= 16,	// avoid buff
	}

	/// <summary>
	/// What one card received: damage or healing (iReceiveValue) and whether it was critical.
	/// </summary>
	public class ActiveSkillInfo
	{
		public int	iReceiveEffectCardIndex;
		public int	iReceiveValue;
		public bool	bCritical;
	}

	/// <summary>
	/// What the caster gained on the wind-up: for ADD_HP the new max HP and the healing, for the
	/// leech skills the healing (first value).
	/// </summary>
	public class ActiveSkillOpenseInfo
	{
		public int	iOpenseFirstValue;
		public int	iOpenseSecondValue;
	}
}
