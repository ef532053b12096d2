/*
 * Holds the properties of one ICD key: its code, title, four text sections and a list of reference
 * strings, all starting empty. The reader creates one object for each key element it parses. It
 * appends the references gathered from that element, then sets the other fields from the element's
 * children. Consumers read it through the shared interface, like the group and chapter classes.
 */
using System;
using System.Collections;

namespace Draveza.Drg.DiagnosenSchluessel
{
	public class IcdKlassifikationSchluessel:IEigenschaften
	{
		private String pName;
		private String pSchluessel;
		private String pHinweis;
		private String pErklaerung;
		private String pInklusiv;
		private String pExklusiv;
		/// <summary>
		/// Reference strings in insertion order; AddVerweis keeps duplicates and RemoveVerweis
		/// drops only the first match.
		/// </summary>
		private ArrayList pVerweise;

		public System.Array VerweisListe
		{
			get
			{
				// Fresh object[] copy; Verweise returns the same content typed as string[].
				return(this.pVerweise.ToArray());
			}
		}

		public IcdKlassifikationSchluessel()
		{
			this.pName="";
			this.pSchluessel="";
			this.pHinweis="";
			this.pErklaerung="";
			this.pInklusiv="";
			this.pExklusiv="";
			this.pVerweise=new ArrayList();
		}

		public String Exklusiv
		{
			get
			{
				return(this.pExklusiv);
			}
			
			set
			{
				this.pExklusiv=value;
			}
		}
			
		public String Inklusiv
		{
			get
			{
				return(this.pInklusiv);
			}
			
			set
			{
				this.pInklusiv=value;
			}
		}

		public String Erklaerung
		{
			get
			{
				return(this.pErklaerung);
			}
			
			set
			{
				this.pErklaerung=value;
			}
		}

		public String Hinweis
		{
			get
			{
				return(this.pHinweis);
			}
			
			set
			{
				this.pHinweis=value;
			}
		}

		public String Schluessel
		{
			get
			{
				return(this.pSchluessel);
			}
			
			set
			{
				this.pSchluessel=value;
			}
		}

		public String Name
		{
			get
			{
				return(this.pName);
			}
			
			set
			{
				this.pName=value;
			}
		}

		public void AddVerweis(string Verweis)
		{
			this.pVerweise.Add(Verweis);
		}
	

		public void RemoveVerweis(string Verweis)
		{
			this.pVerweise.Remove(Verweis);
		}

		public bool Suche(string Text)
		{
			// Upper-cases both sides and searches the code plus title, so "a00" finds "A00.0 X";
			// an empty string matches every key.
			if(this.Titel().ToUpper().IndexOf(Text.ToUpper())==-1)
				return(false);
			else
				return(true);
		}

		public string Titel()
		{
			// Code, a space, then the name, e.g. "A00.0 X"; TitelText stays empty for keys.
			return(this.pSchluessel+" "+this.pName);
		}

		public string TitelText()
		{
			return("");
		}

		public string[] Verweise()
		{
			return((string [])(this.pVerweise.ToArray(typeof(String))));
		}

		public string[] UnterPunkte()
		{
			return(new string[]{"Hinweis","Erklärung","Inklusiv","Exklusiv"});
		}

		/// <summary>
		/// Names must match exactly, including the umlaut in "Erklärung"; unknown names return an
		/// empty string.
		/// </summary>
		public string UnterPunktText(string Name)
		{
			switch(Name)
			{
				case "Klassifikation":
					return("ICD-10-SGB-V Version 2.0");

				case "Icon":
					return("3");

				case "IconSelect":
					return("3");

				case "Hinweis":
					return(this.pHinweis);

				case "Erklärung":
					return(this.pErklaerung);

				case "Inklusiv":
					return(this.pInklusiv);

				case "Exklusiv":
					return(this.pExklusiv);
			}
			return("");
		}

	}
}
