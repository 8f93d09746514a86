using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuOpensWithSavedProgressLoadedAndTokensDrawn()
	{
		Play.Boot("tokens=305", "highScore=4200", "monster2=true");
		Play.Run("gui");
		Assert.Equal(305, Play.Number("menu/tokenTex"));
		Assert.Equal("4200", Play.Get<TextMesh>("scoreText").text);
		Assert.Equal(new[] { true, false, true, false, false }, Play.Passer.monsterUnlocked);
		Play.NoScriptErrors();
	}
}
