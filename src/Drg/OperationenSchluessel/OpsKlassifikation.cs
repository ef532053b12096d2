using System;
using System.Collections;
using System.Xml;
using Draveza.Drg;

namespace Draveza.Drg.OperationenSchluessel {

   //****************************************************
   //* OPERATIONENKLASSIFIKATION - KAPITEL
   //****************************************************
   
   /// <summary>
   /// Ableitbare Klasse, die einen Kapitelschluessel in der OPS Klassifikation darstellt.
   /// </summary>
   public class OpsKlassifikationKapitel : IEigenschaften {
   
      /// <summary>
      /// Private Datamember der den Namen des Kapitelschluessels speichert.
      /// </summary>
      private string       pName;

      /// <summary>
      /// Private Datamember der die Kapitelnummer speichert.
      /// </summary>
      private string       pKapitelnummer;

      /// <summary>
      /// Private Datamember der den Hinweis speichert.
      /// </summary>
      private string       pHinweis;

      /// <summary>
      /// Private Datamember der die Exklusivenliste speichert.
      /// </summary>
      private string       pExklusive;

      /// <summary>
      /// Private Datamember der die Inklusivenliste speichert.
      /// </summary>
      private string       pInklusive;

      /// <summary>
      /// Private Datamember der die Verweisenliste speichert
      /// </summary>
      private ArrayList    pVerweise;

      /// <summary>
      /// Konstruktor, der alle Datamember initialisiert.
      /// </summary>
      public OpsKlassifikationKapitel() {
         pVerweise = new ArrayList();
         
         pName = "";
         pHinweis = "";
         pKapitelnummer = "";
         pExklusive = "";
         pInklusive = "";
      }

      /// <summary>
      /// Die Methode fuegt der Verweisliste einen neuen Verweis hinzu.
      /// <param name="Verweis">Der neue hinzuzufuegende Verweis</param>
      /// </summary>
      public void AddVerweis(string Verweis) {
         pVerweise.Add(Verweis);
      }

      /// <summary>
      /// Die Methode entfernt einem Verweis aus der Verweisliste.
      /// <param name="Verweis">Der Verweis der geloescht werden soll</param>
      /// </summary>
      public void RemoveVerweis(string Verweis) {
         pVerweise.Remove(Verweis);
      }

      /// <summary>
      /// Die Methode ueberprueft ob der Text in der Titelleiste enthalten ist.
      /// <param name="Text">Der zu findene Text</param>
      /// <return>true, wenn der Text in der Titelleiste vorgefunden wurde, false wenn nicht</return>
      /// </summary>
      public bool Suche(string Text) {
         // The match is a case-insensitive substring test on the title, which is the chapter
         // number plus the name. For example, "kap 5" matches "5 Operationen" only if the spacing
         // is identical.
         return !(Titel().ToUpper().IndexOf(Text.ToUpper()) == -1);
      }

      /// <summary>
      /// Die Methode setzt den Titel auf. Speziell fuer das Kapitel.
      /// <return>Die Zeichenkeinte des Titels</return>
      /// </summary>
      public string Titel() {
         return pKapitelnummer + " " + pName;
      }

      /// <summary>
      /// Die Methode setzt den Titelstring fuer weitere Darstellungen auf.
      /// <return>Die Zeichenkette des weiterern Titelstrings.</return>
      /// </summary>
      public string TitelText() {
         // An empty TitelText makes the body start with a blank line and nothing else before the
         // sub-points.
         return "";
      }

      /// <summary>
      /// Die Methode gibt die Verweisliste als String-Array zurueck.
      /// <return>Die Verweisliste</return>      
      /// </summary>
      public string[] Verweise() {
         // The cast to string[] only succeeds because AddVerweis accepts strings alone.
         return (string[])pVerweise.ToArray(typeof(string));
      }

      
      /// <summary>
      /// Die Methode gibt die Punkteliste als String-Array zurueck.
      /// </summary>
      public string[] UnterPunkte() {
         // The order of this array sets the order of the sections shown in the body. Sections with
         // empty text are skipped when displayed.
         string[] Result = {"Hinweis", "Exklusive", "Inklusive"};
         return Result;
      }


      /// <summary>
      /// Die Methode gibt die den Inhalt des Unterpunktes in Textform zurueck.
      /// <param name="Name">Der Name des Unterpunktes.</param>
      /// <return>Der Inhalt des Unterpunktes als Textfragment</return>
      /// </summary>
      public string UnterPunktText(string Name) {
         switch (Name) {
            case "Hinweis":  return pHinweis;
            case "Exklusive":  return pExklusive;
            case "Inklusive":  return pInklusive;
            // "Klassifikation", "Icon" and "IconSelect" are not listed by UnterPunkte, so the body
            // never shows them. Callers ask for them by name, and the icon values are image-list
            // indices given as strings.
            case "Klassifikation":  return "Operationenschlüssel nach § 301 SGB V Version 2.1";
            case "Icon":  return "0";
            case "IconSelect":  return "1";
            default: return "";
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft der Exklusiveliste
      /// </summary>
      public string Exklusive {
         get {
            return pExklusive;
         }
         set {
            pExklusive = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft des Hinweisfelds
      /// </summary>
      public string Hinweis {
         get {
            return pHinweis;
         }
         set {
            pHinweis = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft der Inklusiveliste
      /// </summary>
      public string Inklusive {
         get {
            return pInklusive;
         }
         set {
            pInklusive = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft der Kapitelnummer
      /// </summary>
      public string KapitelNummer {
         get {
            return pKapitelnummer;
         }
         set {
            pKapitelnummer = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft des Namen
      /// </summary>
      public string Name {
         get {
            return pName;
         }
         set {
            pName = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft der Verweisliste
      /// </summary>
      public Array VerweisListe {
         get {
            return pVerweise.ToArray();
         }
      }
   }


   //****************************************************
   //* OPERATIONENKLASSIFIKATION - SCHLUESSEL
   //****************************************************
   
   /// <summary>
   /// Ableitbare Klasse, die einen Schluesselschluessel in der OPS Klassifikation darstellt.
   /// </summary>
   public class OpsKlassifikationSchluessel : IEigenschaften {
   
      /// <summary>
      /// Private Datamember der den Namen des Schluesselschluessels speichert.
      /// </summary>
      private string       pName;

      /// <summary>
      /// Private Datamember der die Schluessel speichert.
      /// </summary>
      private string       pSchluesselWert;

      /// <summary>
      /// Private Datamember der den Hinweis speichert.
      /// </summary>
      private string       pHinweis;

      /// <summary>
      /// Private Datamember der die Exklusivenliste speichert.
      /// </summary>
      private string       pExklusive;

      /// <summary>
      /// Private Datamember der die Inklusivenliste speichert.
      /// </summary>
      private string       pInklusive;

      /// <summary>
      /// Private Datamember der die Verweisenliste speichert
      /// </summary>
      private ArrayList    pVerweise;

      /// <summary>
      /// Konstruktor, der alle Datamember initialisiert.
      /// </summary>
      public OpsKlassifikationSchluessel() {
         pVerweise = new ArrayList();
         
         pName = "";
         pSchluesselWert = "";
         pHinweis = "";
         pExklusive = "";
         pInklusive = "";
      }

      /// <summary>
      /// Die Methode fuegt der Verweisliste einen neuen Verweis hinzu.
      /// <param name="Verweis">Der neue hinzuzufuegende Verweis</param>
      /// </summary>
      public void AddVerweis(string Verweis) {
         pVerweise.Add(Verweis);
      }

      /// <summary>
      /// Die Methode entfernt einem Verweis aus der Verweisliste.
      /// <param name="Verweis">Der Verweis der geloescht werden soll</param>
      /// </summary>
      public void RemoveVerweis(string Verweis) {
         pVerweise.Remove(Verweis);
      }

      /// <summary>
      /// Die Methode ueberprueft ob der Text in der Titelleiste enthalten ist.
      /// <param name="Text">Der zu findene Text</param>
      /// <return>true, wenn der Text in der Titelleiste vorgefunden wurde, false wenn nicht</return>
      /// </summary>
      public bool Suche(string Text) {
         return !(Titel().ToUpper().IndexOf(Text.ToUpper()) == -1);
      }

      /// <summary>
      /// Die Methode setzt den Titel auf.
      /// <return>Die Zeichenkeinte des Titels</return>
      /// </summary>
      public string Titel() {
         // The title is the code followed by the name, so a search can hit either the code or a
         // word of the name.
         return pSchluesselWert + " " + pName;
      }

      /// <summary>
      /// Die Methode setzt den Titelstring fuer weitere Darstellungen auf.
      /// <return>Die Zeichenkette des weiterern Titelstrings.</return>
      /// </summary>
      public string TitelText() {
         return "";
      }

      /// <summary>
      /// Die Methode gibt die Verweisliste als String-Array zurueck.
      /// <return>Die Verweisliste</return>      
      /// </summary>
      public string[] Verweise() {
         return (string[])pVerweise.ToArray(typeof(string));
      }

      /// <summary>
      /// Die Methode gibt die Punkteliste als String-Array zurueck.
      /// </summary>
      public string[] UnterPunkte() {
         string[] Result = {"Hinweis", "Exklusive", "Inklusive"};
         return Result;
      }
      
      /// <summary>
      /// Die Methode gibt die den Inhalt des Unterpunktes in Textform zurueck.
      /// <param name="Name">Der Name des Unterpunktes.</param>
      /// <return>Der Inhalt des Unterpunktes als Textfragment</return>
      /// </summary>
      public string UnterPunktText(string Name) {
         switch (Name) {
            case "Hinweis":  return pHinweis;
            case "Exklusive":  return pExklusive;
            case "Inklusive":  return pInklusive;
            case "Klassifikation":  return "Operationenschlüssel nach § 301 SGB V Version 2.1";
            // Keys use the same icon whether selected or not, unlike chapters, which switch from 0
            // to 1.
            case "Icon":  return "3";
            case "IconSelect":  return "3";
            default: return "";
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft der Exklusiveliste
      /// </summary>
      public string Exklusive {
         get {
            return pExklusive;
         }
         set {
            pExklusive = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft des Hinweisfelds
      /// </summary>
      public string Hinweis {
         get {
            return pHinweis;
         }
         set {
            pHinweis = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft der Inklusiveliste
      /// </summary>
      public string Inklusive {
         get {
            return pInklusive;
         }
         set {
            pInklusive = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft des Namen
      /// </summary>
      public string Name {
         get {
            return pName;
         }
         set {
            pName = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft des Schluessel
      /// </summary>
      public string SchluesselWert {
         get {
            return pSchluesselWert;
         }
         set {
            pSchluesselWert = value;
         }
      }
   
      /// <summary>
      /// Datenzugriffseigenschaft der Verweisliste
      /// </summary>
      public Array VerweisListe {
         get {
            return pVerweise.ToArray();
         }
      }
   }


   //****************************************************
   //* OPERATIONENKLASSIFIKATION - GRUPPE
   //****************************************************

   /// <summary>
   /// Ableitbare Klasse, die eine Gruppe in der OPS Klassifikation darstellt.
   /// </summary>
   public class OpsKlassifikationGruppe : IEigenschaften {
   
      /// <summary>
      /// Private Datamember der den Namen der Gruppe speichert.
      /// </summary>
      private string       pName;

      /// <summary>
      /// Private Datamember der den Von-Schluessel der Gruppe speichert.
      /// </summary>
      private string       pVonSchluessel;
   
      /// <summary>
      /// Private Datamember der den Bis-Schluessel der Gruppe speichert.
      /// </summary>
      private string       pBisSchluessel;

      /// <summary>
      /// Private Datamember der den Hinweis speichert.
      /// </summary>
      private string       pHinweis;

      /// <summary>
      /// Private Datamember der die Exklusivenliste speichert.
      /// </summary>
      private string       pExklusive;

      /// <summary>
      /// Private Datamember der die Inklusivenliste speichert.
      /// </summary>
      private string       pInklusive;

      /// <summary>
      /// Private Datamember der die Verweisenliste speichert
      /// </summary>
      private ArrayList    pVerweise;

      /// <summary>
      /// Konstruktor, der alle Datamember initialisiert.
      /// </summary>
      public OpsKlassifikationGruppe() {
         pVerweise = new ArrayList();
         
         pName = "";
         pHinweis = "";
         pExklusive = "";
         pInklusive = "";
         pVonSchluessel = "";
         pBisSchluessel = "";
      }
      
      /// <summary>
      /// Die Methode fuegt der Verweisliste einen neuen Verweis hinzu.
      /// <param name="Verweis">Der neue hinzuzufuegende Verweis</param>
      /// </summary>
      public void AddVerweis(string Verweis) {
         pVerweise.Add(Verweis);
      }

      /// <summary>
      /// Die Methode entfernt einem Verweis aus der Verweisliste.
      /// <param name="Verweis">Der Verweis der geloescht werden soll</param>
      /// </summary>
      public void RemoveVerweis(string Verweis) {
         pVerweise.Remove(Verweis);
      }

      /// <summary>
      /// Die Methode ueberprueft ob der Text in der Titelleiste enthalten ist.
      /// <param name="Text">Der zu findene Text</param>
      /// <return>true, wenn der Text in der Titelleiste vorgefunden wurde, false wenn nicht</return>
      /// </summary>
      public bool Suche(string Text) {
         return !(Titel().ToUpper().IndexOf(Text.ToUpper()) == -1);
      }

      /// <summary>
      /// Die Methode setzt den Titel auf.
      /// <return>Die Zeichenkeinte des Titels</return>
      /// </summary>
      public string Titel() {
         // A group shows its range as "from...to name". With an empty range the title begins with
         // "...", so a search for "." matches every group.
         return pVonSchluessel + "..." + pBisSchluessel + " " + pName;
      }

      /// <summary>
      /// Die Methode setzt den Titelstring fuer weitere Darstellungen auf.
      /// <return>Die Zeichenkette des weiterern Titelstrings.</return>
      /// </summary>
      public string TitelText() {
         return "";
      }

      /// <summary>
      /// Die Methode gibt die Verweisliste als String-Array zurueck.
      /// <return>Die Verweisliste</return>      
      /// </summary>
      public string[] Verweise() {
         return (string[])pVerweise.ToArray(typeof(string));
      }

      /// <summary>
      /// Die Methode gibt die Punkteliste als String-Array zurueck.
      /// </summary>
      public string[] UnterPunkte() {
         string[] Result = {"Hinweis", "Exklusive", "Inklusive"};
         return Result;
      }            
            
      /// <summary>
      /// Die Methode gibt die den Inhalt des Unterpunktes in Textform zurueck.
      /// <param name="Name">Der Name des Unterpunktes.</param>
      /// <return>Der Inhalt des Unterpunktes als Textfragment</return>
      /// </summary>
      public string UnterPunktText(string Name) {
         switch (Name) {
            case "Hinweis":  return pHinweis;
            case "Exklusive":  return pExklusive;
            case "Inklusive":  return pInklusive;
            case "Klassifikation":  return "Operationenschlüssel nach § 301 SGB V Version 2.1";
            case "Icon":  return "2";
            case "IconSelect":  return "2";
            default: return "";
         }
      }
      
      /// <summary>
      /// Datenzugriffseigenschaft des Endschluessels
      /// </summary>
      public string BisSchluessel {
         get {
            return pBisSchluessel;
         }
         set {
            pBisSchluessel = value;
         }
      }
      
      /// <summary>
      /// Datenzugriffseigenschaft der Exklusiveliste
      /// </summary>
      public string Exklusive {
         get {
            return pExklusive;
         }
         set {
            pExklusive = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft des Hinweisfelds
      /// </summary>
      public string Hinweis {
         get {
            return pHinweis;
         }
         set {
            pHinweis = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft der Inklusiveliste
      /// </summary>
      public string Inklusive {
         get {
            return pInklusive;
         }
         set {
            pInklusive = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft des Namen
      /// </summary>
      public string Name {
         get {
            return pName;
         }
         set {
            pName = value;
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft der Verweisliste
      /// </summary>
      public Array VerweisListe {
         get {
            return pVerweise.ToArray();
         }
      }

      /// <summary>
      /// Datenzugriffseigenschaft des Startschluessels
      /// </summary>
      public string VonSchluessel {
         get {
            return pVonSchluessel;
         }
         set {
            pVonSchluessel = value;
         }
      }
   }


   //****************************************************
   //* OPERATIONEN KLASIFIKATIONS READER
   //****************************************************

   /// <summary>
   /// Klasse, die zum Einlesen der Operationenklassifikation verwendet wird. Wird das privilegierte XmlDocument als Parent verwendet.
   /// </summary>
   public class OpsKlassifikationReader : XmlDocument {
   
      protected OpsKlassifikationReader() {
      }
            
      protected OpsKlassifikationReader(System.Xml.XmlNameTable nt) : base(nt) {
      }
      
      public OpsKlassifikationReader(string DateiName) {
         // The whole file is parsed at construction. A missing or malformed file throws here, and
         // that exception reaches Main's handler.
         this.Load(DateiName);      
      }
      
      /// <summary>
      /// Die Methode liest den abgefragten Node und aggregiert den Text zu einem Textfragment, mit Zeilenumbrueche bereinigt.
      /// </summary>
      protected string ReadText(System.Xml.XmlNode Node) {
         // Only the five text tags below are collected, each cleaned of CRLF and ended with "\n".
         // Other child tags are ignored, and a node without them gives "".
         string Result = "";
         foreach (XmlNode tmp in Node.ChildNodes) {
            switch (tmp.Name) {
               case "DTXT":
               case "VTXT":
               case "FTXT":
               case "STXT":
               // Only the two-character "\r\n" pair is removed; a lone "\n" or "\r" inside the
               // text is kept.
               case "DGTXT": Result += tmp.InnerText.Replace("\r\n", "") + "\n";
                             break;
            }
         }
         return Result;
      }
      
      /// <summary>
      /// Die Methode liest zum abgefragten Tag den passenden Text aus und bereinigt ihn von Zeilenumbrueche.
      /// </summary>
      protected string ReadTag(XmlNode Node, string Tag) {
         // If the tag occurs more than once, the last occurrence wins, because later matches
         // overwrite the result.
         string Result = "";
         foreach (XmlNode TmpNode in Node.ChildNodes) {
            if (TmpNode.Name == Tag) {
               Result = ReadText(TmpNode);
            }
         }
         return Result;
      }
      
      /// <summary>
      /// Die Methode liest die Verweisliste aus.
      /// </summary>
      protected Array ReadVerweise(XmlNode Node) {
         // Recurses into every child that is not VERWCODE, so references at any depth below the
         // node are collected in document order. Only L elements directly under VERWCODE count.
         // Duplicates are kept.
         ArrayList Result = new ArrayList();
         foreach (XmlNode TmpNode in Node.ChildNodes) {
            if (TmpNode.Name == "VERWCODE") {
               foreach (XmlNode TmpTmpNode in TmpNode.ChildNodes) {
                  if (TmpTmpNode.Name == "L") {
                     Result.Add(TmpTmpNode.InnerText.Replace("\r\n", ""));
                  }
               }
            } else {
               Result.AddRange(ReadVerweise(TmpNode));
            }
         }
         // Built with typeof(string), so the (string[]) cast done by the callers holds.
         return Result.ToArray(typeof(string));
      }
      
      /// <summary>
      /// Die Methode liest die Eigenschaften des Inhaltsknotens ein.
      /// </summary>
      protected void ReadInhalt(XmlNode Node, OpsKlassifikationSchluessel Schluessel, string Prefix) {
         string[] VerweisListe;
         
         // The tag names come from the level prefix. For example, prefix "D" reads DHIN, DEXKL and
         // DINKL; prefix "V" reads VHIN and so on.
         Schluessel.Hinweis = ReadTag(Node, Prefix + "HIN");
         Schluessel.Exklusive = ReadTag(Node, Prefix + "EXKL");
         Schluessel.Inklusive = ReadTag(Node, Prefix + "INKL");         
         
         VerweisListe = (string[])ReadVerweise(Node);
         foreach (string text in VerweisListe) {
            Schluessel.AddVerweis(text);
         }
      }

      /// <summary>
      /// Die Methode liest die Eigenschaften des Inhaltsknotens ein.
      /// </summary>
      protected void ReadInhalt(XmlNode Node, OpsKlassifikationGruppe Gruppe) {
         string[] VerweisListe;
         
         // Groups always use the fixed "DG" prefix, independent of any level.
         Gruppe.Hinweis = ReadTag(Node, "DGHIN");
         Gruppe.Exklusive = ReadTag(Node, "DGEXKL");
         Gruppe.Inklusive = ReadTag(Node, "DGINKL");         
         
         VerweisListe = (string[])ReadVerweise(Node);
         foreach (string text in VerweisListe) {
            Gruppe.AddVerweis(text);
         }
      }
      
      /// <summary>
      /// Die Methode liest einen Schluessel und seine Unterschluessel aus dem Node und schreibt ihn in die Klassifikation.
      /// </summary>
      protected void ReadSchluessel(XmlNode Node, Klassifikation Schluessel, int Ebene) {
         string TI_VALUE = "";
         string ST_VALUE = "";
         Klassifikation SubSchluessel;
         OpsKlassifikationSchluessel Eigenschaften;
         
         // The level sets which tag letter names this key (TI_VALUE) and which letter marks its
         // children (ST_VALUE). Level 3 is D with V children, 4 is V with F, 5 is F with S. At
         // level 6 (S) ST_VALUE stays "", so a child tag would have to be "ST". Any other level
         // returns at once, leaving the node without Eigenschaften.
         switch (Ebene) {
            case 3:
                TI_VALUE = "D";
                ST_VALUE = "V";
                break;
            case 4:
                TI_VALUE = "V";
                ST_VALUE = "F";
                break;
            case 5:
                TI_VALUE = "F";
                ST_VALUE = "S";
                break;
            case 6:
                TI_VALUE = "S";
                break;
            default: return;
         }
         
         Eigenschaften = new OpsKlassifikationSchluessel();
         foreach (XmlNode TmpNode2 in Node.ChildNodes) {
            if (TmpNode2.Name == TI_VALUE + "TI") {
               Eigenschaften.Name = TmpNode2.InnerText.Replace("\r\n", "");
            }
            if (TmpNode2.Name == TI_VALUE + "CODE") {
               Eigenschaften.SchluesselWert = TmpNode2.InnerText.Replace("\r\n", "");
            }
            if (TmpNode2.Name == TI_VALUE + "INHALT") {
               ReadInhalt(TmpNode2, Eigenschaften, TI_VALUE);
            }
            // A child is read recursively at level+1, with its parent set first, then added.
            // Nesting deeper than level 6 returns early, leaving a node with null Eigenschaften.
            if (TmpNode2.Name == ST_VALUE + "ST") {
               SubSchluessel = new Klassifikation();
               SubSchluessel.Parent = Schluessel;
               ReadSchluessel(TmpNode2, SubSchluessel, Ebene + 1);
               Schluessel.Add(SubSchluessel);
            }
         }
         // Eigenschaften is assigned only after the children are read. A null Eigenschaften during
         // recursion is never dereferenced here.
         Schluessel.Eigenschaften = Eigenschaften;
      }

      
      /// <summary>
      /// Die Methode liest eine Gruppe und seine Unterschluessel aus dem Node und schreibt ihn in die Klassifikation.
      /// </summary>
      protected void ReadGruppe(XmlNode Node, Klassifikation Gruppe) {
         OpsKlassifikationGruppe Eigenschaften;
         Klassifikation SubSchluessel;
   
         Eigenschaften = new OpsKlassifikationGruppe();
         foreach (XmlNode TmpNode2 in Node.ChildNodes) {
            switch (TmpNode2.Name) {
               case "DGTI": Eigenschaften.Name = TmpNode2.InnerText.Replace("\r\n", "");
                            break;
               // The range may come either inside DGRRAHM or as direct DVON/DBIS children;
               // whichever appears later in the document wins.
               case "DGRRAHM":
                            foreach (XmlNode TmpTmpNode2 in TmpNode2.ChildNodes) {
                               switch (TmpTmpNode2.Name) {
                                  case "DVON": Eigenschaften.VonSchluessel = TmpTmpNode2.InnerText.Replace("\r\n", "");
                                               break;
                                  case "DBIS": Eigenschaften.BisSchluessel = TmpTmpNode2.InnerText.Replace("\r\n", "");
                                               break;
                               }
                            }
                            break;
               case "DGINHALT": ReadInhalt(TmpNode2, Eigenschaften);
                                break;
               case "DVON": Eigenschaften.VonSchluessel = TmpNode2.InnerText.Replace("\r\n", "");
                            break;
               case "DBIS": Eigenschaften.BisSchluessel = TmpNode2.InnerText.Replace("\r\n", "");
                            break;
               // Keys inside a group start at level 3, like keys placed directly under a chapter.
               case "DST": SubSchluessel = new Klassifikation();
                           SubSchluessel.Parent = Gruppe;
                           ReadSchluessel(TmpNode2, SubSchluessel, 3);
                           Gruppe.Add(SubSchluessel);
                           break;
            }
         }
         Gruppe.Eigenschaften = Eigenschaften;      
      }

      /// <summary>
      /// Die Methode liest die OPS Klassifikation und gibt das unsichtbare Wurzelelement zurueck.
      /// <return>Das Rootelement der OPS Klassifikation</return>
      /// </summary>
      public Klassifikation OpsKlassifikation {
         // Each read of this property re-walks the XML and builds a new, separate tree; keep the
         // result rather than reading it repeatedly.
         get {
            // The root is invisible and never gets Eigenschaften. Each KAP element becomes one
            // chapter child of the root.
            Klassifikation Result = new Klassifikation();
            Klassifikation KapitelRef;
            OpsKlassifikationKapitel Kapitel;
            Klassifikation SubSchluessel;
            Klassifikation SubGruppe;
            
            // Hole die Knotencollection mit allen KAP Tags
            XmlNodeList AllKAP = this.GetElementsByTagName("KAP");
            foreach (XmlNode TmpNode in AllKAP) {
               KapitelRef = new Klassifikation();      // this is Reference!
               KapitelRef.Parent = Result;             // this is Reference!
               Kapitel = new OpsKlassifikationKapitel();   // this is Reference!
               foreach (XmlNode TmpNode2 in TmpNode.ChildNodes) {
                  switch (TmpNode2.Name) {
                     case "KTI": Kapitel.Name = TmpNode2.InnerText.Replace("\r\n", "");
                                 break;
                     case "KNR": Kapitel.KapitelNummer = TmpNode2.InnerText.Replace("\r\n", "");
                                 break;
                     case "DST": SubSchluessel = new Klassifikation();
                                 SubSchluessel.Parent = KapitelRef;
                                 ReadSchluessel(TmpNode2, SubSchluessel, 3);
                                 KapitelRef.Add(SubSchluessel);
                                 break;
                     case "DSTGRUP": SubGruppe = new Klassifikation();
                                     SubGruppe.Parent = KapitelRef;
                                     ReadGruppe(TmpNode2, SubGruppe);
                                     KapitelRef.Add(SubGruppe);
                                     break;
                  }
               }
               KapitelRef.Eigenschaften = Kapitel;      
               Result.Add(KapitelRef);
            }
            return Result;
         }
      }
   }
}
