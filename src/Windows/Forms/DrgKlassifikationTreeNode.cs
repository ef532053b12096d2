/*
 * A tree node that carries one classification. It takes its text from the title and its image
 * index from the "Icon" sub-item, parsed as an integer. The constructor and the Klassifikation
 * setter run the same steps and must stay in step. A non-numeric "Icon" value makes int.Parse
 * throw.
 */
using System.Windows.Forms;
using Draveza.Drg;

namespace Draveza.Windows.Forms
{
	/// <summary>
	/// Zusammenfassung für DrgKlassifikationTreeNode.
	/// </summary>
	public class DrgKlassifikationTreeNode : TreeNode
	{
		private Draveza.Drg.Klassifikation pKlassifikation;

		public Draveza.Drg.Klassifikation Klassifikation
		{
			get 
			{
				return pKlassifikation;
			}
			set 
			{
				pKlassifikation = value;
				Text = pKlassifikation.Eigenschaften.Titel();
				// The same index is set for the selected and unselected state, so selecting a node
				// does not change its picture.
				ImageIndex = int.Parse(pKlassifikation.Eigenschaften.UnterPunktText("Icon"));
				SelectedImageIndex = int.Parse(pKlassifikation.Eigenschaften.UnterPunktText("Icon"));
			}
		}

		public DrgKlassifikationTreeNode(Draveza.Drg.Klassifikation klassifikation)
		{
			pKlassifikation = klassifikation;			
			Text = pKlassifikation.Eigenschaften.Titel();
			ImageIndex = int.Parse(pKlassifikation.Eigenschaften.UnterPunktText("Icon"));
			SelectedImageIndex = int.Parse(pKlassifikation.Eigenschaften.UnterPunktText("Icon"));
		}
	}
}
