// Replacement for the Crownwood.Magic docking, menu and tab library, which cannot be had here:
// a menu bar on plain Windows Forms menu strips.
using System;
using System.Windows.Forms;

namespace Crownwood.Magic.Menus
{
	/// <summary>
	/// The items of a menu bar or submenu; the text "-" adds a separator line.
	/// </summary>
	public class MenuCommandCollection
	{
		private ToolStripItemCollection pItems;

		public MenuCommandCollection(ToolStripItemCollection Items)
		{
			pItems = Items;
		}

		public void Add(MenuCommand Command)
		{
			pItems.Add(Command.Text == "-" ? (ToolStripItem)new ToolStripSeparator() : Command);
		}

		public void AddRange(MenuCommand[] Commands)
		{
			foreach (MenuCommand Command in Commands)
			{
				Add(Command);
			}
		}
	}

	/// <summary>
	/// A menu item; a click calls its handler with the item as sender, and Update is raised on
	/// each item of a submenu just before it opens.
	/// </summary>
	public class MenuCommand : ToolStripMenuItem
	{
		public event EventHandler Update;
		public ImageList ImageList;
		public readonly MenuCommandCollection MenuCommands;

		public MenuCommand(string Text) : this(Text, null)
		{
		}

		public MenuCommand(string Text, EventHandler Click) : base(Text)
		{
			MenuCommands = new MenuCommandCollection(DropDownItems);
			if (Click != null)
			{
				this.Click += Click;
			}
			DropDownOpening += new EventHandler(OnOpening);
		}

		public new int ImageIndex
		{
			set { Image = ImageList.Images[value]; }
		}

		private void OnOpening(object Sender, EventArgs Args)
		{
			foreach (ToolStripItem Item in DropDownItems)
			{
				MenuCommand Command = Item as MenuCommand;
				if (Command != null && Command.Update != null)
				{
					Command.Update(Command, EventArgs.Empty);
				}
			}
		}
	}

	/// <summary>
	/// The menu bar control.
	/// </summary>
	public class MenuControl : MenuStrip
	{
		public readonly MenuCommandCollection MenuCommands;

		public MenuControl()
		{
			MenuCommands = new MenuCommandCollection(Items);
		}

		public bool MultiLine
		{
			set { LayoutStyle = value ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow; }
		}
	}
}
