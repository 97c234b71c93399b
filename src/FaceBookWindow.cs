using UnityEngine;

/// <summary>
/// Holds only a static instance field; Start does nothing.
/// </summary>
public class FaceBookWindow : MonoBehaviour
{
	public static FaceBookWindow instance;
	// Use this for initialization
	void Start ()
	{
		
	}
}
