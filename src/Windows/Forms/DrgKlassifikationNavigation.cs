/*
 * Shows one tree per classification source as tabs under a toolbar with search, back and forward
 * buttons. It also ties those trees to the result list and the properties panel it is given. Every
 * handler works on the tree of the selected tab, found by using the tab index on pTreeViewArray,
 * which AddKlassifikationenQuelle fills in the same order as the tabs. Eigenschaften and Ausgabe
 * must both be set before any search, double-click, link click or tree selection, because the
 * handlers use them directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using System.Resources;
using Draveza.Drg;
using Crownwood.Magic.Controls;
using TabControl = Crownwood.Magic.Controls.TabControl;
using TabPage = Crownwood.Magic.Controls.TabPage;

namespace Draveza.Windows.Forms
{
	/// <summary>
	/// Zusammenfassung für DrgKlassifikationNavigation.
	/// </summary>
	public class DrgKlassifikationNavigation : Panel
	{		
		private DrgKlassifikationToolbar pToolbar;
		private DrgKlassifikationAusgabe pAusgabe;
		private TabControl pTabControl;

		/// <summary>
		/// Kept parallel to the tab pages: index i holds the tree shown on tab i, so
		/// pTabControl.SelectedIndex picks the active tree.
		/// </summary>
		private ArrayList pTreeViewArray;
		private DrgKlassifikationEigenschaften pEigenschaften;

		public DrgKlassifikationEigenschaften Eigenschaften
		{
			set
			{
				pEigenschaften = value;
				
				// A link click in the properties panel starts a search the same way the toolbar
				// search does, using the sender's text.
				pEigenschaften.EigenschaftLinkClick += new EventHandler(OnEigenschaftLinkClick);
			}
		}
		
		public DrgKlassifikationAusgabe Ausgabe
		{


			set
			{
				pAusgabe = value;
				
				// Double-clicking a result shows it in the properties panel and moves the active
				// tree to it.
				pAusgabe.DoubleClickItem += new DrgAusgabeEventHandler(OnDoubleClickItem);
			}
		}
		

		public DrgKlassifikationNavigation()
		{
			pTreeViewArray = new ArrayList();
			pTabControl = new TabControl();
			pTabControl.Dock = DockStyle.Fill;
			pTabControl.Appearance = TabControl.VisualAppearance.MultiForm;
			// Each tree keeps its own history, so when a page gains focus the back and forward
			// buttons are reset from that page's tree.
			pTabControl.PageGotFocus += new EventHandler(OnIndexChanged);
			
			//TOOLBAR
			pToolbar = new DrgKlassifikationToolbar();
			pToolbar.Dock = DockStyle.Top;
			pToolbar.Height = 32;
			pToolbar.Suchen += new EventHandler(OnSuchen);
			pToolbar.Forward += new EventHandler(OnForward);
			pToolbar.Back += new EventHandler(OnBack);				

			// The Fill control is added first, so the docking layout gives the toolbar its top
			// strip and the tab control the remaining space.
			Controls.AddRange(new Control[]{pTabControl, pToolbar});	
		}
		
		/// <summary>
		/// The search text comes from Sender.ToString(). The hits go to the result list, and the
		/// active tree jumps to the first hit's title. With no hits the list is emptied and the
		/// tree selection stays where it was.
		/// </summary>
		private void OnSuchen(Object Sender, EventArgs Args)
		{
			//CURSOR
			Cursor = Cursors.WaitCursor;
			pAusgabe.Cursor = Cursors.WaitCursor;
			pEigenschaften.Cursor = Cursors.WaitCursor;
			
			Draveza.Drg.Klassifikation[] erg = ((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).Klassifikation.Suche(Sender.ToString());
			
			if (erg.Length > 0)
			{
				((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).GeheZuNode(erg[0].Eigenschaften.Titel());
			}
			
			// Assigned even when erg is empty, so an old result list is always cleared.
			pAusgabe.Suche = erg;
			
			((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).Focus();
			
			Cursor = Cursors.Default;
			pAusgabe.Cursor = Cursors.Default;
			pEigenschaften.Cursor = Cursors.Default;
		}
		
		private void OnForward(Object Sender, EventArgs Args)
		{
			((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).OnHistoryForward();
		}
		
		private void OnBack(Object Sender, EventArgs Args)
		{
			((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).OnHistoryBack();
		}
		
		/// <summary>
		/// Reads the history state directly from the newly focused tree, because history events
		/// from trees on other tabs were ignored while those tabs were hidden.
		/// </summary>
		private void OnIndexChanged(Object Sender, EventArgs Args)
		{			
			pToolbar.EnableButtonBack(
							((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).BackEnable());
			pToolbar.EnableButtonForward(
							((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).ForwardEnable());
		}

		/// <summary>
		/// Text is used both as the tab title and as the resource name of the tab icon.
		/// </summary>
		public void AddKlassifikationenQuelle(Draveza.Drg.Klassifikation Quelle, string Text)
		{
			DrgKlassifikationTreeView TreeView = new DrgKlassifikationTreeView();
			TreeView.Dock = DockStyle.Fill;
			TreeView.Klassifikation = Quelle;
			TreeView.KlassifikationSelected += new DrgTreeViewEventHandler(OnKlassifikationSelected);
			
			TreeView.HistoryBackEnable += new EventHandler(OnHistoryBackEnable);
			TreeView.HistoryForwardEnable += new EventHandler(OnHistoryForwardEnable);
			TreeView.HistoryBackDisable += new EventHandler(OnHistoryBackDisable);
			TreeView.HistoryForwardDisable += new EventHandler(OnHistoryForwardDisable);
			
			TabPage tp = new TabPage();
			tp.Title = Text;
			
			// Any failure while loading or attaching the icon is swallowed, so the tab is still
			// added, just without an image.
			try
			{
				ResourceManager resources = new ResourceManager("Images", Assembly.GetExecutingAssembly());
				Image ico = (Image) resources.GetObject(Text);

				tp.ImageList = new ImageList();
				tp.ImageList.TransparentColor = System.Drawing.Color.White;
				tp.ImageList.Images.Add(ico);
				tp.ImageIndex = 0;
			}
			catch
			{
				;
			}
			
			tp.Controls.Add(TreeView);
			
			pTabControl.TabPages.Add(tp);
			// Added right after the tab page so that both lists keep the same index for this
			// source.
			pTreeViewArray.Add(TreeView);
		}
		
		//TreeViewEvents
		private void OnKlassifikationSelected(Object Sender, DrgTreeViewEventArgs Args)
		{
			// Every tree selection, whether by user, search or history, is shown in the properties
			// panel.
			pEigenschaften.Klassifikation = Args.Klassifikation;
		}
		
		//AusgabeEvent
		private void OnDoubleClickItem(Object Sender, DrgAusgabeEventArgs Args)
		{
			// Shows the chosen result, then selects the first node whose title equals the result's
			// title. Because GeheZuNode matches on text, a duplicate title elsewhere in the tree
			// can win.
			Cursor = Cursors.WaitCursor;
			pAusgabe.Cursor = Cursors.WaitCursor;
			pEigenschaften.Cursor = Cursors.WaitCursor;
			
			pEigenschaften.Klassifikation = Args.Klassifikation;
			((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).GeheZuNode(Args.Klassifikation.Eigenschaften.Titel());
			
			((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).Focus();
			
			Cursor = Cursors.Default;
			pAusgabe.Cursor = Cursors.Default;
			pEigenschaften.Cursor = Cursors.Default;
		}
		
		//EigenschaftEvents
		private void OnEigenschaftLinkClick(Object Sender, EventArgs Args)
		{
			// Same flow as OnSuchen, with the link text taken from the sender.
			Cursor = Cursors.WaitCursor;
			pAusgabe.Cursor = Cursors.WaitCursor;
			pEigenschaften.Cursor = Cursors.WaitCursor;
			
			Draveza.Drg.Klassifikation[] erg = ((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).Klassifikation.Suche(Sender.ToString());
			
			if (erg.Length > 0)
			{
				((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).GeheZuNode(erg[0].Eigenschaften.Titel());
			}
			
			pAusgabe.Suche = erg;
			
			((DrgKlassifikationTreeView)pTreeViewArray[pTabControl.SelectedIndex]).Focus();
			
			Cursor = Cursors.Default;
			pAusgabe.Cursor = Cursors.Default;
			pEigenschaften.Cursor = Cursors.Default;
		}
		
		//ToolbarEvents
		private void OnHistoryBackEnable(Object Sender, EventArgs Args)
		{
			// Only the tree on the current tab may change the toolbar. Events from other trees are
			// ignored here and picked up by OnIndexChanged when their tab gains focus.
			if (pTreeViewArray[pTabControl.SelectedIndex] == Sender)
			{
				pToolbar.EnableButtonBack(true);
			}
		}
		
		/// <summary>
		/// Same filter as OnHistoryBackEnable, applied to the forward button.
		/// </summary>
		private void OnHistoryForwardEnable(Object Sender, EventArgs Args)
		{
			if (pTreeViewArray[pTabControl.SelectedIndex] == Sender)
			{
				pToolbar.EnableButtonForward(true);
			}
		}
		
		private void OnHistoryBackDisable(Object Sender, EventArgs Args)
		{
			if (pTreeViewArray[pTabControl.SelectedIndex] == Sender)
			{
				pToolbar.EnableButtonBack(false);
			}
		}
		
		private void OnHistoryForwardDisable(Object Sender, EventArgs Args)
		{
			if (pTreeViewArray[pTabControl.SelectedIndex] == Sender)
			{
				pToolbar.EnableButtonForward(false);
			}
		}
	}
}
