/*
 * Keeps a page counter beside a scroll list. The left and right handlers each play a click sound,
 * snap the list to position 0 or 1.2, and step the shown counter. The static pos holds the last
 * position set, and ResetPos puts the list, counter and text back on page 1.
 */
using UnityEngine;
using System.Collections;


public class MoveScrollListController : MonoBehaviour
{
	public UIScrollList scrollList;
	public UIButton leftBtn;
	public UIButton rightBtn;
	public SpriteText current;
	public SpriteText max;
	public static MoveScrollListController instance;

	public static float pos = 0;
	float stepLength;

	int _max;
	float increment = 500;
	int _current = 1;

	void Start()
	{
	}

	/// <summary>
	/// Waits a short delay before zeroing the scroll position.
	/// </summary>
	IEnumerator ScrollToStart()
	{
		yield return new WaitForSeconds(0.01f);
		scrollList.ScrollPosition = 0;
	}

	void OnLeftBtnClick(IUIObject obj)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);

		pos = 0;
		scrollList.ScrollPosition = pos;

		// The counter never drops below 1, so repeated left clicks stay on 1.
		if(_current > 1)
		{
			_current--;
		}
		current.Text = _current.ToString();

	}

	void OnRightBtnClick(IUIObject obj)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);

		pos = 1.2f;
		scrollList.ScrollPosition = pos;

		if(_current < _max)
		{
			_current++;
		}
		current.Text = _current.ToString();

	}

	IEnumerator RightSliderToPos(float toValue)
	{
		// Runs only while the target lies ahead. With increment 500 and a 0.016 s frame, the Lerp
		// factor is 8, which Mathf.Lerp clamps to 1, so the target is reached in one frame.
		while(toValue - scrollList.ScrollPosition > 0.01)
		{
			scrollList.ScrollPosition = Mathf.Lerp(scrollList.ScrollPosition, toValue, Time.deltaTime*increment);
			
			yield return null;
		}
	}


	IEnumerator LeftSliderToPos(float toValue)
	{
		// Mirror of RightSliderToPos, for targets behind the current position.
		while(scrollList.ScrollPosition - toValue > 0.01)
		{
			scrollList.ScrollPosition = Mathf.Lerp(scrollList.ScrollPosition, toValue, Time.deltaTime*increment);
			
			yield return null;
		}
	}

	public void ResetPos()
	{
		pos = 0;
		current.Text = "1";
		_current = 1;
		scrollList.ScrollPosition = 0;
	}
}
