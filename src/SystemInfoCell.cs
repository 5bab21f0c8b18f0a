/*
 * Shows one system message row with its id, shortened text, time and an unread marker. Awake hides
 * the marker. setSystemInfoCell fills the row, and setIsRead shows the marker only while the
 * message is unread.
 */
using UnityEngine;
using UnityEngine.UI;


public class SystemInfoCell : MonoBehaviour {

	private  Transform _root;
	private string id;	
	private Text contentText;
	private Text timeText;
	private GameObject isReadText;
	private bool isRead;
	public string Id{ //GetId() 方法
		get { 
			return this.id; 
		}
	}

	// Use this for initialization
	void Awake() {
		_root = transform;
		contentText  = _root.FindChild("contentText").GetComponent<Text>();
		timeText         = _root.FindChild("timeText").GetComponent<Text>();
		isReadText     = _root.FindChild("isReadText").gameObject;
		isReadText.SetActive(false);
	}

	public void setSystemInfoCell(string id, string content, string time, bool isRead )
	{
		this.id = id;		
		// Content over 10 characters is cut to its first 10 plus "...", so a 12-character message
		// shows as 10 characters and an ellipsis.
		if(content.Length <= 10){
			contentText.text = content;
		}else{
			contentText.text = content.Substring(0,10) + "...";
		}
		timeText.text = time;
		setIsRead (isRead);
	}

	public void setIsRead(bool isRead)
	{
		this.isRead = isRead;
		if(!this.isRead){
			isReadText.SetActive(true);
		}else{
			isReadText.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
