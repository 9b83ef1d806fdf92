/*
 * Picks skill targets along the x axis for one releasing unit. Find clears m_targets and chooses
 * the side from the skill type. Then, by range, it takes the releaser itself, one unit, a group or
 * a whole side, and returns an aim point or null. Callers read the picks through GetTargetsCount
 * and GetTarget. Every test measures only the x gap between centers and reads units by side from
 * CharacterList. The releaser must carry StarStrike_ArmyUnit. Far skills first try a ring chosen
 * by Far, then fall back to the plain search.
 */
using UnityEngine;
using System.Collections.Generic;
using Skill;

namespace Skill
{
	public class SkillFindTarget
	{	
		#region 上层

		/// <summary>
		/// Rebuilt by each Find call, so it holds only the last call's picks.
		/// </summary>
		private List<GameObject> m_targets;
		
		private GameObject m_releaser;
				
		public SkillFindTarget(GameObject releaser)
		{
			m_releaser=releaser;
			m_targets=new List<GameObject>();
		}
		
		public int GetTargetsCount()
		{
			return m_targets.Count;
		}
		
		/// <summary>
		/// Returns null instead of throwing when index is at or past Count.
		/// </summary>
		public GameObject GetTarget(int index)
		{
			if(m_targets.Count <= index)
			{
				return null;
			}
			return m_targets[index];
		}
		
		//寻找目标
		public Vector3? Find(int distance,int scope,int type,int range, bool isFar)
		{			 
			m_targets.Clear();
			
			Owner targetOwner;
			Owner owner=m_releaser.GetComponent<StarStrike_ArmyUnit>().owner;

			Vector3? vec=null;
						
			targetOwner=owner;			
			if(type == 1 || type == 4 || type == 8 || type == 9)
			{
				// Owner is read as 0 or 1 here, so 1 minus it gives the other side. Types 1, 4, 8
				// and 9 target the other side; every other type keeps the releaser's side.
				targetOwner=(Owner)(1-(int)owner);
			}
			
			if(type == 2 || type == 3 || type == 5 || type == 6 || type == 7 || type ==10)
			{
				targetOwner=owner;
			}
			
			// Range 0 adds only the releaser and returns null, so a null result does not always
			// mean no targets.
			if(range == 0)
			{
				vec=Self();
			}
			
			if(range == 1)
			{
				if (isFar) {
					// Far gives a ring shift or -1, and Single picks within that ring. On null,
					// Near takes the closest live unit ahead within distance.
					vec=Single(distance,Far(distance,scope, targetOwner),scope,targetOwner);
					if (vec!=null)
					{
						return vec;
					}
					
					vec=Single(Near(distance,targetOwner));
					
				} else {
					vec=Single(Near(distance,targetOwner));
				}
			}
			
			if(range == 2)
			{
				if (isFar) {
					// Group returns null only when it added nothing, so the fallback starts from
					// an empty m_targets.
					vec = Group(distance,Far(distance,scope, targetOwner),scope,owner,targetOwner);
					if (vec!=null) {
						return vec;
					}
					
					vec = Group(distance, owner,targetOwner);
					
				} else {
					vec = Group(distance,owner,targetOwner);
				}
			}

			// Any range outside 0 to 3 leaves m_targets empty and returns null.
			if(range == 3)
			{
				vec = All(distance,targetOwner);
			}
			
			return vec;
		}

		private bool IsInForward(GameObject gobj)
		{
			if(gobj == null)
			{
				return false;
			}

			// A JERRY releaser looks toward +x and any other toward -x. A unit at equal x is never
			// ahead.
			if(m_releaser.GetComponent<StarStrike_ArmyUnit>().owner == Owner.JERRY)
			{
				if(GameElement.GetElement.GetCenter(gobj).x > GameElement.GetElement.GetCenter(m_releaser).x)
				{
					return true;
				}
			}
			else
			{
				if(GameElement.GetElement.GetCenter(gobj).x < GameElement.GetElement.GetCenter(m_releaser).x)
				{
					return true;
				}
			}
			
			return false;
		}
		
		private bool IsInDistance(GameObject gobj,int distance)
		{
			if(gobj == null)
			{
				return false;
			}

			// The test is inclusive: a unit exactly distance away on x counts.
			if(Mathf.Abs(GameElement.GetElement.GetCenter(gobj).x - GameElement.GetElement.GetCenter(m_releaser).x) <= distance)
			{
				return true;
			}

			return false;						
		}

		private bool IsLife(GameObject gobj)
		{	
			// Objects without StarStrike_ArmyUnit are read as StarStrike_Base. Both kinds count as
			// alive while currentLife is above zero.
			StarStrike_ArmyUnit unit=gobj.GetComponent<StarStrike_ArmyUnit>();
			if (unit == null) {				
				StarStrike_Base baseUnit =gobj.GetComponent<StarStrike_Base>();
				if (baseUnit.currentLife >0) {
					return true;
				}
				return false;			
			}
			
			if (unit.currentLife > 0) {					
				return true;
			}
			
			return false;
		}

		private bool IsInArea(GameObject gobj,int distance,float radius)
		{
			if(gobj == null)
			{
				return false;
			}
			
			float dis=Mathf.Abs(GameElement.GetElement.GetCenter(gobj).x-GameElement.GetElement.GetCenter(m_releaser).x);
			
			// This is an open band around distance. With distance 300 and radius 50, gaps strictly
			// between 250 and 350 pass, but 250 and 350 do not.
			if(dis > distance-radius  &&  dis < distance+radius)
			{
				return true;
			}

			return false;
		}
		
		private float Distance(GameObject a,GameObject b)
		{
			return Mathf.Abs(GameElement.GetElement.GetCenter(a).x - GameElement.GetElement.GetCenter(b).x);
		}
		
		#endregion

		#region	底层

		private GameObject Near(int distance, Owner target)
		{
			float dis = float.PositiveInfinity;
						
			GameObject nearest=null;
			
			for(int i=0;i<CharacterList.getCharacterList().GetCount(target);++i)
			{
				GameObject gobj=CharacterList.getCharacterList().Get(target,i);
				
				if(IsInForward(gobj) && IsInDistance(gobj,distance) && IsLife(gobj))
				{				
					float tDis = Distance(m_releaser,gobj);
					// Using <= lets a later unit at an equal gap replace an earlier one. With no
					// match the result stays null.
					if(tDis <= dis)
					{
						dis = tDis;
						nearest = gobj;					
					}
				}
			}				
				
			return nearest;
		}
		
		/// <summary>
		/// Picks which ring to aim at: 0 for the main ring, +scope for one further out, -scope for
		/// one nearer, -1 when none holds a live unit ahead. A main-ring hit stops the scan; a
		/// further-ring hit always beats a nearer one.
		/// </summary>
		private int Far(int distance,int scope,Owner target)
		{
			Priority tier = Priority.FOURTHLY;
			GameObject gobj;
			for(int i=0;i<CharacterList.getCharacterList().GetCount(target);++i)
			{				
				gobj = CharacterList.getCharacterList().Get(target,i);
				
				// The rings test only direction and life, not the distance limit that Near uses.
				if(!(IsInForward(gobj) && IsLife(gobj)))
				{
					continue;
				}
				
				// Each ring has half-width scope/2. With distance 300 and scope 100 the rings are
				// 250–350, 350–450 and 150–250, and a gap of exactly 250 or 350 falls in none.
				if(IsInArea(gobj,distance,scope*0.5f))
				{
					tier = Priority.FIRST;
					break;
				}
				
				if(IsInArea(gobj,distance+scope,scope*0.5f))
				{
					tier = Priority.SECOND;
					continue;
				}

				if(IsInArea(gobj,distance-scope,scope*0.5f))
				{
					if(tier > Priority.THIRDLY)
					{
						tier = Priority.THIRDLY;
					}
				}
			}
				
			switch(tier)
			{
				case Priority.FIRST : return 0;
				// The shift is the ring's own offset, so Single and Group search the ring found here.
				case Priority.SECOND : return scope;
				case Priority.THIRDLY : return -scope;	
			}
			
			return -1;
		}
		
		private Vector3? Self()
		{
			m_targets.Add(m_releaser);
			return null;
		}		

		private Vector3? Single(GameObject gobj)
		{
			if(gobj != null)
			{
				m_targets.Add(gobj);

				return GameElement.GetElement.GetCenter(gobj);
			}
			return null;
		}

		private Vector3? Single(int distance,int shift,int scope,Owner target)
		{
			// -1 is Far's answer when no ring holds a live unit ahead.
			if(shift == -1)
			{
				return null;
			}
			
			GameObject picked=null;
			
			// A negative shift picks the nearest unit in the ring; zero or positive picks the
			// farthest. The comparisons are strict, so the first of equal gaps is kept.
			if (shift<0) 
			{//最近
				float dis = float.PositiveInfinity;
				for(int i=0;i<CharacterList.getCharacterList().GetCount(target);++i)
				{			
					GameObject gobj=CharacterList.getCharacterList().Get(target,i);
					if(IsInForward(gobj) && IsInArea(gobj,distance+shift,scope*0.5f) && IsLife(gobj))
					{
						float tDis = Distance(m_releaser,gobj);
						if(tDis < dis)
						{
							dis = tDis;
							picked = gobj;
						}
					}
				}				
			} else {//最远
				float dis = -1;
				for(int i=0;i<CharacterList.getCharacterList().GetCount(target);++i)
				{			
					GameObject gobj=CharacterList.getCharacterList().Get(target,i);
					if(IsInForward(gobj) && IsInArea(gobj,distance+shift,scope*0.5f) && IsLife(gobj))
					{
						float tDis = Distance(m_releaser,gobj);
						if(tDis > dis)
						{
							dis = tDis;
							picked = gobj;
						}
					}
				}		
			}
						
			if(picked != null)
			{
				m_targets.Add(picked);
				return GameElement.GetElement.GetCenter(picked);
			}
			
			return null;
		}
		
		private Vector3? Group(int distance,int shift,int scope,Owner owner,Owner target)
		{	
			for(int i=0;i<CharacterList.getCharacterList().GetCount(target);++i)
			{			
				GameObject gobj=CharacterList.getCharacterList().Get(target,i);
				if(IsInForward(gobj) && IsInArea(gobj,distance+shift,scope*0.5f) && IsLife(gobj))
				{
					m_targets.Add(gobj);
				}
			}

			if(m_targets.Count > 0)
			{
				// The aim point is distance+shift from the releaser center on x, toward +x for
				// owner value 0 and -x for 1. For example, distance 300, shift 100 and owner 1
				// give the center minus 400.
				return GameElement.GetElement.GetCenter(m_releaser)+(1-2*(int)owner) * new Vector3((distance+shift),0f,0f);
			}

			return null;
		}
		
		private Vector3? Group(int distance,Owner owner,Owner target)
		{	
			for(int i=0;i<CharacterList.getCharacterList().GetCount(target);++i)
			{			
				GameObject gobj=CharacterList.getCharacterList().Get(target,i);
				
				if(IsInForward(gobj) && IsInDistance(gobj,distance) && IsLife(gobj))
				{
					m_targets.Add(gobj);					
				}
			}
			
			if(m_targets.Count > 0)
			{
				return GameElement.GetElement.GetCenter(m_releaser)+(1-2*(int)owner) * new Vector3((distance),0f,0f);
			}
			return null;
		}
		
		private Vector3? All(int distance,Owner target)
		{
			// Adds every unit of the side and skips the direction, distance and life tests.
			m_targets.AddRange(CharacterList.getCharacterList().Gets(target));
			
			// The sign is 1-2*(1-target): +x for target value 1 and -x for 0.
			return GameElement.GetElement.GetCenter(m_releaser)+(1-2*(1-(int)target)) * new Vector3(distance,0f,0f);
		}
		
		#endregion
	}
}
