using Bugsnag.Clients;

namespace SprintTool
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App
	{
		/// <summary>
		/// Started before the main window loads, so its startup crashes get reported.
		/// </summary>
		public App()
		{
			WPFClient.Start();
		}
	}
}
