/*
 * Contract the chapter, group and key property classes share for search, titles, references and
 * sections.
 */
namespace Draveza.Drg
{
	public interface IEigenschaften
	{
		bool Suche(string Text);

		string Titel();

		string TitelText();

		string[] Verweise();

		string[] UnterPunkte();

		string UnterPunktText(string Name);



	}
}
