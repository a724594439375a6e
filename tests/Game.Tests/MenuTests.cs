using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Main menu, options, and the Settings and TextManager rules under them.
public class MenuTests : IDisposable
{
	/// <summary>
	/// Runs after every test, so each one starts from a reset harness whether it passed or not.
	/// </summary>
	public void Dispose() { Menus.Clear(); }

	[Fact]
	public void NewGameWithoutTutorialLoadsTheMainGame()
	{
		Menus.Start();
		Menus.Click("Neues Spiel");
		Assert.True(Harness.Drawn("mit dem Tutorial beginnen?"));
		Menus.Click("Nein");
		Assert.True(GameGlobals.neues_spiel && GameGlobals.skip_tutorial);
		bool loadingBar = false;
		// The loading text is drawn only in some frames, so each frame is checked and ORed in; a
		// single look after the 150 frames could miss it.
		for (int i = 0; i < 150; i++) { Harness.Frames(1); loadingBar |= Harness.Drawn("Lade Flughafen") || Harness.Drawn("Bereite die Wache vor"); }
		Assert.True(loadingBar);
		// Level 2 is the level the mission tests play in.
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Main"));
	}

	[Fact]
	public void MenuShowsItsButtonsAndQuitEndsTheProgram()
	{
		Menus.Start();
		foreach (var text in new[] { "Neues Spiel", "Spiel laden", "Optionen", "Mitwirkende", "Beenden", "Version 1.0" })
			Assert.True(Harness.Drawn(text), text);
		Assert.False(Harness.Drawn("Aktivierung"));	// serial activation is off
		Menus.Click("Beenden");
		Harness.Frames(40);
		Assert.True(Engine.QuitRequested);
		Harness.NoExceptions();
	}

	[Fact]
	public void OptionsOkStoresTheValuesAndTheNextGameGetsThem()
	{
		Menus.Start();
		Menus.Click("Optionen");
		Menus.Press("Umgebungsverdeckung", "Toggle");
		Menus.Click("Audio");
		Harness.Command("slide 1 0.25");	// the first slider drawn: Musik
		Menus.Click("Steuerung");
		Menus.Press("Mausachse umkehren:", "Toggle");
		Menus.Click("Spiel");
		// nth 2 is the second button after the label. From the default Normal, one press gives
		// Long.
		Menus.Press("Tageslänge:", "Button", 2);
		Assert.True(Harness.Drawn("Lang"));
		Menus.Click("OK");

		var s = Settings.Instance;
		Engine.DataPath = Engine.DataPath;	// PlayerPrefs read again from the disk, as at the next start
		s.Restore();
		Assert.True(s.Load());
		Assert.Equal(0.25f, s.GetMusicVolume());
		Assert.True(s.GetMouseAxisInverted());
		Assert.False(s.GetSSAOEnabled());
		Assert.Equal((int)Settings.e_LengthOfDay.Long, s.GetLengthOfDay());

		Menus.Click("Neues Spiel");
		Menus.Click("Nein");
		Assert.Equal(0.25f, GameGlobals.music_volume);
		Assert.False(GameGlobals.ambientOcclusionActive);
		// The stored Long reaches the new game as schichtlaenge 2. In the Settings test, Short
		// reaches it as 0.
		Assert.Equal(2, GameGlobals.schichtlaenge);
		Harness.NoExceptions();
	}

	[Fact]
	public void OptionsCancelRestoresTheValues()
	{
		Menus.Start();
		int day = GameGlobals.schichtlaenge;
		Menus.Click("Optionen");
		Menus.Press("Qualität:", "Button");	// left arrow: high -> medium
		Assert.True(Harness.Drawn("Mittel"));
		Menus.Press("HDR:", "Toggle");	// medium quality turned SSAO and antialiasing off, HDR now too
		Menus.Click("Audio");
		Menus.Slide("Musik:", 0.1f);
		Menus.Click("Spiel");
		Menus.Press("Tageslänge:", "Button", 2);
		Menus.Click("Abbrechen");
		var s = Settings.Instance;
		// Cancel brings back the values from before the options opened: Fantastic quality, high
		// detail, music 0.8, SSAO, antialiasing and HDR on, Normal day.
		Assert.Equal((int)Settings.QualityLevels.Fantastic, s.GetQualityLevel());
		Assert.Equal((int)Settings.e_ObjectDetail.HighObjectDetail, s.GetObjectDetail());
		Assert.Equal(0.8f, s.GetMusicVolume());
		Assert.Equal(new[] { true, true, true }, new[] { s.GetSSAOEnabled(), s.GetAntialiasingEnabled(), s.GetHDREnabled() });
		Assert.Equal((int)Settings.e_LengthOfDay.Normal, s.GetLengthOfDay());
		Assert.Equal(day, GameGlobals.schichtlaenge);	// the clock's speed of the next day
		Assert.True(Harness.Drawn("Neues Spiel"));
		Assert.True(s.Load());
		Assert.Equal(0.8f, s.GetMusicVolume());	// nothing was stored
	}

	[Fact]
	public void SettingsRestoreGivesDefaultsAndLoadReadsWhatSaveWrote()
	{
		Harness.Reset();
		var s = Settings.Instance;
		// After a reset nothing is stored, so Load reports false.
		Assert.False(s.Load());
		s.SetQualityLevel((int)Settings.QualityLevels.Fastest);
		s.SetShadowQuality((int)Settings.HardShadowValues.Disabled);
		s.SetSfxVolume(0.3f);
		s.SetMouseSensitivity(0.9f);
		s.SetLengthOfDay((int)Settings.e_LengthOfDay.Short);
		s.Save();
		// Restore sets only the defaults in memory. What Save wrote stays on the disk for Load.
		s.Restore();
		Assert.Equal(1f, s.GetSfxVolume());
		Assert.Equal(0.8f, s.GetMusicVolume());
		Assert.Equal(0.5f, s.GetMouseSensitivity());
		Assert.Equal((int)Settings.e_LengthOfDay.Normal, s.GetLengthOfDay());
		Assert.Equal(TextManager.LANGUAGE_DE, s.GetLanguage());
		Engine.DataPath = Engine.DataPath;
		Assert.True(s.Load());
		Assert.Equal((int)Settings.QualityLevels.Fastest, s.GetQualityLevel());
		Assert.Equal((int)Settings.HardShadowValues.Disabled, s.GetShadowQuality());
		Assert.Equal(0.3f, s.GetSfxVolume());
		Assert.Equal(0.9f, s.GetMouseSensitivity());
		Assert.Equal(0, GameGlobals.schichtlaenge);
		s.Restore();
	}

	[Fact]
	public void EnglishTextsReplaceTheGermanOnes()
	{
		var t = TextManager.Instance;
		try
		{
			Assert.True(t.LoadTexts("Texts", TextManager.LANGUAGE_EN));
			Menus.Start();
			Assert.True(Harness.Drawn("New game") && Harness.Drawn("Quit"));
			Assert.False(Harness.Drawn("Neues Spiel"));
			Assert.StartsWith("This was the demo version.\nIn the full", t.GetText("ID_DEMOVERSION_ENDTEXT"));
			// An unknown ID comes back as the ID in angle brackets, not as an exception.
			Assert.Equal("<ID_UNKNOWN>", t.GetText("ID_UNKNOWN"));
		}
		finally { t.LoadTexts("Texts", TextManager.LANGUAGE_DE); }
		Assert.Equal("Neues Spiel", t.GetText("ID_NEW_GAME"));
	}
}

// The menu scene for these tests. The menu keeps its object over level loads (DontDestroyOnLoad), so a menu an earlier
// test left open would still draw and take clicks: Clear removes it and the day's exit condition.
static class Menus
{
	public static void Clear() { Harness.Reset(); }
	/// <summary>
	/// Clears first, so no menu kept over level loads is left to take the clicks.
	/// </summary>
	public static void Start() { Clear(); Harness.Menu(); }
	// A click and the frame that draws its result.
	public static void Click(string text) { Harness.Command("click " + text); Harness.Frames(1); }

	// The nth control of a kind drawn after the label starting with `label` (the arrow buttons have no text).
	static int After(string label, string kind, int nth)
	{
		var pass = GUIDriver.LastPass.ToList();
		// FindIndex gives -1 when no control starts with the label, so i starts at 0 and the i > 0
		// test skips the loop and throws with the dump. Otherwise nth counts down on each control
		// of the kind, and the nth match's index is returned.
		for (int i = pass.FindIndex(c => c.Text.StartsWith(label)) + 1; i > 0 && i < pass.Count; i++)
			if (pass[i].Kind == kind && --nth == 0) return i;
		throw new InvalidOperationException(kind + " after " + label + "\n" + GUIDriver.Dump());
	}
	/// <summary>
	/// Asserts that the click hit a control, then runs the frame that draws its result.
	/// </summary>
	public static void Press(string label, string kind, int nth = 1) { Assert.True(GUIDriver.Click(After(label, kind, nth))); Harness.Frames(1); }
	public static void Slide(string label, float value) { Assert.True(GUIDriver.Slide(After(label, "HorizontalSlider", 1), value)); Harness.Frames(1); }
}
