/*
 * Holds the properties of one ICD group: a name, a diagnosis range, four text sections and a list
 * of reference strings. Every field starts as an empty string or an empty list, so no getter
 * returns null unless a caller assigns null. The reader fills one object while parsing a group
 * element and adds the references one at a time. Display code reads it through the shared
 * interface: Titel is used for search, and UnterPunktText takes the names from UnterPunkte to get
 * the text sections.
 */
using System;
using System.Collections;


namespace Draveza.Drg.DiagnosenSchluessel
{
	public class IcdKlassifikationGruppe:IEigenschaften
	{
		private String pName;
		private String pVonDiagnose;
		private String pBisDiagnose;
		private String pHinweis;
		private String pErklaerung;
		private String pInklusiv;
		private String pExklusiv;
		/// <summary>
		/// Reference strings in insertion order; AddVerweis keeps duplicates.
		/// </summary>
		private ArrayList pVerweise;


		public System.Array VerweisListe
		{
			get
			{
				// Returns a fresh object[] copy, so changing the array leaves the stored
				// references untouched.
				return(this.pVerweise.ToArray());
			}
		}
		public IcdKlassifikationGruppe()
		{
			this.pName="";
			this.pVonDiagnose="";
			this.pBisDiagnose="";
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

		public String VonDiagnose
		{
			get
			{
				return(this.pVonDiagnose);
			}
			
			set
			{
				this.pVonDiagnose=value;
			}
		}

		public String BisDiagnose
		{
			get
			{
				return(this.pBisDiagnose);
			}
			
			set
			{
				this.pBisDiagnose=value;
			}
		}

		public void AddVerweis(string Verweis)
		{
			this.pVerweise.Add(Verweis);
		}
	

		public void RemoveVerweis(string Verweis)
		{
			// ArrayList.Remove drops only the first equal entry and does nothing if none matches.
			this.pVerweise.Remove(Verweis);
		}

		public bool Suche(string Text)
		{
			// Case-insensitive substring match on Titel; an empty Text matches every group, since
			// IndexOf("") returns 0.
			if(this.Titel().ToUpper().IndexOf(Text.ToUpper())==-1)
				return(false);
			else
				return(true);
		}

		public string Titel()
		{
			// With bounds A00 and A09 and name X the title is "A00-A09 X"; unset bounds still
			// leave the dash, giving "- X".
			return(this.pVonDiagnose+"-"+this.pBisDiagnose+" "+this.pName);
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

		public string UnterPunktText(string Name)
		{
			switch(Name)
			{
				case "Klassifikation":
					return("ICD-10-SGB-V Version 2.0");

				case "Icon":
					return("2");

				case "IconSelect":
					return("2");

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
