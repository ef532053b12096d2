using System;
using System.Collections;

namespace Draveza.Drg {

   //*********************************************************************
   //* DRG KLASSIFIKATION
   //*********************************************************************
   
   /// <summary>
   /// Ableitbare Klasse, die einen Schluessel in einem Klassifikationssystem darstellt
   /// </summary>
   public class Klassifikation {
   
      /// <summary>
      /// Protected Datamember, enthaelt die Eigenschaften des Schluessels
      /// </summary>
      protected Draveza.Drg.IEigenschaften    pEigenschaften;

      
      /// <summary>
      /// Protected Datamember, enthaelt den Vaterschluessel
      /// </summary>
      protected Draveza.Drg.Klassifikation    pParent;

      
      /// <summary>
      /// ArrayList von Klassifikation-Objekten, die zu diesem Schluessel untergeordnet sind.
      /// </summary>
      protected ArrayList                 pSubKlassifikationen;

      
      /// <summary>
      /// Konstruktor, der alle Datamember initialisiert.
      /// </summary>
      public Klassifikation() {
         // The child list is always created, so Count and the indexer work on a fresh node.
         // Eigenschaften stays null until it is set.
         pSubKlassifikationen = new ArrayList();
      }

      
      /// <summary>
      /// Konstruktor, der die Datamember initialisiert.
      /// <param name="Eigenschaften">Wert fuer die Eigenschaft Eigenschaften</param>
      /// </summary>
      public Klassifikation(IEigenschaften Eigenschaften) : this() {
         pEigenschaften = Eigenschaften;
      }      

      
      /// <summary>
      /// Konstruktor, der die Datamember initialisiert.
      /// <param name="Eigenschaften">Wert fuer die Eigenschaft Eigenschaften</param>
      /// <param name="Parent">Wert fuer die Eigenschaft Parent</param>
      /// </summary>
      public Klassifikation(IEigenschaften Eigenschaften, Draveza.Drg.Klassifikation Parent) : this(Eigenschaften) {
         pParent = Parent;
      }

      
      /// <summary>
      /// Die Methode fuegt dem Schluessel einen untergeordneten Schluessel hinzu.
      /// <param name="Obj">Der neu hinzuzufuegende Schluessel</param>
      /// </summary>
      public virtual void Add(Klassifikation Obj) {
         // The parent link of the added node is not set here; callers set Parent themselves before
         // or after calling Add.
         pSubKlassifikationen.Add(Obj);
      }

      
      /// <summary>
      /// Die Methode entfernt ein Schluessel-Objekt aus der Substrukture des Schluessels
      /// <param name="Obj">Der zu entfernende Schluessel</param>
      /// </summary>
      public virtual void Remove(Klassifikation Obj) {
         pSubKlassifikationen.Remove(Obj);
      }

      
      /// <summary>
      /// Die Methode entfernt ein Schluessel-Objekt aus der Substrukture des Schluessels
      /// <param name="Index">Die Position des zu entfernenden Schluessels</param>
      /// </summary>
      public virtual void RemoveAt(int Index) {
         pSubKlassifikationen.RemoveAt(Index);
      }

      
      /// <summary>
      /// Die Methode fuehrt eine rekursive Suche auf allen Unterschluesseln auf Basis der Textliste. Die Ergebnismenge muss konjunktiv
      /// verknuepft sein, das heisst, alle Wortfragmente in der Liste muessen im Ergebnis enthalten sein.
      /// <param name="klassifikation">Die Klassifikationsstruktur, die durchsucht werden soll.</param>
      /// <param name="SuchTextListe">Die ArrayList mit den Wortfragmenten.</param>
      /// <return>Das ArrayList-Objekt, in dem die Ergebnisse abgelegt werden.</return>
      /// </summary>
      protected ArrayList Suche(Klassifikation klassifikation, ArrayList SuchTextListe) {
         ArrayList  Result;
         int        i;
         bool       Ok;
         
         Result = new ArrayList();
         // Walks the whole subtree depth-first; each child is tested before its own children, so
         // results come out in tree order (pre-order).
         for (i=0; i<klassifikation.Count; i++) {
            Ok = true;
            // All fragments must match (AND). The loop keeps testing after a miss; a fragment that
            // is an empty string matches every title, because IndexOf("") returns 0.
            foreach (string SearchTxt in SuchTextListe) {
               if (!klassifikation[i].Eigenschaften.Suche(SearchTxt)) {
                  Ok = false;
               }
            }
            if (Ok) {
               Result.Add(klassifikation[i]);
            }
            // A child's descendants are searched whether or not the child itself matched, so a
            // match deep in the tree is still found under a parent that does not match.
            Result.AddRange(Suche(klassifikation[i], SuchTextListe).ToArray(typeof(Klassifikation)));
         }
         
         return Result;
      }

      
      /// <summary>
      /// Die Methode startet eine Suche im Klassifikationsbaum. Zerlegt die Suchstring in Wortfragmente und startet die rekursive Suche.
      /// <param name="Text">Der Suchstring</param>
      /// <return>Die Menge der Ergebnisse</return>
      /// </summary>
      public Klassifikation[] Suche(string Text) {
         string     Satz;
         Klassifikation curKlassifikation;
         ArrayList      SaetzeListe;
         ArrayList      KlassifikationListe;
         
         SaetzeListe = new ArrayList();
         KlassifikationListe = new ArrayList();
         
         // Aufsplitten des Suchstrings in die einzelnen Wortfragmente
         Satz = "";
         // Splits only on a single space character. Two spaces in a row, or a leading or trailing
         // space, produce an empty fragment, which matches everything. An empty search text yields
         // one empty fragment, so every node is returned.
         foreach (char c in Text) {
            if (c  == ' ') {
               SaetzeListe.Add(Satz);
               Satz = "";
            } else {
               Satz += c;
            }
         }
         SaetzeListe.Add(Satz);
         
         // Finden des Klassifikationswurzelobjektes.
         curKlassifikation = this;
         while (curKlassifikation.Parent != null) {
            curKlassifikation = curKlassifikation.Parent;
         }
         
         // Suche.
         KlassifikationListe.AddRange( Suche(curKlassifikation, SaetzeListe).ToArray(typeof(Draveza.Drg.Klassifikation)));
         
         // Rueckgabe als Array.
         return (Klassifikation[])KlassifikationListe.ToArray(typeof(Klassifikation));
      }

      
      /// <summary>
      /// Datenzugriffseigenschaft fuer die Unterschluesselmenge.
      /// </summary>
      public int Count {
         get {
            return pSubKlassifikationen.Count;
         }
      }

      
      /// <summary>
      /// Datenzugriffseigenschaft fuer die Schluesseleigenschaften.
      /// </summary>
      public Draveza.Drg.IEigenschaften Eigenschaften {
         get {
            return pEigenschaften;
         }
         set {
            pEigenschaften = value;
         }
      }

      
      /// <summary>
      /// Datenzugriffseigenschaft fuer den Vaterschluessels.
      /// </summary>
      public Draveza.Drg.Klassifikation Parent {
         get {
            return pParent;
         }
         set {
            pParent = value;
         }
      }

      
      /// <summary>
      /// Index-Eigenschaft fuer den Zugriff auf die Unterschluesselmenge.
      /// </summary>
      public Draveza.Drg.Klassifikation this[int Index] {
         get {
            return (Draveza.Drg.Klassifikation)pSubKlassifikationen[Index];
         }
      }
   }
}
