// Stand-in for Microsoft.AppCenter, the analytics and crash service, which is not served here:
// Start takes the app secrets and the services and does nothing with them.
using System;

namespace Microsoft.AppCenter
{
	public static class AppCenter
	{
		public static void Start(string appSecret, params Type[] services)
		{
		}
	}
}

namespace Microsoft.AppCenter.Analytics
{
	public class Analytics
	{
	}
}

namespace Microsoft.AppCenter.Crashes
{
	public class Crashes
	{
	}
}
