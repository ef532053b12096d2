/*
 * Builds a panel with back and forward image buttons and a search box, and republishes their input
 * as the Back, Forward and Suchen events. Both buttons start disabled, and the owner turns them on
 * or off through EnableButtonBack and EnableButtonForward. Pressing Enter in the box raises
 * Suchen, and clicking a button raises Back or Forward.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;


namespace  Draveza.Windows.Forms
{
	public class DrgKlassifikationToolbar : Panel
	{
		private Button pButtonBack;
		private Button pButtonForward;
		private TextBox pTextBoxSuche;

		/// <summary>
		/// Backing delegates for the public events; the constructor subscribes empty handlers so
		/// raising them needs no null check.
		/// </summary>
		private System.EventHandler Eventhandlersuche;
		private System.EventHandler Eventhandlerforward;
		private System.EventHandler Eventhandlerback;


		public DrgKlassifikationToolbar():base()
		{
			this.Width=200;

			// Loads the button bitmaps from the "Images" resource set embedded in this assembly.
			ResourceManager rm = new ResourceManager("Images", Assembly.GetExecutingAssembly());

			Image imageButtonLeft=(Image)rm.GetObject("ButtonLeft");
			
			this.pButtonBack=new Button();
			this.pButtonBack.Size=new Size(32,32);
			this.pButtonBack.Location=new Point(0,0);
			this.pButtonBack.Text="";	
			this.pButtonBack.Enabled=false;		
			this.pButtonBack.Click+=new System.EventHandler(this.OnButtonBack);
			// Each button gets its own one-image list, with white treated as transparent.
			this.pButtonBack.ImageList=new ImageList();
			this.pButtonBack.ImageList.Images.Add(imageButtonLeft);
			this.pButtonBack.ImageList.TransparentColor=Color.White;
			this.pButtonBack.ImageIndex=0;
			this.pButtonBack.FlatStyle=FlatStyle.Flat;
			this.pButtonBack.ForeColor=this.BackColor;

			Image imageButtonRight=(Image)rm.GetObject("ButtonRight");

			this.pButtonForward=new Button();
			this.pButtonForward.Size=new Size(32,32);
			this.pButtonForward.Location=new Point(32,0);
			this.pButtonForward.Text="";	
			this.pButtonForward.Enabled=false;		
			this.pButtonForward.Click+=new System.EventHandler(this.OnButtonForward);
			this.pButtonForward.ImageList=new ImageList();
			this.pButtonForward.ImageList.Images.Add(imageButtonRight);
			this.pButtonForward.ImageList.TransparentColor=Color.White;
			this.pButtonForward.ImageIndex=0;
			this.pButtonForward.FlatStyle=FlatStyle.Flat;
			this.pButtonForward.ForeColor=this.BackColor;

			this.pTextBoxSuche=new TextBox();
			// The box starts right of the two 32-pixel buttons and ends one pixel short of the
			// right edge: at the default width of 200 it is 130 wide, spanning x 69 to 198.
			this.pTextBoxSuche.Size=new Size(this.Width-70,20);
			this.pTextBoxSuche.Location=new Point(69,6);
			this.pTextBoxSuche.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);

			this.Resize+=new System.EventHandler(this.OnResize);

			this.Controls.AddRange(new Control[]{this.pButtonBack,
													this.pButtonForward,
													this.pTextBoxSuche});

			Eventhandlersuche+=new System.EventHandler(this.OnSuchen);
			Eventhandlerback+=new System.EventHandler(this.OnBack);
			Eventhandlerforward+=new System.EventHandler(this.OnForward);

		}

		private void OnResize(Object Sender, EventArgs Args)
		{
			// Reapplies the Width-70 rule so the search box stretches with the panel.
			this.pTextBoxSuche.Size=new Size(this.Width-70,20);
		}



		public void EnableButtonBack(bool Enable)
		{
			this.pButtonBack.Enabled=Enable;
		}

		public void EnableButtonForward(bool Enable)
		{
			this.pButtonForward.Enabled=Enable;
		}

		/// <summary>
		/// Custom accessors route subscriptions to the private delegates that the key and click
		/// handlers invoke.
		/// </summary>
		public event System.EventHandler Suchen
		{
			add
			{
				this.Eventhandlersuche+=value;
			}

			remove
			{
				this.Eventhandlersuche-=value;
			}
		}


		public event System.EventHandler Forward
		{
			add
			{
				this.Eventhandlerforward+=value;
			}

			remove
			{
				this.Eventhandlerforward-=value;
			}
		}

		public event System.EventHandler Back
		{
			add
			{
				this.Eventhandlerback+=value;
			}

			remove
			{
				this.Eventhandlerback-=value;
			}
		}

		void OnKeyPress(object Sender, KeyPressEventArgs Args)
		{
			// Only Enter raises the search; the sender passed is the box's text string, not the
			// toolbar, so handlers read the query from Sender.
			if(Args.KeyChar=='\r')
			{
				Eventhandlersuche(this.pTextBoxSuche.Text,new EventArgs());
			}
		}

		void OnButtonForward(object Sender, EventArgs Args)
		{
			// Sender is the toolbar itself.
			Eventhandlerforward(this, new EventArgs());
		}

		void OnButtonBack(object Sender, EventArgs Args)
		{
			Eventhandlerback(this, new EventArgs());
		}

		/// <summary>
		/// Empty handlers added in the constructor; they only keep the delegates non-null.
		/// </summary>
		void OnSuchen(object Sender, EventArgs Args)
		{
		}
		
		void OnBack(object Sender, EventArgs Args)
		{
		}

		void OnForward(object Sender, EventArgs Args)
		{
		}


	}


}
