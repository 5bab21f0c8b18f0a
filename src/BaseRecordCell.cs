using UnityEngine;

/// <summary>
/// Has no state, and its lifecycle methods do nothing.
/// </summary>
public class BaseRecordCell : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
