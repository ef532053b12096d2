/*
 * Reads the OPS and ICD catalogues from the XML strings in TestData, each written to a temporary
 * file first, and checks the resulting tree of Klassifikation nodes: titles, sub-item texts,
 * references, the icon and catalogue keys of each kind, and the search. ReadOps and ReadIcd also
 * feed the control tests.
 */
using System.IO;
using Draveza.Drg;
using Draveza.Drg.DiagnosenSchluessel;
using Draveza.Drg.OperationenSchluessel;
using Xunit;

namespace Draveza.Tests
{
	public class ReaderTests
	{
		public static Klassifikation ReadOps()
		{
			// The readers take a file name, so the XML text is first written to a new temporary
			// file.
			return new OpsKlassifikationReader(Write(TestData.Ops)).OpsKlassifikation;
		}

		public static Klassifikation ReadIcd()
		{
			return new IcdKlassifikationReader(Write(TestData.Icd)).IcdKlassifikation;
		}

		static string Write(string Xml)
		{
			string Name = Path.GetTempFileName();
			File.WriteAllText(Name, Xml);
			return Name;
		}

		[Fact]
		public void OpsFileBecomesChapterGroupAndFourLevels()
		{
			// Index [0] of the root is the first chapter.
			Klassifikation Kapitel = ReadOps()[0];
			Assert.Equal("5 Operationen", Kapitel.Eigenschaften.Titel());
			Assert.Equal("5-01 Inzision", Kapitel[0].Eigenschaften.Titel());
			Klassifikation Gruppe = Kapitel[1];
			Assert.Equal("5-42...5-54 Verdauung", Gruppe.Eigenschaften.Titel());
			Assert.Equal("Gruppe\n", Gruppe.Eigenschaften.UnterPunktText("Hinweis"));
			Assert.Equal(new[]{"5-01"}, Gruppe.Eigenschaften.Verweise());
			// The group holds four levels below it: D, V, F and S, from "5-47" down to "5-470.10".
			Klassifikation D = Gruppe[0], V = D[0], F = V[0], S = F[0];
			// Parent links lead back up: D to the group, the group to the chapter.
			Assert.Same(Kapitel, D.Parent.Parent);
			Assert.Equal(new[]{"5-47 Appendix", "5-470 Appendektomie", "5-470.1 Laparoskopisch", "5-470.10 Ligatur"},
				new[]{D.Eigenschaften.Titel(), V.Eigenschaften.Titel(), F.Eigenschaften.Titel(), S.Eigenschaften.Titel()});
			Assert.Equal("Zugang\n", V.Eigenschaften.UnterPunktText("Hinweis"));
			// Only the text tags count, each cleaned of CRLF; references are found at any depth.
			Assert.Equal("ab\nc\n", D.Eigenschaften.UnterPunktText("Hinweis"));
			Assert.Equal("Ex\n", D.Eigenschaften.UnterPunktText("Exklusive"));
			Assert.Equal(new[]{"5-511"}, D.Eigenschaften.Verweise());
			// A level deeper than S is a node without properties.
			Klassifikation Tief = new OpsKlassifikationReader(Write("<OPS><KAP><DST><VST><FST><SST><ST/></SST></FST></VST></DST></KAP></OPS>")).OpsKlassifikation;
			Assert.Null(Tief[0][0][0][0][0][0].Eigenschaften);
		}

		[Fact]
		public void IcdFileBecomesChapterGroupsAndCodes()
		{
			Klassifikation Kapitel = ReadIcd()[0];
			Assert.Equal("X Atmung", Kapitel.Eigenschaften.Titel());
			// The code range of a chapter comes apart from its title, in brackets.
			Assert.Equal("(J00-J99)", Kapitel.Eigenschaften.TitelText());
			Assert.Equal("Luft\n", Kapitel.Eigenschaften.UnterPunktText("Inklusiv"));
			Assert.Equal("Kap\n", Kapitel.Eigenschaften.UnterPunktText("Hinweis"));
			Klassifikation Gruppe = Kapitel[0];
			Assert.Equal("J10-J18 Grippe", Gruppe.Eigenschaften.Titel());
			Assert.Equal("Gr\n", Gruppe.Eigenschaften.UnterPunktText("Erklärung"));
			Assert.Equal("J11 Grippe, Viren nicht nachgewiesen", Gruppe[0].Eigenschaften.Titel());
			Klassifikation UGruppe = Gruppe[1], D = UGruppe[0], V = D[0];
			Assert.Equal("J12-J18 Pneumonie", UGruppe.Eigenschaften.Titel());
			// The subgroup holds D and V levels as the OPS group holds its levels.
			Assert.Equal("J18 Pneumonie", D.Eigenschaften.Titel());
			Assert.Equal("J18.0 Bronchopneumonie", V.Eigenschaften.Titel());
			Assert.Equal("Grippe (J11)\n", V.Eigenschaften.UnterPunktText("Exklusiv"));
			// A V inside a V is not read.
			Assert.Equal(0, V.Count);
			// Each node keeps its own references: none are taken from V, UGRUPPE or D below it.
			Assert.Equal(new[]{"J11"}, Gruppe.Eigenschaften.Verweise());
			Assert.Empty(UGruppe.Eigenschaften.Verweise());
			Assert.Equal(new[]{"J11"}, D.Eigenschaften.Verweise());
			Assert.Equal(new[]{"J11"}, V.Eigenschaften.Verweise());
		}

		[Fact]
		public void IcdTextsKeepTheirLayout()
		{
			// [0][0][1][0] is chapter, group, subgroup, then "J18 Pneumonie".
			IEigenschaften D = ReadIcd()[0][0][1][0].Eigenschaften;
			// I2 comes after I1 and replaces it.
			Assert.Equal("Lunge (J11)\n\nKopf\n" + "    - s\n" + "- b\n    - sb\n- bk\n- tief\n" + "l\n\nlk\n--> r\n--> rb\n"
				+ "links\n--> rechts\n", D.UnterPunktText("Inklusiv"));
			Assert.Equal("ab\nc\n", D.UnterPunktText("Erklärung"));
			Assert.Equal("h\n", D.UnterPunktText("Hinweis"));
		}

		[Fact]
		public void EachKindAnswersItsKeys()
		{
			Klassifikation Ops = ReadOps()[0], Icd = ReadIcd()[0];
			IEigenschaften[] Arten = {Ops.Eigenschaften, Ops[1].Eigenschaften, Ops[0].Eigenschaften,
				Icd.Eigenschaften, Icd[0].Eigenschaften, Icd[0][0].Eigenschaften};
			// Icon and IconSelect per kind, in the order chapter, group, code: 0/1, 2/2 and 3/3,
			// the same for OPS and ICD.
			string[] Icons = {"0 1", "2 2", "3 3", "0 1", "2 2", "3 3"};
			for (int i = 0; i < Arten.Length; i++)
			{
				Assert.Equal(Icons[i], Arten[i].UnterPunktText("Icon") + " " + Arten[i].UnterPunktText("IconSelect"));
				Assert.Equal(i < 3 ? "Operationenschlüssel nach § 301 SGB V Version 2.1" : "ICD-10-SGB-V Version 2.0",
					Arten[i].UnterPunktText("Klassifikation"));
				// An unknown key gives an empty string, not null or an exception.
				Assert.Equal("", Arten[i].UnterPunktText("Unbekannt"));
			}
			// The keys and their order differ by kind: ICD groups add Erklärung, which chapters
			// lack.
			Assert.Equal(new[]{"Hinweis", "Exklusive", "Inklusive"}, Ops.Eigenschaften.UnterPunkte());
			Assert.Equal(new[]{"Hinweis", "Inklusiv", "Exklusiv"}, Icd.Eigenschaften.UnterPunkte());
			Assert.Equal(new[]{"Hinweis", "Erklärung", "Inklusiv", "Exklusiv"}, Icd[0].Eigenschaften.UnterPunkte());
			Assert.Equal("Ex\n", Ops[1].Eigenschaften.UnterPunktText("Exklusive"));
			Assert.Equal("Darm (J11)\n", Icd[0].Eigenschaften.UnterPunktText("Exklusiv"));
		}

		[Fact]
		public void SearchNeedsEveryFragmentInAnyCase()
		{
			Klassifikation Ops = ReadOps();
			// Six indexes from the root reach the leaf "5-470.10 Ligatur".
			Klassifikation Blatt = Ops[0][1][0][0][0][0];
			// The same four hits come back whether the search starts at the root or at a leaf, so
			// it covers the whole tree from any node.
			foreach (Klassifikation Start in new[]{Ops, Blatt})
			{
				Assert.Equal(new[]{"5-47 Appendix", "5-470 Appendektomie", "5-470.1 Laparoskopisch", "5-470.10 Ligatur"},
					System.Array.ConvertAll(Start.Suche("5-47"), k => k.Eigenschaften.Titel()));
			}
			// Case does not matter and fragments may come in any order: "APPENDEK 5-4" matches
			// 5-470 as its first hit.
			Assert.Equal("5-470 Appendektomie", Ops.Suche("APPENDEK 5-4")[0].Eigenschaften.Titel());
			Assert.Single(Ops.Suche("appendektomie 5-4"));
			// Every fragment must match, so "galle" next to "appendektomie" leaves no hit.
			Assert.Empty(Ops.Suche("appendektomie galle"));
		}
	}
}
