using Xunit;

// Localization, Bezier and LuaDelegate as Lua reaches them.
public class MiscTests
{
	[Fact]
	public void LocalizationInitLoadsTheCurrentLanguagesTexts()
	{
		using (var game = new GameBoot(@"
Localization.currentLanguage = 'fr'
local ok = Localization.init()
function result() return ok, Localization.text(2), Localization.text_item(1), Localization.languageName('en') end"))
		{
			Assert.Equal(new object[] { 0L, "Annuler", "Or", "English" }, game.Call("result"));
		}
		Localization.destroy();
		Localization.currentLanguage = null;
	}
}
