/*
 * Keeps the first started instance as a static singleton, stops the screen from sleeping and
 * caches the EventSystem object found by name.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIRelated : MonoBehaviour {

    public static UIRelated ui = null;
    /// <summary>
    /// Returns null until some instance's Start has run.
    /// </summary>
    public static UIRelated GetSingleton()
    {
        return ui;
    }
    // Use this for initialization
    void Start () {

        if(ui == null)
            ui = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        eventSystem= GameObject.Find("EventSystem");

    }
    public GameObject eventSystem;
    // Update is called once per frame
    void Update () {		
	}

    public void ClearPopup()
    {

    }

    private void ConfirmLeaveGame()
    {
        Application.Quit();
    }
}
