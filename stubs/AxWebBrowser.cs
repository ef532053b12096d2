// Stand-in for the ActiveX web browser control AxSHDocVw.AxWebBrowser, which cannot run here.
// It renders nothing and fetches nothing: Navigate keeps the address and shows it as plain text.
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : Label
	{
		public string LocationURL
		{
			get { return Text; }
		}

		public void Navigate(string Url, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			Text = Url;
		}
	}
}
