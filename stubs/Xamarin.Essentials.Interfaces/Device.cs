// Stand-in for Xamarin.Essentials.Interfaces, the device APIs, which are not served here. The
// display keeps the screen-on flag; the device details come from this machine.
using System;
using System.Runtime.InteropServices;
using Xamarin.Essentials.Interfaces;

namespace Xamarin.Essentials.Interfaces
{
	public interface IDeviceDisplay
	{
		bool KeepScreenOn { get; set; }
	}

	public interface IDeviceInfo
	{
		string Platform { get; }
		string Model { get; }
		string VersionString { get; }
	}
}

namespace Xamarin.Essentials.Implementation
{
	public class DeviceDisplayImplementation : IDeviceDisplay
	{
		public bool KeepScreenOn { get; set; }
	}

	public class DeviceInfoImplementation : IDeviceInfo
	{
		public string Platform => RuntimeInformation.OSDescription;

		public string Model => Environment.MachineName;

		public string VersionString => Environment.OSVersion.Version.ToString();
	}
}
