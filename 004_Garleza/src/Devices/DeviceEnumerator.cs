/*
 * Holds a system device enumerator pointer and the device category it targets.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace Garleza.Devices
{
	public class DeviceEnumerator
	{
		unsafe ICreateDevEnum* m_pSysDevEnum;
		Guid m_DeviceCategory;
	}
}
