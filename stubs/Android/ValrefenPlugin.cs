// Stand-in for the Java class com.galrarex.Valrefen.ValrefenPlugin, the device-info plugin: this
// machine's OS version, name (as the phone model) and MAC address, and the language code of
// English.
using System;
using System.Net.NetworkInformation;

namespace Android
{
	public class ValrefenPlugin
	{
		/// <summary>The plugin's language codes: 0 Korean, 1 English.</summary>
		public const int LANGUAGE_KOREAN = 0;
		public const int LANGUAGE_ENGLISH = 1;

		public ValrefenPlugin(Activity activity) { }

		public string CS_GetOSVersion() { return Environment.OSVersion.VersionString; }

		public string CS_GetDeviceModel() { return Environment.MachineName; }

		/// <summary>The first working network card's address as "01:23:45:67:89:ab".</summary>
		public string CS_GetMacAddress()
		{
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
				if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback || mac.Length != 6) continue;
				return BitConverter.ToString(mac).Replace('-', ':').ToLowerInvariant();
			}
			return "00:00:00:00:00:00";
		}

		public int CS_GetLanguageCode() { return LANGUAGE_ENGLISH; }
	}
}
