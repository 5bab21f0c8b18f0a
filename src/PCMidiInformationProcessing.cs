/*
 * Exposes MsgProcessingSpeed, default 10; its Unity callbacks are all empty.
 */
using UnityEngine;

public class PCMidiInformationProcessing : MonoBehaviour {
	public int MsgProcessingSpeed = 10;

	void Awake() 
	{
	}

	void Update() 
	{
	}

	void OnDestroy()
	{
	}
}
