/*
 * Types a TextMesh's text one character at a time and removes itself when done, so its presence
 * tells Dialog a page is still typing. CheckChar is shared by the timed Update and the instant
 * Play. It inserts a space after certain punctuation and a line break after every 24 counted
 * characters, rewriting the text in place.
 */
using UnityEngine;

public class TypewriterEffectDialog : MonoBehaviour
{
	public int charsPerSecond = 20;

	TextMesh mLabel;
	public string mText;
	int mOffset = 0;
	float mNextChar = 0f;


	public bool m_bPlay = false;
	
	int count = 0;
	int CharCount = 0;
	
	int PunCount = 0;

	void Start ()
	{
		mLabel = GetComponent<TextMesh>();
	}

	void Update ()
	{
		// Dialog sets m_bPlay to hand the page to Play. mText.Length is read each frame because
		// CheckChar can lengthen the text.
		if (mText != null && !m_bPlay)
		{
			if (mOffset < mText.Length)
			{
				if (mNextChar <= Time.time)
				{
					charsPerSecond = Mathf.Max(1, charsPerSecond);

					CheckChar(mOffset,ref count,ref mText);

					// Delay until the next letter
					float delay = 1f / charsPerSecond;
					mNextChar = Time.time + delay;

					// Append the next character
					mLabel.text = mText.Substring(0, ++mOffset);
				}
			}
			else Destroy(GetComponent<TypewriterEffectDialog>());
		}
	}

	void CheckChar(int Offset,ref int Count,ref string text)
	{
		char currentChar = text[Offset];
		
		if(currentChar == '.' ||currentChar =='\n' || currentChar == '！' || currentChar == '？' || currentChar == '~' || currentChar == '，')
		{
			if(Offset != text.Length && currentChar != '\n')
			{
				PunCount ++;
				text = text.Insert(Offset+1," ");
			}
		}
		
		if(currentChar != ' ')
		{
			Count++;
		}
		
		
		// Pairs of Latin letters or '—' count as about one unit: the first of a pair decrements
		// Count and raises CharCount, and the next resets it.
		if( (currentChar >= 'A' && currentChar <= 'Z') || (currentChar >= 'a' && currentChar <='z') || currentChar =='—')
		{
			char NextChar = ' ';
			if(Offset < text.Length-1)
			{	
				NextChar = text[Offset+1];
			}
			
			if(NextChar >= 'A' && NextChar <= 'Z' || (NextChar >= 'a' && NextChar <='z')||NextChar =='—')
			{
				if(CharCount != 1)
				{
					Count--;
					CharCount ++;
				}
				else
				{
					CharCount = 0;
				}
				
			}
			
		}
		
		
		if(currentChar=='\n')
		{
			Count=0;
		}
		
		// Count+CharCount+PunCount stands for the position in text; no break is added where a
		// newline already sits.
		if( Count%24 == 0 && Count != 0 && Count+CharCount+PunCount < text.Length && text[Count+CharCount+PunCount]!='\n')
		{
			text = text.Insert(Offset+1,"\n");
		}
	}
	
	public void Play(string msg)
	{

		// A fresh local counter starts the layout from zero. The loop visits inserted characters
		// too, since msg.Length grows.
		int Count = 0;
		
		CharCount = 0;
		
		PunCount = 0;
		
		for(int i=0; i<msg.Length; i++)
		{
			CheckChar(i,ref Count,ref msg);
		}

		mLabel.text = msg;
		Destroy(GetComponent<TypewriterEffectDialog>());
	}


}
