// Stand-in for the Bugsnag WPF notifier (Bugsnag.Clients.WPFClient of the 1.x notifier), which the
// package registry no longer serves. It sends nothing over the network: each unhandled exception
// of the process is written to standard error instead.
using System;

namespace Bugsnag.Clients
{
	public static class WPFClient
	{
		public static void Start()
		{
			AppDomain.CurrentDomain.UnhandledException += (sender, e) => Console.Error.WriteLine(e.ExceptionObject);
		}
	}
}
