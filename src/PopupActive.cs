/*
 * Activation popup: the user enters an activation code, an 11-character phone number and an SMS
 * code, and the form posts them with a device id to the server. Awake wires every button. The code
 * button starts the IETimer countdown and requests an SMS code, and CallBackGetActiveNum stops the
 * countdown on failure. Failed checks and server result codes switch on help objects by index, and
 * any edit to an input hides them all. ActiveHelpTxt stays empty until GetActiveHelpTxt has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupActive : UIbase
{
    public Button BtnBack;
    public Button BtnActive;
    public Button BtnActiveHelp;
    public Button BtnActiveNum;
    public InputField InputActiveNum;
    public InputField InputPhone;
    public InputField InputPhoneActiveNum;

    /// <summary>
    /// Indexed help markers: the code shows 0 and 1 for a missing activation code, 2 for a bad
    /// phone number and 3 for a missing or rejected SMS code, so the array needs at least four
    /// entries.
    /// </summary>
    public GameObject[] help;


    public Text TxtActivennumNum;
    public string ActiveHelpTxt;
    /// <summary>
    /// Countdown length in seconds before the code button is enabled again.
    /// </summary>
    int overTime = 60;
    private void Awake()
    {
        BtnBack.onClick.AddListener(() => {
            // The coroutine was started by name, so it is stopped by name. This resets the
            // countdown and clears the inputs so the next show starts fresh.
            StopCoroutine("IETimer");
            TxtActivennumNum.text = "获取验证码";
            BtnActiveNum.enabled = true;

            InputActiveNum.text = string.Empty;
            InputPhone.text = string.Empty;
            InputPhoneActiveNum.text = string.Empty;
            HideView();
        });
        BtnActiveNum.onClick.AddListener(() =>
        {
            if (InputActiveNum.text == string.Empty)
            {
                help[0].SetActive(true);
                help[1].SetActive(true);
                return;
            }
            if (InputPhone.text == string.Empty||InputPhone.text.Length!=11)
            {
                help[2].SetActive(true);
                return;
            }
            Hashtable ht = new Hashtable();
            ht["phone"] = InputPhone.text;
            // The countdown starts before the request returns; CallBackGetActiveNum stops it if
            // the server reports failure.
            StartCoroutine("IETimer");
            HttpMngr.GetSingleton().Post("base/getCode", ht, CallBackGetActiveNum);
        });

        BtnActive.onClick.AddListener(() =>
        {
            if (InputActiveNum.text == string.Empty)
            {
                help[0].SetActive(true);
                help[1].SetActive(true);
                return;
            }
            if (InputPhone.text == string.Empty)
            {
                help[2].SetActive(true);
                return;
            }
            if (InputPhoneActiveNum.text == string.Empty)
            {
                help[3].SetActive(true);
                return;
            }
            if (InputPhone.text.Length != 11)
            {
                help[2].SetActive(true);
                return;
            }
            Hashtable ht = new Hashtable();
            ht["activeCode"] = InputActiveNum.text;
            ht["phone"] = InputPhone.text;
            ht["code"] = InputPhoneActiveNum.text;
            ht["unique"] = GetTheOneID();
            HttpMngr.GetSingleton().Post("base/Activate", ht, CallBackActive);
        });
        
        BtnActiveHelp.onClick.AddListener(() => {
            UIManage.Single.popupTitleCommonality.ShowView("如何获取激活码", ActiveHelpTxt);
        });

        InputActiveNum.onValueChanged.AddListener(InputOnValueChange);
        InputPhone.onValueChanged.AddListener(InputOnValueChange);
        InputPhoneActiveNum.onValueChanged.AddListener(InputOnValueChange);

        // Called once with an empty string to hide every help marker at start.
        InputOnValueChange(string.Empty);
    }


    private void InputOnValueChange(string txt)
    {
        for (int i = 0; i < help.Length; i++)
        {
            help[i].SetActive(false);
        }
    }

    void CallBackGetActiveNum(Hashtable ht)
    {
        // Only failure is handled; on success ("1") the countdown keeps running.
        if (ht["success"].ToString() != "1")
        {
            UIManage.Single.popupCommonality.ShowView(ht["msg"].ToString());
            StopCoroutine("IETimer");
            TxtActivennumNum.text = "重新获取";
            BtnActiveNum.enabled = true;
        }
    }

    void CallBackActive(Hashtable ht)
    {
        if (ht["success"].ToString() == "1")
        {
            UIManage.Single.popupActive.HideView();
            UIManage.Single.HttpGetMenu();
        }
        else if (ht["success"].ToString() == "2")
        {
            help[3].SetActive(true);
        }
        else if (ht["success"].ToString() == "3")
        {
            help[1].SetActive(true);
        }
        else if (ht["success"].ToString() =="4")
        {
            help[2].SetActive(true);
        }
    }

	/// <summary>
	/// The id is a fixed prefix joined by a pipe to Unity's device identifier.
	/// </summary>
	public string GetTheOneID(){
		return "UNITY_ANDROID|"+SystemInfo.deviceUniqueIdentifier;
	}

    /// <summary>
    /// Shows the popup only when the server reports isActivate as "0".
    /// </summary>
    void CallBackIsActive(Hashtable backdata)
    {
        if (backdata["isActivate"].ToString() == "0")
            ShowView();
    }

    void CallBackGetActiveHelpTxt(Hashtable backdata)
    {
        ActiveHelpTxt = backdata["content"].ToString();
    }

    IEnumerator IETimer()
    {
        int t_overTime = overTime;
        BtnActiveNum.enabled = false;
        while (t_overTime > 0)
        {
            TxtActivennumNum.text = t_overTime.ToString();
            yield return new WaitForSeconds(1);
            t_overTime--;
        }
        TxtActivennumNum.text = "重新获取";
        BtnActiveNum.enabled = true;
    }

    internal void GetActiveHelpTxt()
    {
        HttpMngr.GetSingleton().Get("base/getTips", new Hashtable(), CallBackGetActiveHelpTxt);
    }
}
