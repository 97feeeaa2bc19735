using UnityEngine;

/// <summary>
/// Holds no logic; adding it changes nothing on the object.
/// </summary>
public class UICurrentScoreDisplay : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
