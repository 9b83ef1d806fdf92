/*
 * Declares an empty class that has only a parameterless constructor.
 */
using UnityEngine;
using Skill;

public class SkillPrint {
	
	public SkillPrint()
	{
	}
	
}
