/*
 * Parses an ICD classification XML file into a tree of Klassifikation nodes, whose Eigenschaften
 * hold chapter, group or key property objects. The public constructor loads the file once. Reading
 * IcdKlassifikation then walks every KAP element, fills a chapter object and passes each GRUPPE
 * element to ReadGruppe. ReadGruppe recurses into subgroups and passes D and V elements to
 * ReadSchluessel, which recurses from level 3 to level 4. ReadEintrag, ReadListe, ReadAtom and
 * ReadPar flatten nested markup into plain text, and ReadVerweise gathers the reference codes for
 * each node.
 */
using System;
using System.Xml;
using System.Collections;

namespace Draveza.Drg.DiagnosenSchluessel
{
	public class IcdKlassifikationReader:XmlDocument
	{
		/// <summary>
		/// The protected constructors load nothing; a derived class must call Load itself before
		/// reading the tree.
		/// </summary>
		protected IcdKlassifikationReader()
		{
		}

		protected IcdKlassifikationReader(XmlNameTable nt)
		{
		}

		public IcdKlassifikationReader(String DateiName)
		{
			// XmlDocument.Load parses the whole file here, so a missing file or malformed XML
			// throws from the constructor.
			this.Load(DateiName);
		}


		/// <summary>
		/// Joins the text of each PAR child, removes CRLF pairs and ends each paragraph with "\n".
		/// For example, PAR children "a\r\nb" and "c" give "ab\nc\n". Other children are ignored,
		/// and a node without PAR gives "".
		/// </summary>
		protected String ReadPar(XmlNode Node)
		{
			String pText="";

			foreach(XmlNode Einheit in Node.ChildNodes)
			{
				switch(Einheit.Name)
				{
					case "PAR":
						pText+=Einheit.InnerText.Replace("\r\n","")+"\n";
						break;
				}
			}
			return(pText);
		}

		/// <summary>
		/// Renders list markup as indented text. A top-level SBATOM becomes "    - text". Inside
		/// BEINSP, BATOM and BKOPF get "- ", SBATOM gets "    - ", and a nested BLISTE recurses
		/// without extra indentation. Inside BMEHRSP, LBSP content is appended without a prefix and
		/// headings are set off by newlines; RBSP atoms follow with "--&gt; ".
		/// </summary>
		protected String ReadListe(XmlNode Node)
		{
			String pText="";

			foreach(XmlNode Einheit in Node.ChildNodes)
			{
				switch(Einheit.Name)
				{
					case "SBATOM":
						pText+="    - "+this.ReadAtom(Einheit);
						break;

					case "BEINSP":
						foreach(XmlNode EEinheit in Einheit.ChildNodes)
						{
							switch(EEinheit.Name)
							{
								case "BATOM":
									pText+="- "+this.ReadAtom(EEinheit);
									break;

								case "SBATOM":
									pText+="    - "+this.ReadAtom(EEinheit);
									break;

								case "BKOPF":
									pText+="- "+EEinheit.InnerText.Replace("\r\n","")+"\n";
									break;

								case "BLISTE":
									pText+=this.ReadListe(EEinheit);
									break;

							}
						}
						break;

					case "BMEHRSP":
						foreach(XmlNode EEinheit in Einheit.ChildNodes)
						{
							switch(EEinheit.Name)
							{
								case "LBSP":
									foreach(XmlNode EEEinheit in EEinheit.ChildNodes)
									{
										if(EEEinheit.Name=="BATOM")
										{
											pText+=this.ReadAtom(EEEinheit);
										}

										if(EEEinheit.Name=="BKOPF")
										{
											pText+="\n"+EEEinheit.InnerText.Replace("\r\n","")+"\n";
										}

										if(EEEinheit.Name=="BLISTE")
										{
											pText+=this.ReadListe(EEEinheit);
										}
									}
									break;

								case "RBSP":
									foreach(XmlNode EEEinheit in EEinheit.ChildNodes)
									{
										if(EEEinheit.Name=="ATOM"||EEEinheit.Name=="BATOM")
										{
											pText+="--> "+this.ReadAtom(EEEinheit);
										}
									}
									break;

							}
						}
						break;

				}
			}

			return(pText);
		}

		/// <summary>
		/// Appends the TXT text and each VERWCODE in parentheses, then one newline; TXT "Foo" with
		/// VERWCODE "A01" gives "Foo (A01)\n".
		/// </summary>
		protected String ReadAtom(XmlNode Node)
		{
			String pText="";

			foreach(XmlNode Einheit in Node.ChildNodes)
			{
				switch(Einheit.Name)
				{
					case "TXT":
						pText+=Einheit.InnerText.Replace("\r\n","");
						break;

					case "VERWCODE":
						pText+=" ("+Einheit.InnerText.Replace("\r\n","")+")";
						break;
				}
			}
			return(pText+"\n");
		}

		/// <summary>
		/// Reads only EINTRAG children. Each EINSP contributes atoms, headings framed by newlines,
		/// and lists. Each MEHRSP contributes its LSP atoms plainly and its RSP atoms with "--&gt;
		/// ", in document order, so the two columns end up one after the other.
		/// </summary>
		protected String ReadEintrag(XmlNode Node)
		{
			String pText="";

			foreach(XmlNode Einheit in Node.ChildNodes)
			{
				if(Einheit.Name=="EINTRAG")
				{
					foreach(XmlNode EEinheit in Einheit.ChildNodes)
					{
						switch(EEinheit.Name)
						{
							case "EINSP":
								foreach(XmlNode EEEinheit in EEinheit.ChildNodes)
								{
									switch(EEEinheit.Name)
									{
										case "ATOM":
											pText+=this.ReadAtom(EEEinheit);
											break;

										case "KOPF":
											pText+="\n"+EEEinheit.InnerText.Replace("\r\n","")+"\n";
											break;

										case "LISTE":
											pText+=this.ReadListe(EEEinheit);
											break;
									}
								}
								break;

							case "MEHRSP":
								foreach(XmlNode EEEinheit in EEinheit.ChildNodes)
								{
									switch(EEEinheit.Name)
									{
										case "LSP":
											foreach(XmlNode EEEEinheit in EEEinheit.ChildNodes)
											{
												if(EEEEinheit.Name=="ATOM")
												{
													pText+=this.ReadAtom(EEEEinheit);
												}
											}
											break;

										case "RSP":
											foreach(XmlNode EEEEinheit in EEEinheit.ChildNodes)
											{
												if(EEEEinheit.Name=="ATOM")
												{
													pText+="--> "+this.ReadAtom(EEEEinheit);
												}
											}
											break;
									}
								}
								break;
						}
					}
				}
			}

			return(pText);
		}

		/// <summary>
		/// Ebene selects the tag prefix. At level 3, code and title come from DCODE and DTI inside
		/// DBASIS, and each V child is read at level 4. At level 4 the prefix is V and pBasis stays
		/// empty, which no element name equals, so recursion stops there. Any other level returns
		/// without setting Eigenschaften.
		/// </summary>
		protected void ReadSchluessel(XmlNode Node, Klassifikation Schluessel, int Ebene)
		{

			String pCode="";
			String pBasis="";

			switch(Ebene)
			{
				case 3:
					pCode="D";
					pBasis="V";
					break;

				case 4:
					pCode="V";
					break;

				default:
					return;
			}

			
			IcdKlassifikationSchluessel pSchluessel=new IcdKlassifikationSchluessel();
			// Lesen der Verweise
			System.Array pVerweise=this.ReadVerweise(Node);
			foreach(string pVerweis in pVerweise)
			{
				pSchluessel.AddVerweis(pVerweis);
			}


			foreach(XmlNode Einheit in Node.ChildNodes)
			{
				if(Einheit.Name==pCode+"BASIS")
				{

					foreach(XmlNode EEinheit in Einheit.ChildNodes)
					{
						if(EEinheit.Name==pCode+"CODE")
						{
							pSchluessel.Schluessel=EEinheit.InnerText.Replace("\r\n","");
						}

						if(EEinheit.Name==pCode+"TI")
						{
							pSchluessel.Name=EEinheit.InnerText.Replace("\r\n","");
						}
					}
				}


				if(Einheit.Name=="INHALT")
				{
					foreach(XmlNode EEinheit in Einheit.ChildNodes)
					{
						switch(EEinheit.Name)
						{
							case "I1":
							case "I2":
								// Plain assignment, so when both I1 and I2 are present the later
								// one in document order replaces the earlier text; the paired
								// cases below behave the same way.
								pSchluessel.Inklusiv=this.ReadEintrag(EEinheit);
								break;

							case "E":
								pSchluessel.Exklusiv=this.ReadEintrag(EEinheit);
								break;

							case "INERKL":
							case "ERKL":
								pSchluessel.Erklaerung=this.ReadPar(EEinheit);
								break;

							case "H":
								pSchluessel.Hinweis=this.ReadPar(EEinheit);
								break;

							case "B":
							case "S":
								break;
						}
					}
				}

				if(Einheit.Name==pBasis)
				{					
					Klassifikation pSKlassifikation=new Klassifikation();
					this.ReadSchluessel(Einheit,pSKlassifikation,Ebene+1);
					Schluessel.Add(pSKlassifikation);
				}
			}
			// Set even when no BASIS element was found; in that case the key keeps an empty code
			// and name.
			Schluessel.Eigenschaften=pSchluessel;
		}

		/// <summary>
		/// Depth-first collection, in document order, of the L children of every VERWCODE below
		/// Node. Descent stops at V, UGRUPPE and D elements, which collect their own references.
		/// Text nodes have no children, so they add nothing.
		/// </summary>
		protected System.Array ReadVerweise(XmlNode Node)
		{
			
			System.Collections.ArrayList pVerweise=new ArrayList();

			foreach(XmlNode Einheit in Node.ChildNodes)
			{
				if(Einheit.Name=="VERWCODE")
				{
					foreach(XmlNode EEinheit in Einheit.ChildNodes)
					{
						if(EEinheit.Name=="L")
						{
							pVerweise.Add(EEinheit.InnerText.Replace("\r\n",""));
						}
					}
				}
				else
				{
					if(!(Einheit.Name=="V"||Einheit.Name=="UGRUPPE"||Einheit.Name=="D"))
					{
						pVerweise.AddRange(ReadVerweise(Einheit));
					}
				}
			}
			return(pVerweise.ToArray(typeof(string)));
		}


		/// <summary>
		/// Fills a group property object from GRUPPE or UGRUPPE markup, since the paired cases
		/// accept both title and range tags. It appends one child node per UGRUPPE, D and V
		/// element, in document order. D starts key reading at level 3 and V at level 4.
		/// </summary>
		protected void ReadGruppe(XmlNode Node, Klassifikation Gruppe)
		{
			// Einlesen der GruppenEigenschaften
			IcdKlassifikationGruppe pGruppe=new IcdKlassifikationGruppe();
			// Lesen der Verweise
			System.Array pVerweise=this.ReadVerweise(Node);
			foreach(string pVerweis in pVerweise)
			{
				pGruppe.AddVerweis(pVerweis);
			}

			foreach(XmlNode Einheit in Node.ChildNodes)
			{
				switch(Einheit.Name)
				{
					case "GRTI":
					case "UGRTI":
						pGruppe.Name=Einheit.InnerText.Replace("\r\n","");
						break;
					
					case "GRRAHM":
					case "UGRRAHM":
						foreach(XmlNode EEinheit in Einheit.ChildNodes)
						{
							switch(EEinheit.Name)
							{
								case "VON":
									pGruppe.VonDiagnose=EEinheit.InnerText.Replace("\r\n","");
									break;

								case "BIS":
									pGruppe.BisDiagnose=EEinheit.InnerText.Replace("\r\n","");
									break;
							}
						}
						break;

					case "UGRUPPE":
						Klassifikation pGPGruppe=new Klassifikation();
						this.ReadGruppe(Einheit,pGPGruppe);
						Gruppe.Add(pGPGruppe);
						break;

					case "D":
						Klassifikation pGPGruppeD=new Klassifikation();
						this.ReadSchluessel(Einheit,pGPGruppeD,3);
						Gruppe.Add(pGPGruppeD);
						break;

					case "V":
						Klassifikation pGPGruppeV=new Klassifikation();
						this.ReadSchluessel(Einheit,pGPGruppeV,4);
						Gruppe.Add(pGPGruppeV);
						break;

					case "INHALT":
						foreach(XmlNode EEinheit in Einheit.ChildNodes)
						{
							switch(EEinheit.Name)
							{
								case "I1":
								case "I2":
									pGruppe.Inklusiv=this.ReadEintrag(EEinheit);
									break;
									
								case "E":
									pGruppe.Exklusiv=this.ReadEintrag(EEinheit);
									break;

								case "INERKL":
								case "ERKL":
									pGruppe.Erklaerung=this.ReadPar(EEinheit);
									break;

								case "H":
									pGruppe.Hinweis=this.ReadPar(EEinheit);
									break;

								case "B":
								case "S":
									break;
							}
						}
						break;
				}
			}
			// Set after the loop, so repeated title or range elements leave the last value read.
			Gruppe.Eigenschaften=pGruppe;
		}
	


		/// <summary>
		/// Builds a new tree on every get, so each read walks the XML again and returns separate
		/// objects. GetElementsByTagName finds KAP elements at any depth, in document order.
		/// </summary>
		public Klassifikation IcdKlassifikation
		{
			get
			{
				Klassifikation pKlassifikation=new Klassifikation();
				foreach(XmlNode Kapitel in this.GetElementsByTagName("KAP"))
				{
					// Einlesen der verschiedenen ICD-Kapitel
					Klassifikation pKKlassifikation=new Klassifikation();
					IcdKlassifikationKapitel pKap=new IcdKlassifikationKapitel();
					foreach(XmlNode Einheit in Kapitel.ChildNodes)
					{
						switch(Einheit.Name)
						{
							case "KNR":
								pKap.KapitelNummer=Einheit.InnerText.Replace("\r\n","");
								break;
						
							case "KTI":
								pKap.Name=Einheit.InnerText.Replace("\r\n","");
								break;

							case "KRAHM":
								foreach(XmlNode EEinheit in Einheit.ChildNodes)
								{
									switch(EEinheit.Name)
									{
										case "VON":
											pKap.VonDiagnose=EEinheit.InnerText.Replace("\r\n","");
											break;

										case "BIS":
											pKap.BisDiagnose=EEinheit.InnerText.Replace("\r\n","");
											break;
									}
								}							
								break;

							case "KVORSP":
								foreach(XmlNode EEinheit in Einheit.ChildNodes)
								{
									if(EEinheit.Name=="KINHALT")
									{
										foreach(XmlNode EEEinheit in EEinheit.ChildNodes)
										{
											switch(EEEinheit.Name)
											{
												// Chapters read only I1; I2 and explanation elements
												// in KINHALT are ignored here.
												case "I1":
													pKap.Inklusiv=this.ReadEintrag(EEEinheit);
													break;
									
												case "E":
													pKap.Exklusiv=this.ReadEintrag(EEEinheit);
													break;

												case "H":
													pKap.Hinweis=this.ReadPar(EEEinheit);
													break;
											}
										}
									}
								}
								break;

							case "GRUPPE":
								Klassifikation pGruppe=new Klassifikation();
								this.ReadGruppe(Einheit,pGruppe);
								pKKlassifikation.Add(pGruppe);
								break;
						}
					}
					pKKlassifikation.Eigenschaften=pKap;
					pKlassifikation.Add(pKKlassifikation);
				}	
				return(pKlassifikation);
			}
		}
	}
}
