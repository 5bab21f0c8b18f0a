/*
 * Spinner overlay reached through the static inst. Awake registers it and hides it at once, and
 * Show and Hide toggle the whole object. While it is shown, its child "Image" turns clockwise at
 * 150 degrees per second.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour {

    public static LoadingScript inst;

    GameObject loadingImg;

    // Use this for initialization
    void Awake () {
        inst = this;

        loadingImg = transform.Find("Image").gameObject;
        Hide();
    }
	
	// Update is called once per frame
	void Update () {
        loadingImg.transform.Rotate(new Vector3(0, 0, -150*Time.deltaTime));
	}

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
