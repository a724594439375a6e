// Level 1, the menu: one object with MainMenu and SerialChecker and what their fields read.
using UnityEngine;

static partial class Levels
{
	/// <summary>
	/// The names Skin turns into the menu skin's custom styles, each a copy of the skin's label
	/// style carrying that name.
	/// </summary>
	static readonly string[] menuStyles = { "ButtonToggle", "LargeButton", "DisabledButton", "ButtonArrowLeft", "ButtonArrowRight", "FileListLabel", "FileListButton",
		"LabelBold", "LargeLabel", "SmallText", "SerialHyphen", "SerialTextField", "SerialTextFieldLarge", "ButtonPhone" };

	/// <summary>
	/// Builds the menu level: a "MainMenu" object that carries SerialChecker and MainMenu, with
	/// every MainMenu field it sets given a clip, texture or size, and then a separate main camera
	/// with an audio listener.
	/// </summary>
	static void Menu()
	{
		var go = Scene.Obj("MainMenu", typeof(SerialChecker));
		var menu = go.AddComponent<MainMenu>();
		menu.guiSkin = Skin("MenuSkin", menuStyles);
		menu.music = Scene.Clip("menu_music", 120f);
		menu.sfxButton = Scene.Clip("sfx_button", 0.2f);
		menu.movieTexture = new MovieTexture();
		menu.textureBlack = Scene.Tex("black");
		menu.textureWhite = Scene.Tex("white");
		menu.iconPhone = Scene.Tex("icon_phone");
		menu.iconInternet = Scene.Tex("icon_internet");
		menu.logoTexture = Scene.Tex("logo");
		menu.logoWidth = 512; menu.logoHeight = 256;
		menu.demoLogoTexture = Scene.Tex("demo_logo");
		menu.demoLogoWidth = 256; menu.demoLogoHeight = 128;
		menu.vocalsPromotion = Scene.Clips("vocals_promotion", 3, 2f);
		menu.vocalsDegradation = Scene.Clips("vocals_degradation", 3, 2f);
		// The tag lets Camera.main and tag lookups find this camera.
		Scene.Obj("MainCamera", typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
	}

	// A skin with the named custom styles the scripts look up.
	static GUISkin Skin(string name, string[] styles)
	{
		var skin = new GUISkin { name = name };
		skin.customStyles = new GUIStyle[styles.Length];
		for (int i = 0; i < styles.Length; i++) skin.customStyles[i] = new GUIStyle(skin.label) { name = styles[i] };
		return skin;
	}
}
