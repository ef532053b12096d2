/*
 * Holds the properties of one ICD chapter: its number, name, diagnosis range and three text
 * sections, all initialised to empty strings. The reader fills one object per chapter element.
 * Unlike the group and key classes, it has no reference list and no explanation section. It also
 * shows the range in TitelText rather than in the title.
 */
using System;

namespace Draveza.Drg.DiagnosenSchluessel
{
	public class IcdKlassifikationKapitel:IEigenschaften
	{
		private String pKapitelNummer;
		private String pName;
		private String pVonDiagnose;
		private String pBisDiagnose;
		private String pHinweis;
		private String pInklusiv;
		private String pExklusiv;

		public IcdKlassifikationKapitel()
		{
			this.pKapitelNummer="";
			this.pName="";
			this.pVonDiagnose="";
			this.pBisDiagnose="";
			this.pHinweis="";
			this.pInklusiv="";
			this.pExklusiv="";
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

		public String KapitelNummer
		{
			get
			{
				return(this.pKapitelNummer);
			}
			
			set
			{
				this.pKapitelNummer=value;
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

		public bool Suche(string Text)
		{
			// Same case-insensitive match as the other property classes, but only the number and
			// name are searched, not the range.
			if(this.Titel().ToUpper().IndexOf(Text.ToUpper())==-1)
				return(false);
			else
				return(true);
		}

		public string Titel()
		{
			return(this.pKapitelNummer+" "+this.pName);
		}

		public string TitelText()
		{
			// Chapter range in parentheses, e.g. "(A00-B99)" for bounds A00 and B99.
			return("("+this.pVonDiagnose+"-"+this.pBisDiagnose+")");
		}

		public string[] Verweise()
		{
			// Always an empty array, since chapters store no references.
			return(new string[]{});
		}

		public string[] UnterPunkte()
		{
			return(new string[]{"Hinweis","Inklusiv","Exklusiv"});
		}

		public string UnterPunktText(string Name)
		{
			switch(Name)
			{
				case "Klassifikation":
					return("ICD-10-SGB-V Version 2.0");

				case "Icon":
					return("0");

				case "IconSelect":
					return("1");

				case "Hinweis":
					return(this.pHinweis);

				case "Inklusiv":
					return(this.pInklusiv);

				case "Exklusiv":
					return(this.pExklusiv);
			}
			// Any name not listed, including "Erklärung", yields an empty string.
			return("");
		}

	}
}
