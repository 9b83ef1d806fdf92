/*
 * Moves this object toward a target transform each frame while the game state manager reports the
 * start animation or in-game state, with the x target kept inside a fixed band. Awake aligns the z
 * position with the target and caches the state manager that Update checks every frame.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {
	
	
	public Transform targetTransform;
	public bool faceForward;
	public float speed = 10.0f;
	
	private Transform thisTransform;
	public bool m_bGameBegin;
	public GameObject LevelPrompt;
	
	private StarStrike_GameStateManager gameStateManager;
	void Awake () { 
		thisTransform = transform;
		 // Awake reads targetTransform, so the target must already be assigned when the component
		 // wakes. Only z is snapped; x and y are reached later through MoveCamera.
		 thisTransform.position =new Vector3(thisTransform.position.x,thisTransform.position.y,targetTransform.position.z);
		gameStateManager = StarStrike_GameStateManager.GetInstance();
	}
	
	void Update () {
		if ( thisTransform != null && targetTransform != null && gameStateManager.IsCurrentState( StarStrike_GameState.Start_Anim )
		    || gameStateManager.IsCurrentState( StarStrike_GameState.IN_GAME ) ) {
			MoveCamera();
		

			if ( faceForward ) {
				thisTransform.forward = targetTransform.forward;
			}
		}
	}
	
	public void MoveCamera()
	{	
		Vector3 currentPosition = thisTransform.position;
		Vector3 targetPosition = targetTransform.position;
		
		float distance = Vector3.Distance(currentPosition,targetPosition);
			
			// The x target is held within [-55.66, 49]. For example, a target at x = 60 is
			// followed only as far as 49.
			float targetPosition_x=(targetTransform.position.x>= 49.0f)?49.0f:targetTransform.position.x;  //摄像机x轴的边界限制
			if(targetPosition_x<=-55.66f)
			{
				targetPosition_x=-55.66f;
			}
			// The allowed step is distance * speed * deltaTime, so the follower moves faster the
			// farther behind it is. For example, distance 2, speed 10 and deltaTime 0.02 allow up
			// to 0.4 per axis this frame. The distance uses the unclamped target position.
			float pos_x = Mathf.MoveTowards(currentPosition.x, targetPosition_x , distance * speed * Time.deltaTime);
			
			float pos_y = Mathf.MoveTowards(currentPosition.y, targetPosition.y , distance * speed * Time.deltaTime);
			
			float pos_z = Mathf.MoveTowards(currentPosition.z, targetPosition.z , distance * speed * Time.deltaTime);
			
			
			thisTransform.position = new Vector3(pos_x, pos_y, pos_z);
	}
}
