/*
 * Starts the program's main window as it starts itself: the MainForm type is looked up by name in
 * the assembly of DrgKlassifikationenControl, and its private static SplashScreen field is cleared
 * before each start. Helpers walk the menu bar by item texts, type a search into the toolbar text
 * box and press Enter, and read back the hit texts and the shown title. The tests then drive the
 * window through menus, searches, list double clicks, links and tab changes and check what becomes
 * visible. The last test quits and starts again to see the layout kept, then deletes
 * layout.config.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Crownwood.Magic.Menus;
using Draveza.Windows.Forms;
using Xunit;

namespace Draveza.Tests
{
	/// <summary>
	/// The main window as the program starts it, on the tests' own catalogues.
	/// </summary>
	public class ProgramTests
	{
		static readonly Type MainForm = typeof(DrgKlassifikationenControl).Assembly.GetType("MainForm");
		/// <summary>
		/// A static field, so GetValue and SetValue take null as the instance.
		/// </summary>
		static readonly FieldInfo SplashScreen = MainForm.GetField("SplashScreen", BindingFlags.Static | BindingFlags.NonPublic);

		static Form Starte()
		{
			TestData.EnterDataFolder();
			// Each start is a new process: no splash is left from an earlier one.
			SplashScreen.SetValue(null, null);
			// Activator.CreateInstance wraps an exception from the constructor in a
			// TargetInvocationException, which the start test relies on.
			Form Fenster = (Form)Activator.CreateInstance(MainForm);
			Fenster.Show();
			return Fenster;
		}

		/// <summary>
		/// Walks the path one text at a time and returns the last item found; Single throws when a
		/// level has no item or several items with that text.
		/// </summary>
		static ToolStripMenuItem Menu(Form Fenster, params string[] Pfad)
		{
			ToolStripItemCollection Items = TestData.Find<MenuControl>(Fenster).Items;
			ToolStripMenuItem Item = null;
			foreach (string Text in Pfad)
			{
				// OfType skips separators, which are not menu items. ShowDropDown raises
				// DropDownOpening, where each MenuCommand of the submenu gets its Update event, so
				// Checked states are current when read.
				Item = Items.OfType<ToolStripMenuItem>().Single(i => i.Text == Text);
				// Opening a menu updates its items.
				Item.ShowDropDown();
				Items = Item.DropDownItems;
			}
			return Item;
		}

		static void Suche(Form Fenster, string Text)
		{
			TextBox Box = TestData.Find<TextBox>(TestData.Find<DrgKlassifikationToolbar>(Fenster));
			Box.Text = Text;
			// A KeyPress of '\r' stands for Enter, which starts the search.
			TestData.Raise(Box, "OnKeyPress", new KeyPressEventArgs('\r'));
		}

		static string[] Treffer(Form Fenster)
		{
			// Reads the first list view in the window, the hit list.
			return TestData.Find<ListView>(Fenster).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		/// <summary>
		/// Controls[1] of the title bar is the node title, the same order the details test checks.
		/// </summary>
		static string Titel(Form Fenster)
		{
			// The newest title bar; the ones before stay hidden until the next change.
			return TestData.Find<DrgKlassifikationEigenschaften>(Fenster).Controls.OfType<Panel>().Last(p => p.Dock == DockStyle.Top).Controls[1].Text;
		}

		[Fact]
		public void StartClosesTheSplashAndOpensTheWindow()
		{
			// Ten starts in a row; after each, the splash from that start must be hidden once the
			// window is up.
			for (int i = 0; i < 10; i++)
			{
				using (Form Fenster = Starte())
				{
					Assert.False(((Form)SplashScreen.GetValue(null)).Visible);
					Assert.Equal(new[]{"&Programm", "&Ansicht", "&Web", "&Hilfe"}, TestData.Find<MenuControl>(Fenster).Items.Cast<ToolStripItem>().Select(m => m.Text));
					Assert.Equal(new[]{"OPS 301", "ICD 10"}, TestData.Find<TabControl>(Fenster).TabPages.Cast<TabPage>().Select(p => p.Text));
					// At start the browser points to a local page whose address ends in
					// browser.page.
					Assert.EndsWith("browser.page", TestData.Find<AxSHDocVw.AxWebBrowser>(Fenster).LocationURL);
				}
			}

			// A failed load leaves the splash on a background thread, which keeps no process alive.
			File.Delete(Path.Combine(TestData.Daten, "ICD10.daten"));
			// Cleared again so the loop below waits for the splash of this failed start, not an
			// old one.
			SplashScreen.SetValue(null, null);
			Assert.Throws<TargetInvocationException>(() => Activator.CreateInstance(MainForm));
			Form Splash;
			while ((Splash = (Form)SplashScreen.GetValue(null)) == null || !Splash.IsHandleCreated) System.Threading.Thread.Sleep(10);
			// Runs on the splash's own thread to read whether that thread is a background thread.
			bool Hintergrund = (bool)Splash.Invoke(new Func<bool>(() => System.Threading.Thread.CurrentThread.IsBackground));
			// The splash is closed on its own thread, as it belongs to that thread.
			Splash.Invoke(new MethodInvoker(Splash.Close));
			Assert.True(Hintergrund);
		}

		[Fact]
		public void SearchListsHitsAndSelectsTheFirst()
		{
			using (Form Fenster = Starte())
			{
				Suche(Fenster, "5-47");
				// All four hits under 5-47 are listed, and the first one is selected in the tree
				// and shown in the details.
				Assert.Equal(new[]{"5-47 Appendix", "5-470 Appendektomie", "5-470.1 Laparoskopisch", "5-470.10 Ligatur"}, Treffer(Fenster));
				Assert.Equal("5-47 Appendix", TestData.Find<DrgKlassifikationTreeView>(Fenster).SelectedNode.Text);
				Assert.Equal("5-47 Appendix", Titel(Fenster));
				// A search with no match empties the list.
				Suche(Fenster, "nichts");
				Assert.Empty(Treffer(Fenster));
			}
		}

		[Fact]
		public void DoubleClickOpensAHit()
		{
			using (Form Fenster = Starte())
			{
				Suche(Fenster, "5-47");
				ListView Liste = TestData.Find<ListView>(Fenster);
				Liste.Items[2].Selected = true;
				TestData.Raise(Liste, "OnDoubleClick", EventArgs.Empty);
				// Items[2] is "5-470.1 Laparoskopisch", which the details and the tree both switch
				// to.
				Assert.Equal("5-470.1 Laparoskopisch", Titel(Fenster));
				Assert.Equal("5-470.1 Laparoskopisch", TestData.Find<DrgKlassifikationTreeView>(Fenster).SelectedNode.Text);
			}
		}

		[Fact]
		public void ReferenceLinkSearchesItsCode()
		{
			using (Form Fenster = Starte())
			{
				// "appendix" finds 5-47, whose only reference link is 5-511; clicking it searches
				// that code and gives one hit.
				Suche(Fenster, "appendix");
				LinkLabel Link = TestData.Find<LinkLabel>(Fenster);
				TestData.Raise(Link, "OnClick", EventArgs.Empty);
				Assert.Equal(new[]{"5-511 Cholezystektomie"}, Treffer(Fenster));
				Assert.Equal("5-511 Cholezystektomie", Titel(Fenster));
			}
		}

		[Fact]
		public void HistoryButtonsFollowTheActiveTab()
		{
			using (Form Fenster = Starte())
			{
				// The first toolbar button is the back button.
				Button Zurueck = TestData.Find<DrgKlassifikationToolbar>(Fenster).Controls.OfType<Button>().First();
				TabControl Tabs = TestData.Find<TabControl>(Fenster);
				Suche(Fenster, "appendix");
				Suche(Fenster, "galle");
				Assert.True(Zurueck.Enabled);
				// Each tab keeps its own history: the ICD tab has none, so back turns off and
				// comes back on with the OPS tab.
				Tabs.SelectedIndex = 1;
				Assert.False(Zurueck.Enabled);
				Tabs.SelectedIndex = 0;
				Assert.True(Zurueck.Enabled);
				// Back goes from the "galle" hit to the "appendix" hit.
				Zurueck.PerformClick();
				Assert.Equal("5-47 Appendix", Titel(Fenster));
			}
		}

		[Fact]
		public void ViewMenuHidesAndShowsPanels()
		{
			using (Form Fenster = Starte())
			{
				// The panel the docking manager wraps around the results; the view menu shows and
				// hides this panel.
				Control Ergebnisse = TestData.Find<DrgKlassifikationAusgabe>(Fenster).Parent;
				Assert.True(Menu(Fenster, "&Ansicht", "Suchergebnisse").Checked);
				Menu(Fenster, "&Ansicht", "Suchergebnisse").PerformClick();
				Assert.False(Ergebnisse.Visible);
				Assert.False(Menu(Fenster, "&Ansicht", "Suchergebnisse").Checked);
				Menu(Fenster, "&Ansicht", "Suchergebnisse").PerformClick();
				Assert.True(Ergebnisse.Visible);
				Menu(Fenster, "&Ansicht", "Strukturansicht").PerformClick();
				Assert.False(TestData.Find<DrgKlassifikationNavigation>(Fenster).Parent.Visible);

				AxSHDocVw.AxWebBrowser Browser = TestData.Find<AxSHDocVw.AxWebBrowser>(Fenster);
				Suche(Fenster, "appendix");
				// Before it is switched on, the browser is hidden and its menu item is unchecked.
				Assert.False(Menu(Fenster, "&Ansicht", "Webbrowser anzeigen").Checked);
				Menu(Fenster, "&Ansicht", "Webbrowser anzeigen").PerformClick();
				Assert.True(Browser.Visible);
				// Text is where the browser keeps the address it last navigated to.
				Assert.EndsWith("browser.page", Browser.Text);
			}
		}

		[Fact]
		public void WebMenuNavigatesTheBrowser()
		{
			using (Form Fenster = Starte())
			{
				AxSHDocVw.AxWebBrowser Browser = TestData.Find<AxSHDocVw.AxWebBrowser>(Fenster);
				string[][] Eintraege = {new[]{"&Web", "myDRG", "Home"}, new[]{"&Web", "myDRG", "Forum"}, new[]{"&Web", "myDRG", "Neuigkeiten"},
					new[]{"&Web", "medinfoweb"}, new[]{"&Web", "Uni Münster"}, new[]{"&Web", "DIMDI"}};
				// Each click navigates the one browser, so the address is read right after each
				// click.
				string[] Adressen = Eintraege.Select(Pfad => { Menu(Fenster, Pfad).PerformClick(); return Browser.LocationURL; }).ToArray();
				Assert.Equal(new[]{"http://www.mydrg.de", "http://www.mydrg.de/apboard/main.php3", "http://www.mydrg.de/neu/index.php3",
					"http://www.medinfoweb.de/drg/", "http://drg.uni-muenster.de", "http://www.dimdi.de"}, Adressen);
			}
		}

		[Fact]
		public void HelpMenuOpensTheAboutBox()
		{
			using (Form Fenster = Starte())
			{
				About Gezeigt = null;
				// The timer ticks while the About box is open and closes it; the assertion below
				// relies on the click returning only after the box is closed.
				Timer Warte = new Timer { Interval = 200 };
				Warte.Tick += (Sender, Args) =>
				{
					Warte.Stop();
					Gezeigt = Application.OpenForms.OfType<About>().Single();
					Gezeigt.Close();
				};
				Warte.Start();
				Menu(Fenster, "&Hilfe", "&Über...").PerformClick();
				Assert.NotNull(Gezeigt.BackgroundImage);
			}
		}

		[Fact]
		public void QuitSavesTheLayoutForTheNextStart()
		{
			Form Fenster = Starte();
			// The width of the navigation panel is changed so that the next start can show whether
			// it was saved.
			TestData.Find<DrgKlassifikationNavigation>(Fenster).Parent.Width = 321;
			// Quitting saves the layout and disposes the window.
			Menu(Fenster, "&Programm", "&Beenden").PerformClick();
			Assert.True(Fenster.IsDisposed);
			using (Form Wieder = Starte())
			{
				Assert.Equal(321, TestData.Find<DrgKlassifikationNavigation>(Wieder).Parent.Width);
			}
			// Deleted so that other tests start with the default layout.
			File.Delete("layout.config");
		}
	}
}
