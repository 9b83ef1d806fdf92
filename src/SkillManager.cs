/*
 * SkillMessagae holds one skill's settable fields, and ToString formats them for printing.
 * SkillExcelManger is a lazily created singleton that exposes a public dictionary of these records
 * keyed by int.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SkillMessagae {


	public int m_nID {
		get;
		set;
	}

	public string m_strName {
		get;
		set;
	}

	public int m_nCoolTime {
		get;
		set;
	}

	public int m_nTarget {
		get;
		set;
	}

	public int m_nType {
		get;
		set;
	}

	public int m_nCount {
		get;
		set;
	}

	public int m_nFixedValue {
		get;
		set;
	}

	public int m_nPercentageValue {
		get;
		set;
	}

	public int m_nEffectID {
		get;
		set;
	}

	public string m_strDes {
		get;
		set;
	}


	/// <summary>
	/// ToString leaves out m_nEffectID and prints the other nine properties in declaration order.
	/// </summary>
	public override string ToString()
	{
		return string.Format("[SkillMessagae: m_nID={0}, m_strName={1}, m_nCoolTime={2}, m_nTarget={3}, m_nType={4}, m_nCount={5}, m_nFixedValue={6}, m_nPercentageValue={7}, m_strDes={8}]", m_nID, m_strName, m_nCoolTime, m_nTarget, m_nType, m_nCount, m_nFixedValue, m_nPercentageValue, m_strDes);
	}

}

public class SkillExcelManger : DateBaseExcel {
	private static SkillExcelManger _instance ;

	/// <summary>
	/// This field starts null and the constructor never assigns it, so it must be set before any
	/// lookup or the lookup throws.
	/// </summary>
	public Dictionary<int, SkillMessagae> m_nSkillList;

	#region Update
	public static SkillExcelManger Instance {
		get {
			if (_instance  == null) {
				_instance = new SkillExcelManger();
			}
			return _instance;
		}
	}
	#endregion

}
