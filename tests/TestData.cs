/*
 * Supports the tests with two small catalogues, one for each reader format, and with helpers that
 * work inside a running window. EnterDataFolder writes both catalogues into a daten folder under
 * the program folder and then moves the working directory somewhere else, so the code under test
 * has to find its data through the program folder. Find and Raise let a test locate a control in a
 * window and trigger its protected event methods. Tests run one at a time because they share the
 * working directory and the Windows Forms controls.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Windows Forms controls are used from one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Draveza.Tests
{
	/// <summary>
	/// Small catalogues in the readers' formats, and helpers to reach into a running window.
	/// </summary>
	static class TestData
	{
		/// <summary>
		/// The text element with a carriage return and line feed, the X element between texts and
		/// the reference codes with and without a Q element cover several text and reference cases
		/// at once.
		/// </summary>
		public const string Ops = @"<?xml version='1.0' encoding='utf-8'?>
<OPS><KAP><KNR>5</KNR><KTI>Operationen</KTI>
 <DST><DCODE>5-01</DCODE><DTI>Inzision</DTI></DST>
 <DSTGRUP><DGTI>Verdauung</DGTI><DGRRAHM><DVON>5-42</DVON><DBIS>5-54</DBIS></DGRRAHM>
  <DGINHALT><DGHIN><DGTXT>Gruppe</DGTXT></DGHIN><DGEXKL><DGTXT>Ex</DGTXT><VERWCODE><L>5-01</L></VERWCODE></DGEXKL></DGINHALT>
  <DST><DCODE>5-47</DCODE><DTI>Appendix</DTI>
   <DINHALT><DHIN><DTXT>a&#13;&#10;b</DTXT><X>x</X><DTXT>c</DTXT></DHIN>
    <DEXKL><DTXT>Ex</DTXT><P><VERWCODE><L>5-511</L><Q>q</Q></VERWCODE></P></DEXKL></DINHALT>
   <VST><VCODE>5-470</VCODE><VTI>Appendektomie</VTI><VINHALT><VHIN><VTXT>Zugang</VTXT></VHIN></VINHALT>
    <FST><FCODE>5-470.1</FCODE><FTI>Laparoskopisch</FTI>
     <SST><SCODE>5-470.10</SCODE><STI>Ligatur</STI></SST></FST></VST></DST>
  <DST><DCODE>5-51</DCODE><DTI>Galle</DTI><VST><VCODE>5-511</VCODE><VTI>Cholezystektomie</VTI></VST></DST>
 </DSTGRUP></KAP></OPS>";

		/// <summary>
		/// Nests single entries, lists, sublists and two-column entries, with references inside
		/// atoms, so the reader's recursive cases are covered.
		/// </summary>
		public const string Icd = @"<?xml version='1.0' encoding='utf-8'?>
<ICD><KAP><KNR>X</KNR><KTI>Atmung</KTI><KRAHM><VON>J00</VON><BIS>J99</BIS></KRAHM>
 <KVORSP><KINHALT><I1><EINTRAG><EINSP><ATOM><TXT>Luft</TXT></ATOM></EINSP></EINTRAG></I1><H><PAR>Kap</PAR></H></KINHALT></KVORSP>
 <GRUPPE><GRTI>Grippe</GRTI><GRRAHM><VON>J10</VON><BIS>J18</BIS></GRRAHM>
  <INHALT><INERKL><PAR>Gr</PAR></INERKL><E><EINTRAG><EINSP><ATOM><TXT>Darm</TXT><VERWCODE><L>J11</L></VERWCODE></ATOM></EINSP></EINTRAG></E></INHALT>
  <D><DBASIS><DCODE>J11</DCODE><DTI>Grippe, Viren nicht nachgewiesen</DTI></DBASIS></D>
  <UGRUPPE><UGRTI>Pneumonie</UGRTI><UGRRAHM><VON>J12</VON><BIS>J18</BIS></UGRRAHM>
   <D><DBASIS><DCODE>J18</DCODE><DTI>Pneumonie</DTI></DBASIS>
    <INHALT>
     <I1><EINTRAG><EINSP><ATOM><TXT>alt</TXT></ATOM></EINSP></EINTRAG></I1>
     <I2><EINTRAG><EINSP><ATOM><TXT>Lunge</TXT><VERWCODE><L>J11</L></VERWCODE></ATOM><KOPF>Kopf</KOPF>
       <LISTE><SBATOM><TXT>s</TXT></SBATOM>
        <BEINSP><BATOM><TXT>b</TXT></BATOM><SBATOM><TXT>sb</TXT></SBATOM><BKOPF>bk</BKOPF>
         <BLISTE><BEINSP><BATOM><TXT>tief</TXT></BATOM></BEINSP></BLISTE></BEINSP>
        <BMEHRSP><LBSP><BATOM><TXT>l</TXT></BATOM><BKOPF>lk</BKOPF></LBSP><RBSP><ATOM><TXT>r</TXT></ATOM><BATOM><TXT>rb</TXT></BATOM></RBSP></BMEHRSP>
       </LISTE></EINSP></EINTRAG>
      <EINTRAG><MEHRSP><LSP><ATOM><TXT>links</TXT></ATOM></LSP><RSP><ATOM><TXT>rechts</TXT></ATOM></RSP></MEHRSP></EINTRAG></I2>
     <ERKL><PAR>a&#13;&#10;b</PAR><PAR>c</PAR></ERKL><H><PAR>h</PAR></H></INHALT>
    <V><VBASIS><VCODE>J18.0</VCODE><VTI>Bronchopneumonie</VTI></VBASIS>
     <INHALT><E><EINTRAG><EINSP><ATOM><TXT>Grippe</TXT><VERWCODE><L>J11</L></VERWCODE></ATOM></EINSP></EINTRAG></E></INHALT>
     <V><VBASIS><VCODE>J18.00</VCODE></VBASIS></V></V>
   </D></UGRUPPE></GRUPPE></KAP></ICD>";

		/// <summary>
		/// The program folder's daten folder, which the program reads its catalogues from.
		/// </summary>
		public static readonly string Daten = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "daten");

		/// <summary>
		/// These catalogues as daten\OPS301.daten and daten\ICD10.daten in the program folder; the
		/// working directory is another folder, as when the program is started from elsewhere.
		/// </summary>
		public static void EnterDataFolder()
		{
			// CreateDirectory leaves an existing folder alone and WriteAllText overwrites, so
			// repeated calls always leave the same files.
			Directory.CreateDirectory(Daten);
			File.WriteAllText(Path.Combine(Daten, "OPS301.daten"), Ops);
			File.WriteAllText(Path.Combine(Daten, "ICD10.daten"), Icd);
			// The temporary folder is not the program folder, so a read that relies on the working
			// directory does not reach these files.
			string folder = Path.Combine(Path.GetTempPath(), "draveza-tests");
			Directory.CreateDirectory(folder);
			// The working directory belongs to the whole process, so it stays changed for every
			// later test.
			Directory.SetCurrentDirectory(folder);
		}

		/// <summary>
		/// Searches depth first in child order and returns null when nothing matches; the first
		/// child's nested match wins over a later sibling's.
		/// </summary>
		public static T Find<T>(Control Parent) where T : Control
		{
			foreach (Control Child in Parent.Controls)
			{
				T Result = Child as T ?? Find<T>(Child);
				if (Result != null) return Result;
			}
			return null;
		}

		/// <summary>
		/// Raises a protected event method, as a click or a key press does.
		/// </summary>
		public static void Raise(Control Target, string Method, EventArgs Args)
		{
			// Finds a non-public instance method, including protected ones inherited from Windows
			// Forms classes, with one parameter that accepts Args's runtime type. An example is
			// Raise(link, "OnClick", EventArgs.Empty). A wrong name makes Invoke fail on null.
			Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[]{Args.GetType()}, null).Invoke(Target, new object[]{Args});
		}
	}
}
