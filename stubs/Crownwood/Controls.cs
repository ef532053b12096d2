// Replacement for the Crownwood.Magic docking, menu and tab library, which cannot be had here:
// tabs on the plain Windows Forms tab control, each page with an image list of its own.
using System;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
	public class TabControl : System.Windows.Forms.TabControl
	{
		public enum VisualAppearance
		{
			MultiForm
		}

		/// <summary>
		/// Raised when another page comes to the front.
		/// </summary>
		public event EventHandler PageGotFocus;

		public new VisualAppearance Appearance { get; set; }

		public TabControl()
		{
			ImageList = new ImageList();
		}

		/// <summary>
		/// A page's icon, taken from its own image list, joins the tab control's list.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			TabPage Page = (TabPage)e.Control;
			if (Page.ImageList != null && Page.ImageIndex >= 0)
			{
				ImageList.Images.Add(Page.ImageList.Images[Page.ImageIndex]);
				Page.ImageIndex = ImageList.Images.Count - 1;
			}
			base.OnControlAdded(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (PageGotFocus != null)
			{
				PageGotFocus(this, e);
			}
		}
	}

	public class TabPage : System.Windows.Forms.TabPage
	{
		public ImageList ImageList;

		public string Title
		{
			set { Text = value; }
		}
	}
}
