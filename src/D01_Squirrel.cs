/*
 * Keeps the bullet object hidden; ShowBullet reveals it after 0.8 seconds and hides it again two
 * seconds after the call.
 */
using UnityEngine;

public class D01_Squirrel : MonoBehaviour
{
	public GameObject _Bullet;
	// Use this for initialization
	void Start ()
	{
		HideBullet ();
	}
	
	public void HideBullet()
	{
		_Bullet.SetActiveRecursively(false);	
	}							   								 

	public void ShowBullet()
	{
		Invoke ("ShowBulletOffSet", 0.8f);
		Invoke ("HideBullet", 2);
	}

	void ShowBulletOffSet()
	{
		_Bullet.SetActiveRecursively (true);	
	}
}
