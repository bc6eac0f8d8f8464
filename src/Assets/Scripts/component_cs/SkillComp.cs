/*
 * Looks up a skill by ID and, for self-type skills, adds the skill's effect through the attacker's
 * TSprite EffComp.
 */
using UnityEngine;


public class SkillComp:Comp
{

	public SkillComp ()
	{

	}


	/// <summary>
	/// attacker defaults to null but a self skill reads its TSprite, so callers using self skills
	/// must pass one.
	/// </summary>
	public void UseSkill(int skillID, GameObject attacker=null, GameObject target=null){
		SkillInfo skill = SkillInfoManager.GetIns ().GetSkill (skillID);
		switch (skill.type) {
		case SkillInfoManager.SKILL_TYPE_SELF:
			BuffSkill (skill, attacker);
			break;
		case SkillInfoManager.SKILL_TYPE_TARGET:
			break;
		case SkillInfoManager.SKILL_TYPE_NOTARGET:
			break;
		}
	}
	//添加自身buff
	void BuffSkill(SkillInfo skill,GameObject attacker){
		attacker.GetComponent <TSprite >().effComp .AddEff (skill .effID );
	}
	void TargetSkill(int id){
		
	}

	void NoTargetSkill(int id){
		
	}
}
