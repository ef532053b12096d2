using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Draveza.Drg;

namespace Draveza.Windows.Forms {
   /// <summary>
   /// Ereigniskalssenklasse fuer Verweisereignisse
   /// </summary>
	public class DrgAusgabeEventArgs : System.EventArgs {
	
      /// <summary>
      /// Private Datamember, enthaelt den Schluessel.
      /// </summary>
     private Draveza.Drg.Klassifikation   pKlassifikation;
      
      /// <summary>
      /// Datenzugriffseigenschaft fuer die Klassifikationen
      /// </summary>
      public Draveza.Drg.Klassifikation   Klassifikation {
         get {
				return pKlassifikation;
			}
			set {
				pKlassifikation = value;
			}
      }
      
      /// <summary>
      /// Konsruktor
      /// </summary>
      /// <param name="klassifikation">Die Klassifikationseinheit.</param>
      public DrgAusgabeEventArgs(Draveza.Drg.Klassifikation klassifikation) {
         pKlassifikation = klassifikation;
      }
      
      /// <summary>
      /// Protected Konstruktor
      /// </summary>
      protected DrgAusgabeEventArgs() {
      }
	}

   /// <summary>
   /// Klasse fuer die Darstellung und Navigation im Baum.
   /// </summary>
   public class DrgKlassifikationEigenschaften : Panel {

      AxSHDocVw.AxWebBrowser pBrowser;
      
      /// <summary>
      /// Event-Variable fuer Verweise.
      /// </summary>
      public event EventHandler EigenschaftLinkClick;

      /// <summary>
      /// Konstruktor, der das Eigenschaftenobjekt initialisiert.
      /// </summary>
      public DrgKlassifikationEigenschaften() {
         this.BackColor = Color.White;
         // The class subscribes its own empty handler so that EigenschaftLinkClick is never null,
         // which lets OnLinkClick raise the event without a null check.
         EigenschaftLinkClick += new EventHandler(this.OnEigenschaftLinkClick);
         
         pBrowser = new AxSHDocVw.AxWebBrowser();
         pBrowser.Dock = DockStyle.Fill;
         this.Controls.Add(pBrowser);
         string pfad = System.Windows.Forms.Application.StartupPath;
         // The start page is taken from the program folder, not from the working directory.
         this.NavBrowser(pfad + "\\browser.page");
         pBrowser.Visible = true;
      }
      
      /// <summary>
      /// Die Titelleiste.
      /// </summary>
      private void ErstelleTitelLeiste( Draveza.Drg.Klassifikation value ) {
         Panel  mPanel;
         Label  mLbl;
         Label  mLbl2;
         
         // Erstelle die Titelleiste.
         mPanel = new Panel();
         mPanel.Dock = DockStyle.Top;
         mPanel.BackColor = Color.LightSkyBlue;
         mPanel.Width = this.ClientSize.Width;
         mPanel.Height = 90;
         
         // Erstelle die Gruppenlabels.
         mLbl = new Label();
         mLbl.Text = value.Eigenschaften.UnterPunktText("Klassifikation");
         mLbl.Location = new System.Drawing.Point(5, 5);
         mLbl.Font = new System.Drawing.Font( mLbl.Font, FontStyle.Italic);
         mLbl.Size = new System.Drawing.Size( mPanel.ClientSize.Width, 20);
      
         // Erstelle die Titellabels.
         mLbl2 = new Label();
         mLbl2.Location = new System.Drawing.Point(5, 25);
         mLbl2.Text = value.Eigenschaften.Titel();
         mLbl2.Font = new System.Drawing.Font( mLbl2.Font.FontFamily, 13);
         mLbl2.Size = new System.Drawing.Size( mPanel.ClientSize.Width, 75);
         mLbl2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         
         // Fuege die Controls in die Leiste und in die Form ein.
         mPanel.Controls.AddRange( new Control[] {mLbl, mLbl2} );
         this.Controls.Add( mPanel );
      }

      /// <summary>
      /// Der Body der Form, der die Informationen aus dem Klassifikationsbaum wiedergibt
      /// </summary>
      private void ErstelleBody( Draveza.Drg.Klassifikation value ) {
         RichTextBox mText;
      
         // Erstelle die textuellen Informationen.
         mText = new RichTextBox();
         mText.Dock = DockStyle.Fill;
         mText.ReadOnly = true;
         mText.BorderStyle = BorderStyle.None;
         mText.DetectUrls = true;
         mText.Text = "\n" + value.Eigenschaften.TitelText();
         
         // Find throws on an empty text under Mono.
         if (value.Eigenschaften.TitelText() != "") mText.Find(value.Eigenschaften.TitelText());
         
         mText.SelectionIndent = 16;
         mText.AppendText("\n\n");
         foreach (string text in value.Eigenschaften.UnterPunkte()) {
            if (text!="Klassifikation" && value.Eigenschaften.UnterPunktText(text) != "") {
               mText.SelectionStart = mText.TextLength;
               mText.SelectionLength = 0;
               mText.SelectionIndent = 4;
               mText.SelectionFont = new System.Drawing.Font( mText.SelectionFont, FontStyle.Bold);
               mText.AppendText(text + ":");
               
               mText.AppendText("\n");
               
               mText.SelectionStart = mText.TextLength;
               mText.SelectionLength = 0;
               mText.SelectionIndent = 16;
               mText.AppendText( value.Eigenschaften.UnterPunktText(text));
               mText.AppendText("\n\n");
            }
         }
         mText.SelectionStart = 0;
         mText.SelectionLength = 0;
         
         // Fuege die Controls in die Leiste und in die Form ein.
         this.Controls.Add( mText );
      }

      /// <summary>
      /// Der Foot der Form, der die Informationen aus dem Klassifikationsbaum wiedergibt
      /// </summary>
      private void ErstelleSieheAuch( Draveza.Drg.Klassifikation value ) {
         Panel  pan;
         Label  lbl1;
         
         pan = new Panel();
         pan.Dock = DockStyle.Bottom;
         pan.Height = 70;
         pan.BackColor = Color.LightSkyBlue;
      
         // Erstelle die Gruppenllabels.
         lbl1 = new Label();
         lbl1.Location = new System.Drawing.Point(5, 5);
         lbl1.Size = new System.Drawing.Size(65, 20);
         lbl1.Text = "Siehe auch:";
         pan.Controls.Add(lbl1);
      
         // Erstelle die Verweislinks.
         int x=70, y=5;
         LinkLabel  ll;
         foreach (string text in value.Eigenschaften.Verweise()) {
            ll = new LinkLabel();
            ll.Location = new System.Drawing.Point(x, y);
            // Width is estimated at 8 pixels per character. Once x passes 350 the next link starts
            // a new row 20 pixels lower at x=20, so a panel 70 pixels high shows about three rows.
            ll.Size = new System.Drawing.Size(text.Length * 8, 20);
            ll.Text = text;
            ll.Click += new EventHandler( this.OnLinkClick );
            pan.Controls.Add( ll );
            
            x += text.Length * 8;
            if (x > 350) {
               x = 20;
               y += 20;
            }
         }

         // Fuege die Controls in die Leiste und in die Form ein.
         this.Controls.Add( pan );
      }

      /// <summary>
      /// Der Eventhandler zum Linkclick.
      /// </summary>
      private void OnLinkClick(object sender, EventArgs Args) {
			string val = ((LinkLabel)sender).Text;
         // The link text, that is, the reference code, is passed as sender rather than the
         // LinkLabel itself; listeners must cast the sender to string.
         EigenschaftLinkClick(val, new EventArgs());
      }

      /// <summary>
      /// Der Eventhandler
      /// </summary>
      private void OnEigenschaftLinkClick(object sender, EventArgs Args) {
         // Hier im Platzhalter.
      }

		public void NavBrowser(string Url) {
         // Verstecke alle Controls.
         foreach (Control ctrl in this.Controls) {
			   ctrl.Visible = false;
		   }
         
         pBrowser.Visible = true;
         pBrowser.Size = new System.Drawing.Size(300, 300);
         object flags=0, targetFrameName="", postData="", headers="";
         pBrowser.Navigate(Url, ref flags, ref targetFrameName, ref postData, ref headers);
      }

      /// <summary>
      /// Datenzugriffseigenschaft, um die Anzeige des Browsers zu aendern.
      /// </summary>
      public bool ShowBrowser {
         get {
            return pBrowser.Visible;
         }
         set {
            pBrowser.Visible = value;
            if (value) {
               // Re-navigates to the current URL so that showing the browser also hides the detail
               // panels.
               this.NavBrowser(pBrowser.LocationURL);
            }
         }
      }
      
      /// <summary>
      /// Datenzugriffseigenschaft
      /// </summary>
      public Draveza.Drg.Klassifikation Klassifikation {
         set {
            ArrayList PanelList = new System.Collections.ArrayList();
            foreach (Control ctrl in this.Controls) {
               if (ctrl.Visible == false) {
                  PanelList.Add(ctrl);
               }
            }
            // The removal happens in a second pass because removing controls while enumerating
            // Controls would change the collection during the loop. The browser is kept so it can
            // be reused.
            foreach (Control ctrl in PanelList) {
               if (ctrl != pBrowser) {
                  this.Controls.Remove( ctrl );
                  ctrl.Dispose();
               }
            }
            foreach (Control ctrl in this.Controls) {
               ctrl.Visible = false;
            }
            pBrowser.Visible = false;
            // Zeige die neue Controls.
            this.ErstelleBody( value );
            this.ErstelleTitelLeiste( value );
            // The see-also bar is only built when references exist, so an empty bar is never
            // shown.
            if (value.Eigenschaften.Verweise().Length > 0) {
               this.ErstelleSieheAuch( value );
            }
         }
      }
   }
}
