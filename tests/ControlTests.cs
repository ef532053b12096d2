/*
 * Tests three controls on their own, without the main window: the details view, the hit list and
 * the catalogue tree, each fed from catalogues that ReaderTests reads from the tests' XML. Each
 * test sets a classification or hit array, records the control's events in local lists or
 * variables, and checks the children it shows and the events it raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draveza.Drg;
using Draveza.Windows.Forms;
using Xunit;

namespace Draveza.Tests
{
	public class ControlTests
	{
		[Fact]
		public void DetailsShowTitleTextsAndLinks()
		{
			// Ops[0][1][0] is chapter, then group, then the node "5-47 Appendix", the one that
			// carries a reference to 5-511.
			Klassifikation Ops = ReaderTests.ReadOps();
			DrgKlassifikationEigenschaften Details = new DrgKlassifikationEigenschaften();
			List<object> Klicks = new List<object>();
			Details.EigenschaftLinkClick += (Sender, Args) => Klicks.Add(Sender);

			Details.Klassifikation = Ops[0][1][0];
			Assert.False(Details.ShowBrowser);
			// The test depends on the child order: Controls[1] holds the sub-item text,
			// Controls[2] the title bar (catalogue name first, node title second), and Controls[3]
			// the reference links.
			Panel Titel = (Panel)Details.Controls[2];
			Assert.Equal("Operationenschlüssel nach § 301 SGB V Version 2.1", Titel.Controls[0].Text);
			Assert.Equal("5-47 Appendix", Titel.Controls[1].Text);
			// Hinweis "ab\nc\n" and Exklusive "Ex\n" come from the node's own texts; Inklusive,
			// empty for this node, does not show up at all.
			Assert.Equal("\n\n\nHinweis:\nab\nc\n\n\nExklusive:\nEx\n\n\n", Details.Controls[1].Text);
			LinkLabel Link = TestData.Find<LinkLabel>(Details.Controls[3]);
			Assert.Equal("5-511", Link.Text);
			TestData.Raise(Link, "OnClick", EventArgs.Empty);
			// The sender the event passes is the reference code as a string, not the link label.
			Assert.Equal(new object[]{"5-511"}, Klicks);

			// A node without references shows no "Siehe auch" bar.
			Details.Klassifikation = Ops[0][1][0][0];
			// Only two children stay visible here.
			Assert.Equal(2, Details.Controls.Cast<Control>().Count(c => c.Visible));
		}

		[Fact]
		public void ResultsListTheHitsAndOpenOne()
		{
			Klassifikation[] Treffer = ReaderTests.ReadOps().Suche("5-47");
			DrgKlassifikationAusgabe Ausgabe = new DrgKlassifikationAusgabe();
			Klassifikation Geoeffnet = null;
			Ausgabe.DoubleClickItem += (Sender, Args) => Geoeffnet = Args.Klassifikation;
			Ausgabe.Suche = Treffer;
			ListView Liste = (ListView)Ausgabe.Controls[0];
			// The list is put on a shown form before its items are read and selected.
			new Form { Controls = { Ausgabe } }.Show();
			Assert.Equal("5-470 Appendektomie", Liste.Items[1].Text);
			Assert.Equal(4, Liste.Items.Count);
			Liste.Items[2].Selected = true;
			// The double click reports the classification behind the selected row, so Items[2]
			// must map back to Treffer[2] and not to a copy.
			TestData.Raise(Liste, "OnDoubleClick", EventArgs.Empty);
			Assert.Same(Treffer[2], Geoeffnet);
			// An empty hit array clears the rows left by the previous search.
			Ausgabe.Suche = new Klassifikation[0];
			Assert.Empty(Liste.Items);
		}

		[Fact]
		public void TreeBuildsNodesAndKeepsHistory()
		{
			DrgKlassifikationTreeView Baum = new DrgKlassifikationTreeView();
			Baum.Klassifikation = ReaderTests.ReadIcd();
			List<string> Ereignisse = new List<string>();
			Baum.HistoryBackEnable += (Sender, Args) => Ereignisse.Add("back+");
			Baum.HistoryBackDisable += (Sender, Args) => Ereignisse.Add("back-");
			Baum.HistoryForwardEnable += (Sender, Args) => Ereignisse.Add("forward+");
			Baum.HistoryForwardDisable += (Sender, Args) => Ereignisse.Add("forward-");
			List<string> Gewaehlt = new List<string>();
			Baum.KlassifikationSelected += (Sender, Args) => Gewaehlt.Add(Args.Klassifikation.Eigenschaften.Titel());

			TreeNode Kapitel = Baum.Nodes[0];
			Assert.Equal("X Atmung", Kapitel.Text);
			// Image indexes follow the Icon keys of each kind: chapter 0, group 2, code 3;
			// expanding the chapter switches it to its IconSelect index 1, and collapsing returns
			// it to 0.
			Assert.Equal(new[]{0, 2, 3}, new[]{Kapitel.ImageIndex, Kapitel.Nodes[0].ImageIndex, Kapitel.Nodes[0].Nodes[0].ImageIndex});
			Kapitel.Expand();
			Assert.Equal(1, Kapitel.ImageIndex);
			Kapitel.Collapse();
			Assert.Equal(0, Kapitel.ImageIndex);

			Baum.GeheZuNode("J18 Pneumonie");
			// The first jump has nothing before it, so back stays disabled.
			Assert.False(Baum.BackEnable());
			Baum.GeheZuNode("J11 Grippe, Viren nicht nachgewiesen");
			Baum.GeheZuNode("Unbekannt");
			// An unknown title leaves the current selection in place.
			Assert.Equal("J11 Grippe, Viren nicht nachgewiesen", Baum.SelectedNode.Text);
			Baum.OnHistoryBack();
			Assert.Equal("J18 Pneumonie", Baum.SelectedNode.Text);
			Assert.False(Baum.BackEnable());
			Baum.OnHistoryForward();
			Assert.Equal("J11 Grippe, Viren nicht nachgewiesen", Baum.SelectedNode.Text);
			Assert.False(Baum.ForwardEnable());
			// The list is compared whole, so it fixes the order and any repeats of the raised
			// events, not just the final button states.
			Assert.Equal(new[]{"forward-", "back+", "back-", "forward+", "back+", "forward-", "back+"}, Ereignisse);
			// Four selections: two jumps, one step back and one forward; the unknown title
			// selected nothing.
			Assert.Equal(new[]{"J18 Pneumonie", "J11 Grippe, Viren nicht nachgewiesen", "J18 Pneumonie", "J11 Grippe, Viren nicht nachgewiesen"}, Gewaehlt);
		}
	}
}
