/*
 * Shows a list of classification search results in a single-column details list. Double-clicking a
 * row raises DoubleClickItem with the result behind that row. The Suche setter replaces both the
 * stored array and the rows in the same order, so row index i matches array element i.
 */
using System;
using System.Windows.Forms;
using Draveza.Drg;

namespace Draveza.Windows.Forms
{
	/// <summary>
	/// Zusammenfassung für DrgKlassifikationAusgabe.
	/// </summary>
	public class DrgKlassifikationAusgabe : Panel
	{
		private ListView pAusgabe;
		public event DrgAusgabeEventHandler DoubleClickItem;
		
		private Draveza.Drg.Klassifikation[] pAusgabeArray;

		public DrgKlassifikationAusgabe()
		{
			pAusgabe = new ListView();
			pAusgabe.Dock = DockStyle.Fill;
			pAusgabe.Columns.Add("Titel", 640, HorizontalAlignment.Left);
			pAusgabe.View = View.Details;
			pAusgabe.MultiSelect = false;
			pAusgabe.DoubleClick += new EventHandler(OnDoubleClick);
			// Subscribing an empty handler keeps DoubleClickItem non-null, so the raise in
			// OnDoubleClick works even when no outside handler is attached.
			DoubleClickItem += new DrgAusgabeEventHandler(OnDoubleClickItem);
			
			Controls.Add(pAusgabe);
		}
		
		private void OnDoubleClick(Object Sender, EventArgs Args)
		{
			// The row index is used directly as the array index, which relies on Suche having
			// filled the rows in array order.
			DoubleClickItem(this, new DrgAusgabeEventArgs(pAusgabeArray[((ListView)Sender).SelectedItems[0].Index]));
		}
		
		private void OnDoubleClickItem(Object Sender, DrgAusgabeEventArgs Args)
		{
		}
		
		public Draveza.Drg.Klassifikation[] Suche
		{
			set
			{
				pAusgabeArray = value;
				
				pAusgabe.Items.Clear();
				
				for (int i = 0; i < pAusgabeArray.Length; i++)
				{
					pAusgabe.Items.Add(pAusgabeArray[i].Eigenschaften.Titel());
				}
			}
		}
	}
}
