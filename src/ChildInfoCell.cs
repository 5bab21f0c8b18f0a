/*
 * Fills one child row from strings given by the caller and loads its head image from a URL. Awake
 * caches the Text and CircleImage children by path, so setChildInfoCell must run after Awake.
 * setChildInfoCell writes the texts, shows the row and starts a coroutine that downloads the
 * image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChildInfoCell : MonoBehaviour {

	private Transform _root;
	private string childId;
	private Text nameText;
	private Text lvText;
	private Text gradeText;
	private CircleImage headImage;

	// Use this for initialization
	void Awake() {

		_root = transform;
		nameText  = _root.FindChild("nameText").GetComponent<Text>();
		lvText         = _root.FindChild("lvText").GetComponent<Text>();
		gradeText     = _root.FindChild("gradeText").GetComponent<Text>();
		headImage = _root.FindChild ("headImg/headImage").GetComponent<CircleImage> ();
	}

	public void setChildInfoCell(string childId, string name, string lv, string grade,string headImgUrl)
	{
		this.childId = childId;
		nameText.text = name;
		lvText.text = lv;
		gradeText.text = grade;
		gameObject.SetActive(true);
		StartCoroutine(setHeadImageCoroutine(headImgUrl));
	}

	private IEnumerator setHeadImageCoroutine(string imgURL) //加载网络图片  
	{ 
		// The literal text "null", not a null reference, skips the download and keeps the current
		// head image.
		if (imgURL != "null") {
			using (WWW www = new WWW(imgURL)) {
				yield return www;
				Debug.Log ("加载头像："+www.url);
				// On an error the current sprite is kept.
				if (www.error != null) {
					Debug.LogError ("www.error:" + www.error);
					yield break;
				}
				Texture2D tex = www.texture;
				// The sprite spans the whole downloaded texture, with its pivot at the bottom-left
				// corner.
				headImage.sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), Vector2.zero);
			}
		}
		
	}
}
