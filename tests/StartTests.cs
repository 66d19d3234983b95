/*
 * A new save starts in the village with no package opened; summons made after waits of 13 and 6
 * seconds give three tier-1 heroes, who remain after a relaunch that counts one package opening.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void NewGameGoesToTheVillageAndARestartKeepsTheSummonedHeroes()
	{
		var play = new Play();
		Assert.Contains("PackageOpenCount = 0", play.Prefs());
		play.Type("wait 13", "click HeroSpawnManager HeroSpawnAction", "click HeroSpawnManager HeroSpawnAction",
			"wait 6", "click HeroSpawnManager HeroSpawnAction", "wait 1");
		Assert.Equal(3, play.Count("hero1(Clone) [hero1]"));
		Assert.Contains("text=\"3\"", play.Shown("HeroCountLabel"));
		Assert.Contains("text=\"15\"", play.Shown("HeroMaxLabel"));

		play.Host.Launch();
		play.Type("wait 1");
		Assert.Contains("PackageOpenCount = 1", play.Prefs());
		Assert.Equal(3, play.Count("hero1(Clone) [hero1]"));
	}
}
