// Stand-in for the phone's Bluetooth LE radio and its plugin. It finds no real device: the host
// announces devices, and a running scan reports each one that offers the scanned service.
using System;
using System.Collections.Generic;

public static class BleRadio
{
    static readonly List<string[]> devices = new List<string[]>();
    static string scanService;
    static Action<string, string> onFound;

    /// <summary>Reports (name, uuid) of each device with the service, now and while the scan runs.</summary>
    public static void Scan(string service, Action<string, string> found)
    {
        scanService = service;
        onFound = found;
        foreach (string[] device in devices.ToArray()) Report(device);
    }

    public static void StopScan() { onFound = null; }

    /// <summary>A device comes in range; the same uuid again is ignored.</summary>
    public static void Announce(string name, string uuid, string service)
    {
        if (devices.Exists(d => d[1] == uuid)) return;
        string[] device = { name, uuid, service };
        devices.Add(device);
        Report(device);
    }

    static void Report(string[] device)
    {
        if (onFound != null && string.Equals(device[2], scanService, StringComparison.OrdinalIgnoreCase))
            onFound(device[0], device[1]);
    }
}
