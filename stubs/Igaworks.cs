// Stand-in for the IGAWorks analytics plug-in (IgaworksUnityAOS): not the plug-in; each call is printed.
using System;

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static void InitPlugin() { Console.WriteLine("[igaworks] init"); }

		public static class Common
		{
			public static void startApplication() { Console.WriteLine("[igaworks] start application"); }
			public static void setUserId(string userId) { Console.WriteLine("[igaworks] user " + userId); }
			public static void startSession() { Console.WriteLine("[igaworks] session start"); }
			public static void endSession() { Console.WriteLine("[igaworks] session end"); }
		}

		public static class LiveOps
		{
			public static void requestPopupResource() { Console.WriteLine("[igaworks] popup resources requested"); }
		}
	}
}
