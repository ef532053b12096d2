/*
 * Builds the main window's content. A properties panel fills this control, while the search result
 * list and the navigation panel are docking contents around it, wired to each other by the
 * navigation panel. The constructor creates the parts, loads a saved layout and then hides all
 * contents until ShowContent is called. CreateMenu builds the menu bar, whose view items toggle
 * the docking contents and the browser. The names "Suchergebnisse" and "Strukuransicht" are the
 * keys the menu handlers use to look up contents, so they must match the names given in the
 * constructor.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Menus;
using Crownwood.Magic.Common;
using Crownwood.Magic.Docking;

namespace Draveza.Windows.Forms
{
	/// <summary>
	/// Zusammenfassung für DrgKlassifikationenControl.
	/// </summary>
	public class DrgKlassifikationenControl : Control
	{
		private DockingManager pManager;
		private DrgKlassifikationAusgabe pAusgabe;
		private DrgKlassifikationEigenschaften pEigenschaften;
		private DrgKlassifikationNavigation pNavigation;

		/// <summary>
		/// Hands the source to the navigation panel, which adds it as a new tab.
		/// </summary>
		public void AddKlassifikationQuelle(Draveza.Drg.Klassifikation Quelle, string Text)
		{
			pNavigation.AddKlassifikationenQuelle(Quelle, Text);
		}
		
		/// <summary>
		/// The cast requires the direct parent to be a Form. Closing it raises Closed, which saves
		/// the layout through OnCloseMainForm.
		/// </summary>
		private void OnBeenden(Object Sender, EventArgs Args)
		{
			((Form)(Parent)).Close();
		}

		/// <summary>
		/// Checked mirrors the content's visibility as set by OnUpdateSuche, so a checked item
		/// means visible and the click hides the content.
		/// </summary>
		private void OnShowSuche(Object Sender, EventArgs Args)
		{
			MenuCommand mc = Sender as MenuCommand;
			
			if (mc.Checked)
			{
				pManager.HideContent(pManager.Contents["Suchergebnisse"]);
			}
			else
			{
				pManager.ShowContent(pManager.Contents["Suchergebnisse"]);
			}
		}
		
		/// <summary>
		/// Same toggle as OnShowSuche, for the navigation content.
		/// </summary>
		private void OnShowAnsicht(Object Sender, EventArgs Args)
		{
			MenuCommand mc = Sender as MenuCommand;
			
			if (mc.Checked)
			{
				pManager.HideContent(pManager.Contents["Strukuransicht"]);
			}
			else
			{
				pManager.ShowContent(pManager.Contents["Strukuransicht"]);
			}
		}
		
		/// <summary>
		/// Keeps the check mark equal to the content's current visibility, which the show/hide
		/// handlers then read.
		/// </summary>
		private void OnUpdateSuche(Object Sender, EventArgs Args)

		{
			MenuCommand mc = Sender as MenuCommand;
			
			mc.Checked = pManager.Contents["Suchergebnisse"].Visible;
		}
		
		private void OnUpdateAnsicht(Object Sender, EventArgs Args)
		{
			MenuCommand mc = Sender as MenuCommand;
			
			mc.Checked = pManager.Contents["Strukuransicht"].Visible;
		}

		private void OnUpdateShowBrowser(object Sender, EventArgs Args)
		{
			MenuCommand mc = Sender as MenuCommand;
			
			mc.Checked = pEigenschaften.ShowBrowser;
		}
		
		private void OnMyDRG(object Sender, EventArgs Args)
		{
			MessageBox.Show("bald");
		}
		
		/// <summary>
		/// Flips the browser setting: a checked item turns it off, an unchecked one turns it on.
		/// </summary>
		private void OnShowBrowser(object Sender, EventArgs Args)
		{
			MenuCommand mc = Sender as MenuCommand;
			
			if (mc.Checked)
			{
				pEigenschaften.ShowBrowser = false;
			}
			else
			{
				pEigenschaften.ShowBrowser = true;
			}
		}
		
		//MENU
		//ICONS
		public MenuControl CreateMenu()
		{
			// Adding order gives index 0 = Web and 1 = Delete, which the ImageIndex values below
			// refer to.
			ResourceManager resources = new ResourceManager("Images", Assembly.GetExecutingAssembly());
			Image imageWeb = (Image) resources.GetObject("Web");
			Image imageDelete = (Image) resources.GetObject("Delete");
			
			ImageList menuImages = new ImageList();  
			menuImages.Images.Add(imageWeb);
			menuImages.Images.Add(imageDelete);
			
			//Die MenuConollSteuerung + MenuElemente
			MenuControl m = new MenuControl();
			m.MultiLine = false;
						
			MenuCommand MenuCommandProgramm = new MenuCommand("&Programm");
			MenuCommand MenuCommandAnsicht = new MenuCommand("&Ansicht");
			MenuCommand MenuCommandWeb = new MenuCommand("&Web");
			MenuCommand MenuCommandHilfe = new MenuCommand("&Hilfe");
			
			MenuCommand MenuCommandHilfeUeber = new MenuCommand("&Über...", new EventHandler(OnHilfeUeber));
									
			MenuCommandHilfe.MenuCommands.Add(MenuCommandHilfeUeber);
						
			MenuCommand quitmc = new MenuCommand("&Beenden", new EventHandler(OnBeenden));
			quitmc.ImageList = menuImages;
			// Index 1 is the Delete image.
			quitmc.ImageIndex = 1;
			
			MenuCommandProgramm.MenuCommands.AddRange(new MenuCommand[]{quitmc});
			
			MenuCommand ansichtSuche = new MenuCommand("Suchergebnisse", new EventHandler(OnShowSuche));
			MenuCommand ansichtAnsicht = new MenuCommand("Strukturansicht", new EventHandler(OnShowAnsicht));
			
			MenuCommand trenner1 = new MenuCommand("-");
			
			MenuCommand ansichtBrowser = new MenuCommand("Webbrowser anzeigen", new EventHandler(OnShowBrowser));
			
			MenuCommandAnsicht.MenuCommands.AddRange(new MenuCommand[]{ansichtSuche, ansichtAnsicht, trenner1, ansichtBrowser});
			
			// Has no click handler; it only opens the submenu filled below.
			MenuCommand MenuCommandMyDrg = new MenuCommand("myDRG");
			MenuCommand webMedInfoWeb = new MenuCommand("medinfoweb", new EventHandler(OnWebMedInfoWeb));
			MenuCommand webUni = new MenuCommand("Uni Münster", new EventHandler(OnWebUni));
			MenuCommand webDimdi = new MenuCommand("DIMDI", new EventHandler(OnWebDIMDI));
			
			MenuCommandWeb.MenuCommands.AddRange(new MenuCommand[]{MenuCommandMyDrg, webMedInfoWeb, webUni, webDimdi});
			
			MenuCommand myDrgHome = new MenuCommand("Home", new EventHandler(OnWebMyDrgHome));
			MenuCommand myDrgForum = new MenuCommand("Forum", new EventHandler(OnWebMyDrgForum));
			MenuCommand myDrgNeuigkeiten = new MenuCommand("Neuigkeiten", new EventHandler(OnWebMyDrgNeuigkeiten));
			
			// Every web link uses index 0, the Web image.
			webDimdi.ImageList = menuImages;
			webDimdi.ImageIndex = 0;
			webUni.ImageList = menuImages;
			webUni.ImageIndex = 0;			
			webMedInfoWeb.ImageList = menuImages;
			webMedInfoWeb.ImageIndex = 0;
			myDrgHome.ImageList = menuImages;
			myDrgHome.ImageIndex = 0;
			myDrgForum.ImageList = menuImages;
			myDrgForum.ImageIndex = 0;
			myDrgNeuigkeiten.ImageList = menuImages;
			myDrgNeuigkeiten.ImageIndex = 0;
			
			MenuCommandMyDrg.MenuCommands.AddRange(new MenuCommand[]{myDrgHome, myDrgForum, myDrgNeuigkeiten});
			
			// The update handlers keep these check marks in step with the real state, which the
			// click handlers depend on.
			ansichtSuche.Update += new EventHandler(OnUpdateSuche);
			ansichtAnsicht.Update += new EventHandler(OnUpdateAnsicht);
			
			ansichtBrowser.Update += new EventHandler(OnUpdateShowBrowser);
			
			m.MenuCommands.AddRange(new MenuCommand[]{MenuCommandProgramm, MenuCommandAnsicht, MenuCommandWeb, MenuCommandHilfe}); 
			m.Dock = DockStyle.Top;
			
			// Registering the menu as the manager's outer control lets the docking layout leave
			// room for it.
			pManager.OuterControl = m;
	
			return m;	
		}
		
		private void OnHilfeUeber(Object Sender, EventArgs Args)
		{
			// Shown modally; the main window waits until the dialog closes.
			About a = new About();
			a.ShowDialog();
		}
		
		/// <summary>
		/// Each web handler passes a fixed address to the properties panel's browser.
		/// </summary>
		private void OnWebUni(Object Sender, EventArgs Args)
		{
			pEigenschaften.NavBrowser("http://drg.uni-muenster.de");
		}
		
		private void OnWebDIMDI(Object Sender, EventArgs Args)
		{
			pEigenschaften.NavBrowser("http://www.dimdi.de");
		}
		
		private void OnWebMedInfoWeb(Object Sender, EventArgs Args)
		{
			pEigenschaften.NavBrowser("http://www.medinfoweb.de/drg/");
		}
		
		private void OnWebMyDrgHome(Object Sender, EventArgs Args)
		{
			pEigenschaften.NavBrowser("http://www.mydrg.de");
		}
		
		private void OnWebMyDrgForum(Object Sender, EventArgs Args)
		{
			pEigenschaften.NavBrowser("http://www.mydrg.de/apboard/main.php3");
		}
		
		private void OnWebMyDrgNeuigkeiten(Object Sender, EventArgs Args)
		{
			pEigenschaften.NavBrowser("http://www.mydrg.de/neu/index.php3");
		}
		
		private void OnCloseMainForm(Object Sender, EventArgs Args)
		{
			// A relative path, so the file lands in the working directory; the constructor loads
			// from the same name.
			pManager.SaveConfigToFile("layout.config");
		}
		//END MENU
		
		public DrgKlassifikationenControl(Form parent)
		{
			// Subscribed first so the layout is saved whenever the form closes.
			parent.Closed += new EventHandler(OnCloseMainForm);
			//EIGENSCHAFT
			pEigenschaften = new DrgKlassifikationEigenschaften();
			pEigenschaften.Dock = DockStyle.Fill;

			Controls.AddRange(new Control[]{pEigenschaften});
			
			//MANAGE
			pManager = new DockingManager(parent, VisualStyle.IDE);
			// This control is the inner control around which the docked contents are arranged.
			pManager.InnerControl = this;
								
			//AUSGABE
			pAusgabe = new DrgKlassifikationAusgabe();
			
			Content cAusgabe;
			
			// This name is also the lookup key used by OnShowSuche and OnUpdateSuche.
			cAusgabe = pManager.Contents.Add(pAusgabe, "Suchergebnisse");
			pManager.AddContentWithState(cAusgabe, State.DockBottom);
			
			//NAVIGATION
			pNavigation = new DrgKlassifikationNavigation();
			pNavigation.Eigenschaften = pEigenschaften;
			// Setting both makes the navigation panel subscribe to their events, so these
			// assignments must stay before any user interaction.
			pNavigation.Ausgabe = pAusgabe;

			Content cNavigation;
			
			cNavigation = pManager.Contents.Add(pNavigation, "Strukuransicht");
			// Sets an initial width of 200 for the left-docked panel.
			cNavigation.DisplaySize = new System.Drawing.Size(200, 0);
			pManager.AddContentWithState(cNavigation, State.DockLeft);
			
			// Loaded after both contents exist so the saved layout can apply to them. A missing or
			// unreadable file is ignored, and the defaults set above stay.
			try
			{
				pManager.LoadConfigFromFile("layout.config");
			}
			catch
			{
				
			}
			
			// All contents start hidden; the owner calls ShowContent when the window is ready.
			pManager.HideAllContents();
		}
		
		public void ShowContent()
		{
			pManager.ShowAllContents();
		}
		
	}
}
