/*
 * Form for binding a device: Awake finds the input fields by path, and the confirm button passes
 * their text to putDeviceBind. putDeviceBind checks the three values and shows a hint dialog when
 * any is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopupAddDevicePanel : MonoBehaviour {
	private Transform _root;
	private InputField deviceTypeInputField;
	private InputField deviceNameInputField;
	private InputField machineCodeInputField;
	private InputField serialNumInputField;
	private Button submitButton;

	// Use this for initialization
	void Awake () {
		_root = transform;
		deviceTypeInputField = _root.FindChild ("Image/deviceType/deviceTypeInputField").GetComponent<InputField> ();
		deviceNameInputField = _root.FindChild ("Image/deviceName/deviceNameInputField").GetComponent<InputField> ();
		machineCodeInputField = _root.FindChild ("Image/machineCode/machineInputField").GetComponent<InputField> ();
		submitButton = _root.FindChild ("comfirmButton").GetComponent<Button> ();

		submitButton.onClick.AddListener(() =>
		{
			putDeviceBind(deviceTypeInputField.text,deviceNameInputField.text,machineCodeInputField.text);
		});	
	}

	private void putDeviceBind(string deviceType, string deviceName, string deviceMachineCode){
		// IsNullOrEmpty treats a null field text and an empty one alike, while text made only of
		// spaces passes.
		if (string.IsNullOrEmpty (deviceType) || string.IsNullOrEmpty (deviceName) || string.IsNullOrEmpty(deviceMachineCode))
		{
			// The hint's single button hides the hint again, so confirming closes the dialog.
			UIManage.Single.hintPanel.ShowHint("提示","信息不能为空",new string[1]{"确定"},new EventTriggerListener.VoidDel[1]{(GameObject go) =>{UIManage.Single.hintPanel.HideHint();}});
			return;
		}
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
