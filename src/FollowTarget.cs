/*
 * Holds follow-camera tuning values and handles triggers it enters. The first instance to Awake
 * becomes the static instance. Coins, shields, magnets and 2x pickups are deactivated by exact
 * name, and each object whose name starts with Block raises the obstacle-avoided count, saves
 * achievements and checks the obstacle achievement.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
	
	public Transform target;
	public static FollowTarget instance;
	public float distance = 10f;
	public float height = 2f;
	public float heightDamping = 3f;
	public float rotationDamping = 3f;
	
	private float upTrackHeightDamping = 5f;
	
	private float heightDampingOffset = 0.03f;
	private float rotationOffset = 0.05f;
	private float upTrackHeightDampingOffset = 0.04f;
	private float upTrackCurrentHeightOffset = 0.012f;
	private float upTrackCurrentHeight = 0.1f;
	private float motionBlurAmountOffset = 0.004f;
	
	
	void Awake ()
	{
		if (instance == null) {
			instance = this;
		}
	}
	
	
	public void ChangeOffsetValues (float diffSpeed)
	{
		// Both dampings grow with the speed difference: diffSpeed 10 adds 0.3 to heightDamping and
		// 0.5 to rotationDamping; negative values lower them.
		heightDamping += diffSpeed * heightDampingOffset;
		rotationDamping += diffSpeed * rotationOffset;
	}
	
	public void ChangeMotionBlurValues (float diffSpeed)
	{
	}
	
	void OnTriggerEnter (Collider collider)
	{
		if (collider.name == "coin") {
			collider.gameObject.SetActive (false);			
		}
		if (collider.name.StartsWith ("Block")) {
			Global.achievements.obstacleAvoidedCounter++;
			Global.achievements.SaveAchievements ();
			Global.achievements.obstacleAvoidAchievement ();
		} 
		
		if (collider.name == "shield") {
			collider.gameObject.SetActive (false);
		}
		
		if (collider.name == "magnet") {
			collider.gameObject.SetActive (false);
		}


		if (collider.name == "2x") {
			collider.gameObject.SetActive (false);
		}
	}
	
}
