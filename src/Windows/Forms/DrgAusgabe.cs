using System;

namespace Draveza.Windows.Forms
{
	/// <summary>
	/// Event data that carries a single Url string.
	/// </summary>
	public class DrgAusgabeEventArgs:EventArgs
	{
		private string pUrl;

		public DrgAusgabeEventArgs(String Url)
		{
			this.pUrl=Url;
		}

		public String Url
		{
			get
			{
				return(this.pUrl);
			}
		}
	}

	public delegate void DrgAusgabeEventHandler(Object Sender, DrgAusgabeEventArgs Args);

}
