using System;

namespace Draveza.Windows.Forms
{
	/// <summary>
	/// Event data for tree events, carrying a node key and its display text.
	/// </summary>
	public class DrgTreeViewEventArgs:EventArgs
	{
		private string pKey;
		private string pText;

		public DrgTreeViewEventArgs(String Key,String Text)
		{
			pKey=Key;
			this.pText=Text;
		}

		public String Key
		{
			get
			{
				return(this.pKey);
			}
		}

		public string Text
		{
			get
			{
				return(this.pText);
			}
		}

	}



	public delegate void DrgTreeViewEventHandler(Object Sender, DrgTreeViewEventArgs args);

	
}
