/*
 * Static helpers that find points on a game object through its CenterOffset component, and that
 * rewrite fixed character positions in skill ID strings.
 */
using UnityEngine;

namespace GameElement{
	public class GetElement{

		/// <summary>
		/// A null object returns the fixed point (1000, 1000, 1000) instead of throwing; GetTop and
		/// GetBottom have no such check.
		/// </summary>
		public static Vector3 GetCenter(GameObject gobj){
			if(gobj != null)	
				return gobj.GetComponent<CenterOffset>().m_center;
			else
				return new Vector3(1000.0f, 1000.0f, 1000.0f);
		}
		
		public static Vector3 GetTop(GameObject gobj){
			return gobj.GetComponent<CenterOffset>().m_center + new Vector3(0,2,0);
		}
		
		public static Vector3 GetBottom(GameObject gobj){
			return gobj.GetComponent<CenterOffset>().m_center + new Vector3(0,-2,0);
		}

        /// <summary>
        /// Sets characters 5, 6 and 7 to '0', '0' and '1', so "90002123" becomes "90002001". An ID
        /// shorter than eight characters makes Remove throw.
        /// </summary>
        public static string GetSkillDefaultID(string id)
        {
            id = id.Remove(7, 1).Insert(7, "1");
            id = id.Remove(6, 1).Insert(6, "0");
            id = id.Remove(5, 1).Insert(5, "0");
            return id.Remove(7, 1).Insert(7, "1");
        }

        /// <summary>
        /// Order 0 keeps the ID. Any order below 5, including negative ones, sets character 7 to
        /// '3', and any higher order sets it to '4'.
        /// </summary>
        public static string GetSkillOrderID(string id,int order)
        {
            if (order == 0)
                return id;
            else if (order < 5)
                return id.Remove(7, 1).Insert(7, "3");
            else
                return id.Remove(7, 1).Insert(7, "4");
        }
	}

}
