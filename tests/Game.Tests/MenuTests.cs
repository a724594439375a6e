using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void NewGameWithoutTutorialLoadsTheMainGame()
	{
		Harness.Menu();
		Assert.True(Harness.Drawn("Neues Spiel"));
		Harness.Command("click Neues Spiel");
		Harness.Frames(30);
		Harness.Command("click Nein");
		Harness.Frames(150);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Main"));
	}
}
