// Replacement for the Crownwood.Magic docking, menu and tab library, which cannot be had here:
// contents docked at the sides of a form with a splitter, and their layout saved to an XML file.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Crownwood.Magic.Common;

namespace Crownwood.Magic.Docking
{
	public enum State
	{
		DockLeft,
		DockBottom
	}

	/// <summary>
	/// A control docked by the manager, in a panel with its title above it.
	/// </summary>
	public class Content
	{
		internal readonly Panel Panel = new Panel();
		internal readonly Splitter Splitter = new Splitter();
		private string pTitle;
		private State pState;

		internal Content(Control Control, string Title)
		{
			pTitle = Title;
			Label Caption = new Label();
			Caption.Text = Title;
			Caption.Dock = DockStyle.Top;
			Caption.Height = 18;
			Caption.BackColor = SystemColors.ActiveCaption;
			Caption.ForeColor = SystemColors.ActiveCaptionText;
			Control.Dock = DockStyle.Fill;
			Panel.Controls.AddRange(new Control[]{Control, Caption});
		}

		public string Title
		{
			get { return pTitle; }
		}

		public bool Visible
		{
			get { return Panel.Visible; }
		}

		/// <summary>
		/// A width or height of 0 keeps the current one.
		/// </summary>
		public Size DisplaySize
		{
			get { return Panel.Size; }
			set
			{
				if (value.Width > 0) Panel.Width = value.Width;
				if (value.Height > 0) Panel.Height = value.Height;
			}
		}

		internal State State
		{
			get { return pState; }
			set
			{
				pState = value;
				Panel.Dock = Splitter.Dock = value == State.DockLeft ? DockStyle.Left : DockStyle.Bottom;
			}
		}

		internal void Show(bool Visible)
		{
			Panel.Visible = Splitter.Visible = Visible;
		}
	}

	public class ContentCollection
	{
		internal readonly ArrayList List = new ArrayList();

		public Content Add(Control Control, string Title)
		{
			Content NewContent = new Content(Control, Title);
			List.Add(NewContent);
			return NewContent;
		}

		public Content this[string Title]
		{
			get
			{
				foreach (Content Item in List)
				{
					if (Item.Title == Title) return Item;
				}
				return null;
			}
		}
	}

	/// <summary>
	/// Docks contents at the sides of a form: the outer control stays outermost, the docked
	/// contents follow, and the inner control fills the rest.
	/// </summary>
	public class DockingManager
	{
		private Form pForm;
		private Control pInner;
		private Control pOuter;
		private ContentCollection pContents = new ContentCollection();

		public DockingManager(Form Form, VisualStyle Style)
		{
			pForm = Form;
			pForm.ControlAdded += new ControlEventHandler(OnControlAdded);
		}

		public ContentCollection Contents
		{
			get { return pContents; }
		}

		public Control InnerControl
		{
			set { pInner = value; Arrange(); }
		}

		public Control OuterControl
		{
			set { pOuter = value; Arrange(); }
		}

		public void AddContentWithState(Content NewContent, State NewState)
		{
			NewContent.State = NewState;
			pForm.Controls.Add(NewContent.Splitter);
			pForm.Controls.Add(NewContent.Panel);
		}

		public void ShowContent(Content Item)
		{
			Item.Show(true);
		}

		public void HideContent(Content Item)
		{
			Item.Show(false);
		}

		public void ShowAllContents()
		{
			foreach (Content Item in pContents.List) Item.Show(true);
		}

		public void HideAllContents()
		{
			foreach (Content Item in pContents.List) Item.Show(false);
		}

		public void SaveConfigToFile(string FileName)
		{
			XmlDocument Doc = new XmlDocument();
			Doc.AppendChild(Doc.CreateElement("Layout"));
			foreach (Content Item in pContents.List)
			{
				XmlElement Element = Doc.CreateElement("Content");
				Element.SetAttribute("Title", Item.Title);
				Element.SetAttribute("State", Item.State.ToString());
				Element.SetAttribute("Width", Item.DisplaySize.Width.ToString());
				Element.SetAttribute("Height", Item.DisplaySize.Height.ToString());
				Doc.DocumentElement.AppendChild(Element);
			}
			Doc.Save(FileName);
		}

		/// <summary>
		/// Throws on a missing or unreadable file.
		/// </summary>
		public void LoadConfigFromFile(string FileName)
		{
			XmlDocument Doc = new XmlDocument();
			Doc.Load(FileName);
			foreach (XmlElement Element in Doc.DocumentElement.ChildNodes)
			{
				Content Item = pContents[Element.GetAttribute("Title")];
				if (Item != null)
				{
					Item.State = (State)Enum.Parse(typeof(State), Element.GetAttribute("State"));
					Item.DisplaySize = new Size(int.Parse(Element.GetAttribute("Width")), int.Parse(Element.GetAttribute("Height")));
				}
			}
		}

		private void OnControlAdded(object Sender, ControlEventArgs Args)
		{
			Arrange();
		}

		/// <summary>
		/// Windows Forms docks the last child first: the outer control goes last, the inner first.
		/// </summary>
		private void Arrange()
		{
			if (pInner != null && pInner.Parent == pForm) pInner.BringToFront();
			if (pOuter != null && pOuter.Parent == pForm) pOuter.SendToBack();
		}
	}
}
