/*
 * Popup that scans for BLE MIDI devices and lists each one as an ItemBluetoothInfo row. ShowView
 * starts a scan whose results reach AddDevice, which stores them by name and rebuilds the list.
 * Update also rebuilds the list every 300 frames while scanning. HideView stops the scan, forgets
 * the devices and destroys the rows. The row whose id equals muiid is shown as linked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupBluetoothSelect : UIbase
{
	public Button BtnBack;
	public GameObject YouSheBei;
	public GameObject MeiSheBei;
	public Transform BluetoothBox;
	public GameObject Item;
	public bool ConnectingIsOK;
	private GridLayoutGroup BoxGridLayout;
	private bool IsFindBluetooth;
	private Dictionary<string,string> Devices = new Dictionary<string,string>();
	public string muiid = string.Empty;
	private const string MidiService = "03B80E5A-EDE8-4B33-A751-6CE34EC4C700";
	private const string MidiIO = "7772E5DB-3868-4112-A1A9-F2669D106BF3";
	private void Awake()
	{
		BtnBack = transform.Find ("BackBtn").GetComponent<Button>();
		YouSheBei = transform.Find ("ScrollView").gameObject;
		MeiSheBei = transform.Find ("DotHaveBuetooth").gameObject;
		BluetoothBox = transform.Find ("ScrollView/Viewport/Content").transform;
		// The first child of the content box is the row template; it stays in place and is only
		// cloned.
		Item = BluetoothBox.GetChild(0).gameObject;
		BoxGridLayout = BluetoothBox.GetComponent<GridLayoutGroup> ();
		BoxGridLayout.spacing = new Vector2(0,70);
	}
	void Start ()
	{
	}

	#region 继承自UIbase
	public override void ShowView()
	{
		// While shown, a scan for BLE MIDI devices hands each one found to AddDevice.
		base.ShowView();
		IsFindBluetooth = true;
		UpdateBluetoothList();
		BleRadio.Scan(MidiService, AddDevice);
	}

	public override void HideView()
	{
		// Entries are destroyed before the popup hides, and the scan stops with the found devices
		// forgotten, so the next show starts empty.
		IsFindBluetooth = false;
		BleRadio.StopScan();
		Devices.Clear();
		ClearBoxAll(BluetoothBox);
		base.HideView();
	}
	#endregion



	/// <summary>
	/// Counts frames, not seconds, so the refresh interval depends on frame rate.
	/// </summary>
	int timer;
	void Update()
	{
		if (IsFindBluetooth) {
			timer++;
		}
		if (timer >= 300)
		{
			timer = 0;
			UpdateBluetoothList();
		}

	}
	void AddDevice(string _name,string _uuid)
	{
		Debug.Log("Add："+_name+"|"+_uuid);
		// Devices are keyed by name; a name found again keeps the last uuid.
		Devices [_name] = _uuid;
		UpdateBluetoothList ();
	}
	void UpdateBluetoothList()
	{
		// With no devices the scroll view is hidden and the empty-state object is shown.
		if (Devices.Count > 0) {
			YouSheBei.SetActive (true);
			MeiSheBei.SetActive (false);
		} else {
			YouSheBei.SetActive (false);
			MeiSheBei.SetActive (true);
		}
		Debug.Log ("UpdateBluetoothList");
		// The template is hidden on every rebuild so only clones appear.
		Item.SetActive (false);
		ClearBoxAll(BluetoothBox);
		int num = 0;
		foreach (KeyValuePair<string,string> bl in Devices)
		{
			Transform go = Instantiate (Item).transform;
			go.gameObject.SetActive (true);
			go.localPosition = Vector3.zero;
			go.localScale = Vector3.one;
			go.localRotation = Quaternion.identity;
			go.parent = BluetoothBox;
			ItemBluetoothInfo itemInfo = go.GetComponent<ItemBluetoothInfo> ();
			Debug.Log("MUID:"+muiid+"|"+bl.Value+"|"+(muiid == bl.Value));
			itemInfo.MyParent = this;
			// num is the row's position in the dictionary's enumeration order.
			itemInfo.Reset (num, bl.Key, bl.Value,muiid == bl.Value);
			num += 1;
		}
	}


    private void ClearBoxAll(Transform box)
    {
        // The loop stops above index 0, so the template at child 0 survives every clear.
        for (int i = box.childCount - 1; i > 0; i--)
        {
			Destroy(box.GetChild(i).gameObject);
        }
    }
}
