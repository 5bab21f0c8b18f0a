/*
 * Shows one device row and exposes its unbind button. Awake caches the three Text fields and the
 * Button by child name. setDeviceInfoCell writes the texts and keeps the id, and callers attach
 * unbind handling through addUnBindBtnOnClickListener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DeviceInfoCell : MonoBehaviour {
	private Transform _root;
	private string deviceId;
	private Text deviceNameText;
	private Text machineCodeText;
	private Text timeText;
	private Button unbindImageBtn;

	// Use this for initialization
	void Awake()
	{
		_root = transform;
		deviceNameText  = _root.FindChild("deviceNameText").GetComponent<Text>();
		machineCodeText         = _root.FindChild("machineCodeText").GetComponent<Text>();
		timeText     = _root.FindChild("timeText").GetComponent<Text>();
		unbindImageBtn = _root.FindChild ("unbindImageBtn").GetComponent<Button> ();
	}

	public void setDeviceInfoCell(string deviceId, string name, string machineCode, string time)
	{
		this.deviceId = deviceId;
		deviceNameText.text = name;
		machineCodeText.text = machineCode;
		timeText.text = time;
	}

	public void addUnBindBtnOnClickListener(UnityAction callback)
	{
		// Listeners pile up, so calling this again on a reused cell adds a second handler instead
		// of replacing the first.
		unbindImageBtn.onClick.AddListener (callback);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
