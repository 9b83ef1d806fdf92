/*
 * Reads one plot's scene id and speaker entries from UserFile's plot dictionary by plot id.
 * Entries CharacterName1 to CharacterName11 are read in order, stopping at the first empty name.
 * Each entry becomes a four-string array that Dialog reads through ReturnList.
 */
using UnityEngine;
using System.Collections;

public class Plotdialogue
{
	private int m_nPlotId;
	private int m_nPlotSceneId;

	private ArrayList m_arrPlotCharacterInf;

	
	public Plotdialogue(int ID)
	{
		m_arrPlotCharacterInf = new ArrayList();
		m_nPlotId = ID;
		AnalysisDictionary();
	}

	
	private void AnalysisDictionary()
	{
		m_nPlotSceneId = int.Parse(UserFile.Instance.ReadString(m_nPlotId.ToString(),"SceneID",UserFile.Instance.m_hasPlotdialogueDicContent));
		for(int i = 1; i <= 11 ; i++)
		{
			string[] entry = new string[4];
			
			string item_name = UserFile.Instance.ReadString(m_nPlotId.ToString(),"CharacterName"+i,UserFile.Instance.m_hasPlotdialogueDicContent);
			string item_picid = UserFile.Instance.ReadString(m_nPlotId.ToString(),"CharacterPicIDAndPos"+i,UserFile.Instance.m_hasPlotdialogueDicContent);
			string item_talk = UserFile.Instance.ReadString(m_nPlotId.ToString(),"CharacterTalk"+i,UserFile.Instance.m_hasPlotdialogueDicContent);
			if(item_name != string.Empty)
			{
				entry[0] = item_name;
			}
			else
			{
				break;
			}
			
			if(item_picid != string.Empty)
			{
				// The picture field holds the id and the side separated by an apostrophe: "A'1"
				// gives "A" and "1".
				string[] picIdAndPos = item_picid.Split(new char[]{'\''});
				entry[1] = picIdAndPos[0];
				entry[2] = picIdAndPos[1];
			}
			
			// Parts left empty stay null; Dialog checks them with IsNullOrEmpty.
			if(item_talk != string.Empty)
			{
				entry[3] = item_talk;
			}
			
			m_arrPlotCharacterInf.Add(entry);
		}

	}
	
	public int ReturnSceneID()
	{
		return m_nPlotSceneId;
	}

	public ArrayList ReturnList()
	{
		return m_arrPlotCharacterInf;
	}
}
