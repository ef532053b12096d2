/*
 * A tree view that builds its nodes from a classification, keeps a back/forward history of
 * selections and reports selections and history button states through events. BeforeSelect records
 * each user move on the back stack. OnHistoryBack and OnHistoryForward move nodes between the two
 * stacks and set pIsHistory, so the selection change they trigger is not recorded again. Every
 * public event gets an empty handler in the constructor, so raising one never meets a null
 * delegate.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
using Draveza.Drg;

namespace Draveza.Windows.Forms
{
	/// <summary>
	/// Carries the classification of the newly selected node to KlassifikationSelected handlers.
	/// </summary>
	public class DrgTreeViewEventArgs : EventArgs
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
			}
		}
		
		public DrgTreeViewEventArgs(Draveza.Drg.Klassifikation klassifikation)
		{
			pKlassifikation = klassifikation;
		}
	}
	
	public class DrgKlassifikationTreeView: TreeView
	{
		public event DrgTreeViewEventHandler KlassifikationSelected;
		public event EventHandler HistoryBackEnable;
		public event EventHandler HistoryForwardEnable;
		public event EventHandler HistoryBackDisable;
		public event EventHandler HistoryForwardDisable;
		
		/// <summary>
		/// Nodes left by user selection, most recent on top; going back pops from here.
		/// </summary>
		private Stack pHistoryBack;

		/// <summary>
		/// Nodes left by going back; any new user selection clears this stack.
		/// </summary>
		private Stack pHistoryForward;
		
		/// <summary>
		/// Set by the history methods just before they assign SelectedNode and cleared by the
		/// BeforeSelect that assignment triggers, so one history move is not pushed as a new step.
		/// </summary>
		private bool pIsHistory;
		
		private Draveza.Drg.Klassifikation pKlassifikation;
		
		//ICONS: versucht das Selektierte bzw. nicht mehr zu selektierende Icon zu korrigieren
		private void OnAfterExpand(Object Sender, TreeViewEventArgs args)
		{
			// An expanded node shows its "IconSelect" image, and collapsing restores "Icon".
			// Either value must parse as an index into ImageList.
			DrgKlassifikationTreeNode n = (DrgKlassifikationTreeNode) args.Node;
			
			n.ImageIndex = int.Parse(n.Klassifikation.Eigenschaften.UnterPunktText("IconSelect"));
			n.SelectedImageIndex = n.ImageIndex;
		}
		
		private void OnAfterCollapse(Object Sender, TreeViewEventArgs args)
		{
			DrgKlassifikationTreeNode n = (DrgKlassifikationTreeNode) args.Node;
			
			n.ImageIndex = int.Parse(n.Klassifikation.Eigenschaften.UnterPunktText("Icon"));
			n.SelectedImageIndex = n.ImageIndex;
		}
		
		public DrgKlassifikationTreeView()
		{
			AfterExpand += new TreeViewEventHandler(OnAfterExpand);
			AfterCollapse += new TreeViewEventHandler(OnAfterCollapse);
			
			//ICONS: erstellt eine Liste von Itmages - hier hole ich die einzelnen Images erst und
			//		 übergebe diese die Liste (Die Images kommen aus einer Resource die ich vorher 
			//		 mit anderen Collecten konstruiert habe, was im Endeffekt nur ein Grund hat:
			//		 die Icons wiederverwenden zu können ^^
			ResourceManager resources = new ResourceManager("Images", Assembly.GetExecutingAssembly());
			Image imageKapitel = (Image) resources.GetObject("Kapitel");
			Image imageOpenKapitel = (Image) resources.GetObject("OpenKapitel");
			Image imageGruppe = (Image) resources.GetObject("Gruppe");
			Image imageSchluessel = (Image) resources.GetObject("Schlüssel");
			
			// The numbers parsed from "Icon" and "IconSelect" index into this list in adding
			// order: Kapitel 0, OpenKapitel 1, Gruppe 2, Schlüssel 3.
			ImageList = new ImageList();
			ImageList.Images.Add(imageKapitel);
			ImageList.Images.Add(imageOpenKapitel);
			ImageList.Images.Add(imageGruppe);
			ImageList.Images.Add(imageSchluessel);
			
			//Hier die History
			pHistoryBack = new Stack();
			pHistoryForward = new Stack();
			
			pIsHistory = false;
			
			//Hier weitere Eventhandler für den TreeView
			BeforeSelect += new TreeViewCancelEventHandler(OnBeforeSelect);
			AfterSelect += new TreeViewEventHandler(OnAfterSelect);
			
			HistoryBackEnable += new EventHandler(OnHistoryBackEnable);
			HistoryBackDisable += new EventHandler(OnHistoryBackDisable);
			HistoryForwardEnable += new EventHandler(OnHistoryForwardEnable);
			HistoryForwardDisable += new EventHandler(OnHistoryForwardDisable);
			
			KlassifikationSelected += new DrgTreeViewEventHandler(OnKlassifikationSelected);
		}
		
		/// <summary>
		/// Depth-first: each node is attached before its children are built, and a null parent
		/// means the node becomes a root.
		/// </summary>
		private void ErstelleStruktur(Draveza.Drg.Klassifikation klassifikation, DrgKlassifikationTreeNode parent)
		{
			DrgKlassifikationTreeNode tn =  new DrgKlassifikationTreeNode(klassifikation);
			
			if (parent == null)
			{
				Nodes.Add(tn);
			}
			else
			{
				parent.Nodes.Add(tn);
			}
			
			for (int i = 0; i < klassifikation.Count;i++)
			{
				ErstelleStruktur(klassifikation[i], tn);
			}
		}
		
		public Draveza.Drg.Klassifikation Klassifikation
		{
			get 
			{
				return pKlassifikation;
			}
			// Only the children of the given classification become roots; the classification
			// itself gets no node. Existing nodes are not removed first.
			set 
			{
				pKlassifikation = value;
				
				for (int i = 0; i < value.Count; i++)
				{
					ErstelleStruktur(value[i], null);
				}
			}
		}
		
		public bool BackEnable()
		{
			return(pHistoryBack.Count != 0);
		}
		
		public bool ForwardEnable()
		{
			return (pHistoryForward.Count != 0);
		}
		
		private void OnAfterSelect(Object Sender, TreeViewEventArgs Args)
		{
			// The cast holds for nodes built by ErstelleStruktur, which all are
			// DrgKlassifikationTreeNode.
			KlassifikationSelected(this, new DrgTreeViewEventArgs (((DrgKlassifikationTreeNode)SelectedNode).Klassifikation));
		}
		
		private void OnBeforeSelect(Object Sender, TreeViewCancelEventArgs Args)
		{
			// A user selection pushes the node being left and drops the forward steps; a selection
			// caused by back or forward skips the push once and clears the flag.
			if (!pIsHistory && SelectedNode != null)
			{
				pHistoryBack.Push(SelectedNode);	
				pHistoryForward.Clear();
				HistoryForwardDisable(this, new EventArgs());
			}
			else
			{
				pIsHistory = false;
			}
			
			// Raised on every selection once the back stack has an entry, history moves included.
			if (pHistoryBack.Count > 0)
			{
				HistoryBackEnable(this, new EventArgs());
			}	
		}
		
		/// <summary>
		/// Call only when BackEnable() is true, because Stack.Pop on an empty stack throws.
		/// Example: the user selects A, then B, then C, so back holds A and B with B on top. Going
		/// back pushes C onto forward and selects B. BeforeSelect then sees pIsHistory, skips the
		/// push and clears the flag, leaving back = A and forward = C.
		/// </summary>
		public void OnHistoryBack()
		{
			pIsHistory = true;
			
			pHistoryForward.Push(SelectedNode);
			
			SelectedNode = (TreeNode) pHistoryBack.Pop();
			
			if(pHistoryBack.Count == 0)
				HistoryBackDisable(this, new EventArgs());
			
			if (pHistoryForward.Count > 0)
				HistoryForwardEnable(this, new EventArgs());
			
			Focus(); 
		}
		
		/// <summary>
		/// Mirror of OnHistoryBack; call only when ForwardEnable() is true. The node left now goes
		/// onto the back stack.
		/// </summary>
		public void OnHistoryForward()
		{
			pIsHistory = true;
			
			pHistoryBack.Push(SelectedNode);
			
			SelectedNode = (TreeNode) pHistoryForward.Pop();
			
			if (pHistoryForward.Count == 0)
				HistoryForwardDisable(this, new EventArgs());
			
			if (pHistoryBack.Count > 0)
				HistoryBackEnable(this, new EventArgs());
			
			Focus();
		}
		
		private void OnHistoryBackEnable(Object Sender, EventArgs Args)
		{
			
		}
		
		private void OnHistoryBackDisable(Object Sender, EventArgs Args)
		{
			
		}
		
		private void OnHistoryForwardEnable(Object Sender, EventArgs Args)
		{
			
		}
		private void OnHistoryForwardDisable(Object Sender, EventArgs Args)
		{
			
		}
		
		private void OnKlassifikationSelected(Object Sender, DrgTreeViewEventArgs Args)
		{
		}
		
		/// <summary>
		/// Pre-order depth-first search for an exact text match; returns the first match or null.
		/// </summary>
		private TreeNode GeheDurchBaum(TreeNode node, string Text)
		{
			
			if (node.Text == Text)
			{
				return node;
			}
			else
			{
				foreach (TreeNode child in node.Nodes)
				{
					TreeNode erg;
					erg = GeheDurchBaum(child, Text);
					
					if (erg != null)
					{
						return erg;
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Roots are searched in order; if nothing matches, the selection is left unchanged. A
		/// match is selected through SelectedNode, so BeforeSelect records it in the history like a
		/// user click.
		/// </summary>
		public void GeheZuNode(string Text)
		{
			TreeNode RootNode = null;
			
			foreach(TreeNode node in Nodes)
			{
				RootNode = GeheDurchBaum(node, Text);
				
				if (RootNode != null)
				{
					SelectedNode = RootNode;
					return;
				}
			}
		}
	}
}
