/*
 * Displays one grade record row; Awake finds three Text children by name and setGradeInfoCell
 * fills them.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradeInfoCell : MonoBehaviour {

	private Transform _root;
	private Text titleText;
	private Text timeText;
	private Text addNumText;

	// Use this for initialization
	void Awake()
	{
		_root = transform;
		titleText  = _root.FindChild("titleText").GetComponent<Text>();
		timeText         = _root.FindChild("timeText").GetComponent<Text>();
		addNumText     = _root.FindChild("addNumText").GetComponent<Text>();
	}

	public void setGradeInfoCell(string title, string time, string addNum)
	{
		titleText.text = title;
		timeText.text = time;
		// A plus sign is always put in front, so "5" shows as "+5" and "-5" shows as "+-5".
		addNumText.text = "+" + addNum;
	}
}
