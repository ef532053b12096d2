// Replacement for the Crownwood.Magic docking, menu and tab library, which cannot be had here:
// the visual style the docking manager is created with.
namespace Crownwood.Magic.Common
{
	public enum VisualStyle
	{
		IDE
	}
}
