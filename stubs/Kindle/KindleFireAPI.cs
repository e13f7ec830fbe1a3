// Stand-in for the Kindle Fire device plugin: the device is a Kindle Fire when its model says so.
using UnityEngine;

public class KindleFireAPI
{
	public static readonly KindleFireAPI Instance = new KindleFireAPI();

	public bool IsKindleFire()
	{
		return SystemInfo.deviceModel.StartsWith("Amazon KF");
	}
}
