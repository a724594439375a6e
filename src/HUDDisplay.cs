/*
 * Runs a heads-up display that is rebuilt every frame. Awake looks up a fixed tree of child
 * objects (128 control-button sprites in four groups, gauges with needles, a 25-field energy bar,
 * five barrel icons, two bars and a direction arrow) and the light and controller components of
 * the player vehicles. Each LateUpdate first hides every button, then lays out the buttons for the
 * current GameGlobals.player_mode by moving an x cursor. It then updates the gauges, bars and
 * arrow, runs the mission countdown and plays a chained voice message. Other code drives what
 * appears through public flags, and the interaction flags are cleared at the end of every
 * LateUpdate, so they must be raised again each frame. OnGUI draws the text dialogs in a virtual
 * 1920x1080 space.
 */
using System;
using UnityEngine;

public class HUDDisplay : UnityEngine.MonoBehaviour
{
	public HUDDisplay()
	{
	}

	/// <summary>
	/// Fills one group of 32 slots in ctrlButtons, where group i owns slots i*32 to i*32+31. Child
	/// pair k (numbered k+1 in the name) puts its "aus" object at the even slot and its "an" object
	/// at the odd slot right after it. For example, group 1 with k=3 maps button_04aus to slot 38
	/// and button_04an to slot 39. Four groups fill slots 0 to 127, which matches MAX_BUTTONS. If a
	/// child is missing, Find returns null and the .gameObject access throws.
	/// </summary>
	private void get_group_buttons(GameObject base_obj, int i)
	{
		for (int k = 0; k < 16; k++)
		{
			// The "00" format pads to two digits, so k=0 gives "01" and k=15 gives "16".
			string number = (k + 1).ToString("00");
			this.ctrlButtons[k * 2 + i * 32] = base_obj.transform.Find("button_" + number + "aus").gameObject;
			this.ctrlButtons[k * 2 + 1 + i * 32] = base_obj.transform.Find("button_" + number + "an").gameObject;
		}
	}

	/// <summary>
	/// Builds the label styles as copies of the skin's styles through the GUIStyle copy
	/// constructor, so that setting alignment on them leaves the skin's own styles unchanged. The
	/// dialog box style is used directly from the skin. guiSkin must be assigned before Awake calls
	/// this method.
	/// </summary>
	private void InitGuiStyles()
	{
		this.m_styleDialogBox = this.guiSkin.FindStyle("window");
		this.m_styleLabelMiddleLeft = new GUIStyle(this.guiSkin.GetStyle("label"));
		this.m_styleLabelMiddleLeft.alignment = TextAnchor.MiddleLeft;
		this.m_styleLabelMiddleLeftBold = new GUIStyle(this.guiSkin.GetStyle("LabelBold"));
		this.m_styleLabelMiddleLeftBold.alignment = TextAnchor.MiddleLeft;
		this.m_styleLabelMiddleRight = new GUIStyle(this.guiSkin.GetStyle("label"));
		this.m_styleLabelMiddleRight.alignment = TextAnchor.MiddleRight;
		this.m_styleLabelMiddleCenter = new GUIStyle(this.guiSkin.GetStyle("label"));
		this.m_styleLabelMiddleCenter.alignment = TextAnchor.MiddleCenter;
		this.m_styleLabelLargeUpperLeft = new GUIStyle(this.guiSkin.GetStyle("LargeLabel"));
		this.m_styleLabelLargeUpperLeft.alignment = TextAnchor.UpperLeft;
		this.m_styleLabelLargeMiddleCenter = new GUIStyle(this.guiSkin.GetStyle("LargeLabel"));
		this.m_styleLabelLargeMiddleCenter.alignment = TextAnchor.MiddleCenter;
		this.m_styleLabelFieldMiddleLeft = new GUIStyle(this.guiSkin.GetStyle("textfield"));
		this.m_styleLabelFieldMiddleLeft.alignment = TextAnchor.MiddleLeft;
		this.m_styleLabelFieldMiddleCenter = new GUIStyle(this.guiSkin.GetStyle("textfield"));
		this.m_styleLabelFieldMiddleCenter.alignment = TextAnchor.MiddleCenter;
	}

	private void Awake()
	{
		// The array must exist before get_group_buttons writes into it. Its size of 128 equals
		// four groups of 16 pairs.
		this.ctrlButtons = new GameObject[this.MAX_BUTTONS];
		this.get_group_buttons(base.transform.Find("ctrl_buttons_01").gameObject, 0);
		this.get_group_buttons(base.transform.Find("ctrl_buttons_02").gameObject, 1);
		this.get_group_buttons(base.transform.Find("ctrl_buttons_03").gameObject, 2);
		this.get_group_buttons(base.transform.Find("ctrl_buttons_04").gameObject, 3);
		// Every button starts hidden. After this, LateUpdate re-hides them each frame and shows
		// only the ones it lays out.
		int num = 0;
		while (num < this.MAX_BUTTONS)
		{
			this.ctrlButtons[num].active = false;
			num++;
		}
		// Scene objects are looked up by name, so renaming any of them in the scene breaks Awake
		// with a NullReferenceException.
		this.mainGame = GameObject.Find("Main");
		GameObject gameObject = GameObject.Find("Fahrzeuge_Spieler");
		// Each light component and controller is fetched once from the same named child. In
		// carInsideButtons, GameGlobals.player_vehicle value 0 selects the Florian1 pair and
		// values 3 to 10 select the Florian4 to Florian11 pairs.
		this.lightStatusFlorian1 = ((GameObject)gameObject.transform.Find("Florian1_Einsatzleitung").gameObject).GetComponent<FahrzeugBeleuchtung>();
		this.lightStatusFlorian4 = ((GameObject)gameObject.transform.Find("Florian4_TLF_Einfach").gameObject).GetComponent<FahrzeugBeleuchtung>();
		this.lightStatusFlorian5 = ((GameObject)gameObject.transform.Find("Florian5_TLF_Frontwerfer").gameObject).GetComponent<FahrzeugBeleuchtung>();
		this.lightStatusFlorian6 = ((GameObject)gameObject.transform.Find("Florian6_TLF_Dachwerfer").gameObject).GetComponent<FahrzeugBeleuchtung>();
		this.lightStatusFlorian7 = ((GameObject)gameObject.transform.Find("Florian7_EMF").gameObject).GetComponent<FahrzeugBeleuchtung>();
		this.lightStatusFlorian8 = ((GameObject)gameObject.transform.Find("Florian8_Wechsellader").gameObject).GetComponent<FahrzeugBeleuchtung>();
		this.lightStatusFlorian9 = ((GameObject)gameObject.transform.Find("Florian9_Drehleiter").gameObject).GetComponent<FahrzeugBeleuchtung>();
		this.lightStatusFlorian10 = ((GameObject)gameObject.transform.Find("Florian10_Panther").gameObject).GetComponent<FahrzeugBeleuchtung>();
		this.lightStatusFlorian11 = ((GameObject)gameObject.transform.Find("Florian11_Panther").gameObject).GetComponent<FahrzeugBeleuchtung>();
		this.vehicleControllerFlorian1 = ((GameObject)gameObject.transform.Find("Florian1_Einsatzleitung").gameObject).GetComponent<VehicleControllerELF>();
		this.vehicleControllerFlorian4 = ((GameObject)gameObject.transform.Find("Florian4_TLF_Einfach").gameObject).GetComponent<VehicleControllerTlfEinfach>();
		this.vehicleControllerFlorian5 = ((GameObject)gameObject.transform.Find("Florian5_TLF_Frontwerfer").gameObject).GetComponent<VehicleControllerTlfFrontwerfer>();
		this.vehicleControllerFlorian6 = ((GameObject)gameObject.transform.Find("Florian6_TLF_Dachwerfer").gameObject).GetComponent<VehicleControllerTlfDachwerfer>();
		this.vehicleControllerFlorian7 = ((GameObject)gameObject.transform.Find("Florian7_EMF").gameObject).GetComponent<VehicleControllerEMF>();
		this.vehicleControllerFlorian8 = ((GameObject)gameObject.transform.Find("Florian8_Wechsellader").gameObject).GetComponent<VehicleControllerWechsellader>();
		this.vehicleControllerFlorian9 = ((GameObject)gameObject.transform.Find("Florian9_Drehleiter").gameObject).GetComponent<VehicleControllerDrehleiter>();
		this.vehicleControllerFlorian10 = ((GameObject)gameObject.transform.Find("Florian10_Panther").gameObject).GetComponent<VehicleControllerPanther7>();
		this.vehicleControllerFlorian11 = ((GameObject)gameObject.transform.Find("Florian11_Panther").gameObject).GetComponent<VehicleControllerPanther>();
		// The five kameraIcons pairs, button_01 to button_05, are stored in order as the F1, F5,
		// F6, F7 and F8 icons. displayFButtons sets each object's visibility on its own.
		this.icon_f1_aus = base.transform.Find("kameraIcons/button_01_aus").gameObject;
		this.icon_f1_an = base.transform.Find("kameraIcons/button_01_an").gameObject;
		this.icon_f5_aus = base.transform.Find("kameraIcons/button_02_aus").gameObject;
		this.icon_f5_an = base.transform.Find("kameraIcons/button_02_an").gameObject;
		this.icon_f6_aus = base.transform.Find("kameraIcons/button_03_aus").gameObject;
		this.icon_f6_an = base.transform.Find("kameraIcons/button_03_an").gameObject;
		this.icon_f7_aus = base.transform.Find("kameraIcons/button_04_aus").gameObject;
		this.icon_f7_an = base.transform.Find("kameraIcons/button_04_an").gameObject;
		this.icon_f8_aus = base.transform.Find("kameraIcons/button_05_aus").gameObject;
		this.icon_f8_an = base.transform.Find("kameraIcons/button_05_an").gameObject;
		this.energybarRahmen = base.transform.Find("energybar").gameObject;
		this.energybarBg = base.transform.Find("energybar/bg").gameObject;
		// The energy bar has exactly 25 fields. drawEnergyBar hard-codes both the count 25 and the
		// 4-percent-per-field step that follows from it.
		this.energybarFelder = new GameObject[25];
		this.energybarFelderRenderer = new Renderer[25];
		this.energybarFelder[0] = base.transform.Find("energybar/feld_01").gameObject;
		this.energybarFelder[1] = base.transform.Find("energybar/feld_02").gameObject;
		this.energybarFelder[2] = base.transform.Find("energybar/feld_03").gameObject;
		this.energybarFelder[3] = base.transform.Find("energybar/feld_04").gameObject;
		this.energybarFelder[4] = base.transform.Find("energybar/feld_05").gameObject;
		this.energybarFelder[5] = base.transform.Find("energybar/feld_06").gameObject;
		this.energybarFelder[6] = base.transform.Find("energybar/feld_07").gameObject;
		this.energybarFelder[7] = base.transform.Find("energybar/feld_08").gameObject;
		this.energybarFelder[8] = base.transform.Find("energybar/feld_09").gameObject;
		this.energybarFelder[9] = base.transform.Find("energybar/feld_10").gameObject;
		this.energybarFelder[10] = base.transform.Find("energybar/feld_11").gameObject;
		this.energybarFelder[11] = base.transform.Find("energybar/feld_12").gameObject;
		this.energybarFelder[12] = base.transform.Find("energybar/feld_13").gameObject;
		this.energybarFelder[13] = base.transform.Find("energybar/feld_14").gameObject;
		this.energybarFelder[14] = base.transform.Find("energybar/feld_15").gameObject;
		this.energybarFelder[15] = base.transform.Find("energybar/feld_16").gameObject;
		this.energybarFelder[16] = base.transform.Find("energybar/feld_17").gameObject;
		this.energybarFelder[17] = base.transform.Find("energybar/feld_18").gameObject;
		this.energybarFelder[18] = base.transform.Find("energybar/feld_19").gameObject;
		this.energybarFelder[19] = base.transform.Find("energybar/feld_20").gameObject;
		this.energybarFelder[20] = base.transform.Find("energybar/feld_21").gameObject;
		this.energybarFelder[21] = base.transform.Find("energybar/feld_22").gameObject;
		this.energybarFelder[22] = base.transform.Find("energybar/feld_23").gameObject;
		this.energybarFelder[23] = base.transform.Find("energybar/feld_24").gameObject;
		this.energybarFelder[24] = base.transform.Find("energybar/feld_25").gameObject;
		// The renderers are cached so that drawEnergyBar can retint the fields every frame without
		// looking them up again.
		int num2 = 0;
		while (num2 < 25)
		{
			this.energybarFelderRenderer[num2] = this.energybarFelder[num2].GetComponent<Renderer>();
			num2++;
		}
		// fassCount starts at MAX_FAESSER (5), and all barrel states start false. Other code may
		// lower fassCount, but it must stay at or below 5 because the barrel arrays are fixed at
		// that length.
		this.fassanzeigeActive = false;
		this.fassCount = this.MAX_FAESSER;
		this.fassStatus = new bool[this.MAX_FAESSER];
		this.fassButtonAus = new GameObject[this.MAX_FAESSER];
		this.fassButtonAn = new GameObject[this.MAX_FAESSER];
		num2 = 0;
		while (num2 < this.MAX_FAESSER)
		{
			this.fassStatus[num2] = false;
			num2++;
		}
		this.loeschmittelanzeige = base.transform.Find("loeschmitteltankanzeige").gameObject;
		this.tacho = base.transform.Find("tacho").gameObject;
		this.tankanzeige = base.transform.Find("tankanzeige").gameObject;
		this.wassertankanzeige = base.transform.Find("wassertankanzeige").gameObject;
		this.atemluftanzeige = base.transform.Find("atemluftDisplay").gameObject;
		this.nadelLoeschmittel = loeschmittelanzeige.transform.Find("nadel").gameObject;
		this.nadelTacho = tacho.transform.Find("nadel").gameObject;
		this.nadelTank = tankanzeige.transform.Find("nadel").gameObject;
		this.nadelWassertank = wassertankanzeige.transform.Find("nadel").gameObject;
		this.nadelAtemluft = atemluftanzeige.transform.Find("nadel").gameObject;
		this.richtungspfeil = base.transform.Find("richtungspfeil").gameObject;
		this.mainCamera = GameObject.Find("MainCamera");
		// Unlike the energy bar fields, the barrel icons are looked up relative to the fassanzeige
		// object. Index 0 corresponds to fass_01.
		this.fassAnzeige = base.transform.Find("fassanzeige").gameObject;
		this.fassButtonAus[0] = fassAnzeige.transform.Find("fass_01_aus").gameObject;
		this.fassButtonAus[1] = fassAnzeige.transform.Find("fass_02_aus").gameObject;
		this.fassButtonAus[2] = fassAnzeige.transform.Find("fass_03_aus").gameObject;
		this.fassButtonAus[3] = fassAnzeige.transform.Find("fass_04_aus").gameObject;
		this.fassButtonAus[4] = fassAnzeige.transform.Find("fass_05_aus").gameObject;
		this.fassButtonAn[0] = fassAnzeige.transform.Find("fass_01_an").gameObject;
		this.fassButtonAn[1] = fassAnzeige.transform.Find("fass_02_an").gameObject;
		this.fassButtonAn[2] = fassAnzeige.transform.Find("fass_03_an").gameObject;
		this.fassButtonAn[3] = fassAnzeige.transform.Find("fass_04_an").gameObject;
		this.fassButtonAn[4] = fassAnzeige.transform.Find("fass_05_an").gameObject;
		this.vitalityFrame = base.transform.Find("vitalityanzeige").gameObject;
		this.vitalityBar = base.transform.Find("vitalityanzeige/balken").gameObject;
		// The vitality and progress bars start hidden. LateUpdate shows them only while
		// showVitalityBar or showProgressBar is true.
		this.vitalityFrame.active = false;
		this.vitalityBar.active = false;
		this.progressFrame = base.transform.Find("fortschrittsbalken").gameObject;
		this.progressBar = base.transform.Find("fortschrittsbalken/leiste").gameObject;
		this.progressFrame.active = false;
		this.progressBar.active = false;
		// The robot is found under the same vehicle container as the fire engines. roboterButtons
		// reads its RoboterControl component each frame.
		this.abcRoboter = gameObject.transform.Find("ABC_Roboter").gameObject;
		this.richtungspfeil_angle = new Vector3(0f, 0f, 0f);
		this.minimapActive = true;
		this.tankanzeigeActive = false;
		this.loeschmittelanzeigeActive = false;
		this.wasserstandanzeigeActive = false;
		this.atemluftanzeigeActive = false;
		// sfxVocal is only a template. Every voice line in LateUpdate plays on a fresh Instantiate
		// copy of it.
		this.sfxVocal = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_vocal").gameObject;
		this.showF1Button = false;
		this.showF5ButtonOn = false;
		this.showF6ButtonOn = false;
		this.showF7ButtonOn = false;
		this.showF8ButtonOn = false;
		this.showF1ButtonOff = false;
		this.showF5ButtonOff = false;
		this.showF6ButtonOff = false;
		this.showF7ButtonOff = false;
		this.showF8ButtonOff = false;
		this.showVitalityBar = false;
		this.showProgressBar = false;
		this.helpText = null;
		this.helpBoxActive = false;
		this.showScoreTime = false;
		this.showCountdown = false;
		this.showMessageBox = false;
		this.messageBoxTextID = null;
		this.stopCountdown = false;
		this.showFahrzeugAuswahl = false;
		// This resets every interaction flag to false at startup, the same reset that LateUpdate
		// performs after each frame's layout.
		this.clearOutputFlags();
		this.sampleEinsatzbefehlEinsatzort = null;
		this.sampleEinsatzbefehlEinsatztyp = null;
		this.sampleEinsatzbefehlSchlusswort = null;
		// -1 means no voice chain is running. Another script starts the chain by setting this
		// field to 0.
		this.einsatzbefehlSampleMode = -1;
		this.visky = GameObject.Find("VisSky").GetComponent<VisSky>();
		this.m_settings = Settings.Instance;
		this.m_textManager = TextManager.Instance;
		// Texts are loaded only if no other component has loaded them yet, using the language from
		// Settings. This must happen before OnGUI calls GetText.
		if (!this.m_textManager.TextsLoaded)
		{
			this.m_textManager.LoadTexts("Texts", this.m_settings.GetLanguage());
		}
		this.InitGuiStyles();
	}

	/// <summary>
	/// Resets all interaction flags. LateUpdate calls it right after the buttons are laid out, so a
	/// flag that is not set again before the next LateUpdate makes its button disappear on the
	/// following frame.
	/// </summary>
	public void clearOutputFlags()
	{
		this.interactionHand = false;
		this.interactionRollklappeOeffnen = false;
		this.interactionRollklappeSchliessen = false;
		this.interactionKlappeOeffnen = false;
		this.interactionKlappeSchliessen = false;
		this.interactionPersonBergen = false;
		this.interactionFahrzeugBetreten = false;
		this.interactionRolltorOeffnen = false;
		this.interactionRolltorSchliessen = false;
		this.interactionLeiterBetreten = false;
		this.interactionLeiterVerlassen = false;
		this.interactionWerkzeug = false;
		this.interactionTankstelleWasser = false;
		this.interactionTankstelleKraftstoff = false;
		this.interactionSchlafen = false;
		this.interactionUebungStarten = false;
		this.interactionKorbAussteigen = false;
		this.interactionContainerHeckklappeOeffnen = false;
		this.interactionContainerHeckklappeSchliessen = false;
		this.interactionHecktuereOeffnen = false;
		this.interactionHecktuereSchliessen = false;
		this.interactionSchiebetuereOeffnen = false;
		this.interactionSchiebetuereSchliessen = false;
		this.interactionAbsperrhut = false;
		this.interactionHohlstrahlrohr = false;
		this.interactionRoboter = false;
		this.interactionRoboterAktivieren = false;
		this.interactionRoboterDeaktivieren = false;
		this.interactionBindemittel = false;
		this.interactionBesen = false;
		this.interactionPumpe = false;
		this.interactionBleibehaelter = false;
		this.interactionAtemschutz = false;
		this.interactionSchutzanzug = false;
		this.interactionGeigerzaehler = false;
		this.interactionFeuerloescher = false;
		this.interactionComputer = false;
		this.interactionMarkierung = false;
		this.interactionLochMarkierung = false;
		this.interactionDruckluefter = false;
		this.interactionStechuhr = false;
	}

	/// <summary>
	/// Shows GameGlobals.playerDamage as 25 fields worth 4 percent each, where the field at the
	/// boundary is greyed in proportion to the leftover damage. If videoCaptureHideHud is set, the
	/// whole bar is hidden and nothing else is done.
	/// </summary>
	private void drawEnergyBar()
	{
		if (this.mainGame.GetComponent<MainGame>().videoCaptureHideHud)
		{
			this.energybarBg.active = false;
			this.energybarRahmen.active = false;
			int i = 0;
			while (i < 25)
			{
				this.energybarFelder[i].active = false;
				i++;
			}
			return;
		}
		// Each frame, visibility is first synced to energybarActive and every field's _TintColor
		// is reset to white. This clears the grey left over from the previous frame's partial
		// field before a new one is chosen.
		this.energybarBg.active = this.energybarActive;
		this.energybarRahmen.active = this.energybarActive;
		int j = 0;
		while (j < 25)
		{
			this.energybarFelder[j].active = this.energybarActive;
			((Component)this.energybarFelderRenderer[j].transform).renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, 1f));
			j++;
		}
		if (!this.energybarActive)
		{
			return;
		}
		// Zero damage shows the frame and background with no fields at all.
		if (GameGlobals.playerDamage == 0f)
		{
			int k = 0;
			while (k < 25)
			{
				this.energybarFelder[k].active = false;
				k++;
			}
			return;
		}
		// Damage at or above 1 is clamped by writing 1 back into GameGlobals.playerDamage, so this
		// method also changes shared game state. All 25 fields are then lit.
		if (GameGlobals.playerDamage >= 1f)
		{
			GameGlobals.playerDamage = 1f;
			int l = 0;
			while (l < 25)
			{
				this.energybarFelder[l].active = true;
				l++;
			}
			return;
		}
		// Worked example with damage 0.37: num = 37, num2 = (int)(37/4) = 9, so fields 0 to 8 are
		// lit and fields 9 to 24 are hidden. Any damage below 1 keeps num2 at 24 or less, so the
		// index stays in range.
		float num = GameGlobals.playerDamage * 100f;
		int num2 = (int)(num / 4f);
		int m = 0;
		while (m < num2)
		{
			this.energybarFelder[m].active = true;
			m++;
		}
		int n = num2;
		while (n < 25)
		{
			this.energybarFelder[n].active = false;
			n++;
		}
		// The remainder left after the whole fields, divided by 4, gives the grey level of the
		// boundary field. In the 0.37 example, (37 - 36) / 4 = 0.25, so field 9 is tinted (0.25,
		// 0.25, 0.25) and switched back on.
		float num3 = num - (float)(num2 * 4);
		num3 /= 4f;
		((Component)this.energybarFelderRenderer[num2].transform).renderer.material.SetColor("_TintColor", new Color(num3, num3, num3, 1f));
		this.energybarFelder[num2].active = true;
	}

	/// <summary>
	/// Shows the sprite in a slot at the current x cursor. The y and z values are fixed, so every
	/// button in a row sits at the same height and depth. The caller moves buttonStartPos between
	/// calls.
	/// </summary>
	private void draw_button(int button_id)
	{
		this.ctrlButtons[button_id].active = true;
		this.ctrlButtons[button_id].transform.localPosition = new Vector3(this.buttonStartPos, -0.0295f, -0.06f);
	}

	/// <summary>
	/// Takes the even "aus" slot of a pair. When onoff is true it shows the odd "an" slot next to
	/// it instead. For example, with blaulicht_aus = 8 and an active light, slot 9 is shown. Only
	/// the chosen slot is touched; LateUpdate has already hidden the other one.
	/// </summary>
	private void draw_button_onoff(int button_id, bool onoff)
	{
		if (onoff)
		{
			button_id++;
		}
		this.ctrlButtons[button_id].active = true;
		this.ctrlButtons[button_id].transform.localPosition = new Vector3(this.buttonStartPos, -0.0295f, -0.06f);
	}

	/// <summary>
	/// Draws the six buttons every vehicle shares, moving the cursor 0.005 left before each one
	/// after the first. The leave button is drawn only when exitVehiclePossible is true, but the
	/// cursor is not moved to fill its place, so the light buttons keep their positions and the
	/// first slot simply stays empty. From a start of 0.025, the last button lands at 0.0.
	/// </summary>
	private void draw_car_std_buttons(FahrzeugBeleuchtung lightStatus, VehicleController vehicleController)
	{
		if (vehicleController.exitVehiclePossible)
		{
			this.draw_button(this.fahrzeug_verlassen);
		}
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button_onoff(this.scheinwerfer_aus, lightStatus.scheinwerferActive);
		this.buttonStartPos -= this.buttonXAdd;
		// The left and right indicator buttons show "an" only during the true phase of
		// blinkTaktStatusBlinker, whether their own indicator or the hazard light is on. The
		// hazard button itself shows "an" during the false phase, so with hazards on the icons
		// alternate.
		this.draw_button_onoff(this.blinker_links_aus, (lightStatus.blinkerLinksActive && lightStatus.blinkTaktStatusBlinker) || (lightStatus.warnblinklichtActive && lightStatus.blinkTaktStatusBlinker));
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button_onoff(this.warnblinker_aus, lightStatus.warnblinklichtActive && !lightStatus.blinkTaktStatusBlinker);
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button_onoff(this.blinker_rechts_aus, (lightStatus.blinkerRechtsActive && lightStatus.blinkTaktStatusBlinker) || (lightStatus.warnblinklichtActive && lightStatus.blinkTaktStatusBlinker));
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button_onoff(this.blaulicht_aus, lightStatus.blaulichtActive);
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button_onoff(this.martinshorn_aus, lightStatus.martinshornActive);
	}

	/// <summary>
	/// Lays out the control row for the vehicle given by GameGlobals.player_vehicle, starting at
	/// 0.025 and moving 0.005 left per button. The values 0 and 3 to 10 each have their own block;
	/// any other value draws nothing. Throughout, a blinking button comes from passing
	/// blinkTaktStatusBlinker as the on/off state, while a mode that is plainly off or fully on
	/// passes false or true.
	/// </summary>
	private void carInsideButtons()
	{
		if (GameGlobals.player_vehicle == 0)
		{
			FahrzeugBeleuchtung lightStatus = this.lightStatusFlorian1;
			VehicleControllerELF vehicleController = this.vehicleControllerFlorian1;
			this.draw_car_std_buttons(lightStatus, vehicleController);
			// Only this vehicle adds a button for the interactionLochMarkierung flag. The
			// loch_markierung slot is the same slot 94 that markierung_setzen uses.
			if (this.interactionLochMarkierung)
			{
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button(this.loch_markierung);
			}
		}
		if (GameGlobals.player_vehicle == 3)
		{
			FahrzeugBeleuchtung lightStatus2 = this.lightStatusFlorian4;
			VehicleControllerTlfEinfach vehicleController2 = this.vehicleControllerFlorian4;
			this.draw_car_std_buttons(lightStatus2, vehicleController2);
			this.buttonStartPos -= this.buttonXAdd;
			this.draw_button_onoff(this.dachscheinwerfer_aus, lightStatus2.dachscheinwerferActive);
		}
		if (GameGlobals.player_vehicle == 4)
		{
			FahrzeugBeleuchtung lightStatus3 = this.lightStatusFlorian5;
			VehicleControllerTlfFrontwerfer vehicleController3 = this.vehicleControllerFlorian5;
			// In modes other than 0 and 1, the row starts 0.0095 further right, almost two 0.005
			// steps, and four more buttons follow the usual ones.
			if (this.vehicleControllerFlorian5.angriffSystemMode != 0 && this.vehicleControllerFlorian5.angriffSystemMode != 1)
			{
				this.buttonStartPos += 0.0095f;
			}
			this.draw_car_std_buttons(lightStatus3, vehicleController3);
			this.buttonStartPos -= this.buttonXAdd;
			this.draw_button_onoff(this.dachscheinwerfer_aus, lightStatus3.dachscheinwerferActive);
			// In modes 0 and 1, only the flammen button is added, and only while leaving the
			// vehicle is possible. It blinks in mode 1 and shows "aus" in mode 0.
			if (this.vehicleControllerFlorian5.angriffSystemMode == 0 || this.vehicleControllerFlorian5.angriffSystemMode == 1)
			{
				if (vehicleController3.exitVehiclePossible)
				{
					this.buttonStartPos -= this.buttonXAdd;
					if (vehicleController3.angriffSystemMode == 1 && lightStatus3.blinkTaktStatusBlinker)
					{
						this.draw_button_onoff(this.flammen_aus, true);
					}
					else
					{
						this.draw_button_onoff(this.flammen_aus, false);
					}
				}
			}
			else
			{
				this.buttonStartPos -= this.buttonXAdd;
				// In the other modes the flammen button shows "an", except in mode 3, where it
				// blinks by showing "aus" during the false phase.
				if (vehicleController3.angriffSystemMode == 3 && !lightStatus3.blinkTaktStatusBlinker)
				{
					this.draw_button_onoff(this.flammen_aus, false);
				}
				else
				{
					this.draw_button_onoff(this.flammen_aus, true);
				}
				this.buttonStartPos -= this.buttonXAdd;
				// monitor_mode 0 shows "aus", modes 1 and 3 blink, and any other mode shows "an".
				// Only mode 2 switches the three following adjustment buttons to their "an" slots.
				if (vehicleController3.monitor_mode == 0)
				{
					this.draw_button_onoff(this.monitorwerfer_aus, false);
				}
				else if (vehicleController3.monitor_mode == 1 || vehicleController3.monitor_mode == 3)
				{
					this.draw_button_onoff(this.monitorwerfer_aus, lightStatus3.blinkTaktStatusBlinker);
				}
				else
				{
					this.draw_button_onoff(this.monitorwerfer_aus, true);
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController3.monitor_mode == 2)
				{
					this.draw_button(this.monitorwerfer_drehen_an);
				}
				else
				{
					this.draw_button(this.monitorwerfer_drehen_aus);
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController3.monitor_mode == 2)
				{
					this.draw_button(this.monitorwerfer_heben_senken_an);
				}
				else
				{
					this.draw_button(this.monitorwerfer_heben_senken_aus);
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController3.monitor_mode == 2)
				{
					this.draw_button(this.monitorwerfer_streuung_an);
				}
				else
				{
					this.draw_button(this.monitorwerfer_streuung_aus);
				}
			}
		}
		if (GameGlobals.player_vehicle == 5)
		{
			FahrzeugBeleuchtung lightStatus4 = this.lightStatusFlorian6;
			VehicleControllerTlfDachwerfer vehicleController4 = this.vehicleControllerFlorian6;
			// Follows the same layout rule as the Frontwerfer vehicle above: the row shifts 0.0095
			// right outside modes 0 and 1, and the flammen button works the same way.
			if (this.vehicleControllerFlorian6.angriffSystemMode != 0 && this.vehicleControllerFlorian6.angriffSystemMode != 1)
			{
				this.buttonStartPos += 0.0095f;
			}
			this.draw_car_std_buttons(lightStatus4, vehicleController4);
			this.buttonStartPos -= this.buttonXAdd;
			this.draw_button_onoff(this.dachscheinwerfer_aus, lightStatus4.dachscheinwerferActive);
			if (this.vehicleControllerFlorian6.angriffSystemMode == 0 || this.vehicleControllerFlorian6.angriffSystemMode == 1)
			{
				if (vehicleController4.exitVehiclePossible)
				{
					this.buttonStartPos -= this.buttonXAdd;
					if (vehicleController4.angriffSystemMode == 1 && lightStatus4.blinkTaktStatusBlinker)
					{
						this.draw_button_onoff(this.flammen_aus, true);
					}
					else
					{
						this.draw_button_onoff(this.flammen_aus, false);
					}
				}
			}
			else
			{
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController4.angriffSystemMode == 3 && !lightStatus4.blinkTaktStatusBlinker)
				{
					this.draw_button_onoff(this.flammen_aus, false);
				}
				else
				{
					this.draw_button_onoff(this.flammen_aus, true);
				}
				this.buttonStartPos -= this.buttonXAdd;
				// dachwerfer_mode 0 shows "aus", 1 shows "an" and anything else blinks. Only in
				// mode 1 are the swivel and tilt buttons shown in their "an" slots.
				if (vehicleController4.dachwerfer_mode == 0)
				{
					this.draw_button_onoff(this.darfwerfer_gross_aus, false);
				}
				else if (vehicleController4.dachwerfer_mode == 1)
				{
					this.draw_button_onoff(this.darfwerfer_gross_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.darfwerfer_gross_aus, lightStatus4.blinkTaktStatusBlinker);
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController4.dachwerfer_mode == 1)
				{
					this.draw_button(this.darfwerfer_gross_schwenken_an);
				}
				else
				{
					this.draw_button(this.darfwerfer_gross_schwenken_aus);
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController4.dachwerfer_mode == 1)
				{
					this.draw_button(this.darfwerfer_gross_kippen_an);
				}
				else
				{
					this.draw_button(this.darfwerfer_gross_kippen_aus);
				}
			}
		}
		if (GameGlobals.player_vehicle == 6)
		{
			FahrzeugBeleuchtung lightStatus5 = this.lightStatusFlorian7;
			VehicleControllerEMF vehicleController5 = this.vehicleControllerFlorian7;
			this.draw_car_std_buttons(lightStatus5, vehicleController5);
			this.buttonStartPos -= this.buttonXAdd;
			this.draw_button_onoff(this.dachscheinwerfer_aus, lightStatus5.dachscheinwerferActive);
		}
		if (GameGlobals.player_vehicle == 7)
		{
			FahrzeugBeleuchtung lightStatus6 = this.lightStatusFlorian8;
			VehicleControllerWechsellader vehicleController6 = this.vehicleControllerFlorian8;
			this.draw_car_std_buttons(lightStatus6, vehicleController6);
			// For containerMode 0 to 2, the container button appears only while leaving the
			// vehicle is possible. It shows "aus" in mode 0 and blinks in modes 1 and 2. From mode
			// 3 upward it is always shown, "aus" in mode 3 and blinking above that.
			if (vehicleController6.containerMode < 3)
			{
				if (vehicleController6.exitVehiclePossible)
				{
					this.buttonStartPos -= this.buttonXAdd;
					if (vehicleController6.containerMode == 0)
					{
						this.draw_button_onoff(this.container_abladen_aus, false);
					}
					else
					{
						this.draw_button_onoff(this.container_abladen_aus, lightStatus6.blinkTaktStatusBlinker);
					}
				}
			}
			else
			{
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController6.containerMode == 3)
				{
					this.draw_button_onoff(this.container_abladen_aus, false);
				}
				else
				{
					this.draw_button_onoff(this.container_abladen_aus, lightStatus6.blinkTaktStatusBlinker);
				}
			}
		}
		if (GameGlobals.player_vehicle == 8)
		{
			FahrzeugBeleuchtung lightStatus7 = this.lightStatusFlorian9;
			VehicleControllerDrehleiter vehicleController7 = this.vehicleControllerFlorian9;
			this.draw_car_std_buttons(lightStatus7, vehicleController7);
			// Below mode 5, the standbeine button needs exitVehiclePossible. It shows "aus" in
			// mode 0 and blinks otherwise. Mode 5 always shows it "an" and adds the three ladder
			// buttons, each one 0.005 further left.
			if (vehicleController7.angriffSystemMode < 5 && vehicleController7.exitVehiclePossible)
			{
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController7.angriffSystemMode == 0)
				{
					this.draw_button_onoff(this.standbeine_aus, false);
				}
				else
				{
					this.draw_button_onoff(this.standbeine_aus, lightStatus7.blinkTaktStatusBlinker);
				}
			}
			if (vehicleController7.angriffSystemMode == 5)
			{
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController7.angriffSystemMode == 5)
				{
					this.draw_button_onoff(this.standbeine_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.standbeine_aus, lightStatus7.blinkTaktStatusBlinker);
				}
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button(this.drehleiter_schwenken);
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button(this.drehleiter_hoch_runter);
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button(this.drehleiter_ein_ausfahren);
			}
		}
		if (GameGlobals.player_vehicle == 9)
		{
			FahrzeugBeleuchtung lightStatus8 = this.lightStatusFlorian10;
			VehicleControllerPanther7 vehicleController8 = this.vehicleControllerFlorian10;
			// Modes 0 and 1 use the standard row plus roof light, nozzles and the rosenbauer
			// button. The rosenbauer button appears only while leaving is possible and blinks
			// unless the mode is 0.
			if (vehicleController8.angriffSystemMode <= 1)
			{
				this.draw_car_std_buttons(lightStatus8, vehicleController8);
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button_onoff(this.dachscheinwerfer_aus, lightStatus8.dachscheinwerferActive);
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button_onoff(this.bodenduesen_aus, vehicleController8.bodenduesenActive);
				if (vehicleController8.exitVehiclePossible)
				{
					this.buttonStartPos -= this.buttonXAdd;
					if (vehicleController8.angriffSystemMode == 0)
					{
						this.draw_button_onoff(this.rosenbauer_aus, false);
					}
					else
					{
						this.draw_button_onoff(this.rosenbauer_aus, lightStatus8.blinkTaktStatusBlinker);
					}
				}
			}
			else
			{
				// From mode 2 upward the standard row is skipped. The leave button is drawn
				// directly at the start position, and the light buttons are left out of this row.
				if (vehicleController8.exitVehiclePossible)
				{
					this.draw_button(this.fahrzeug_verlassen);
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController8.angriffSystemMode == 2)
				{
					this.draw_button_onoff(this.rosenbauer_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.rosenbauer_aus, lightStatus8.blinkTaktStatusBlinker);
				}
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button_onoff(this.dachscheinwerfer_aus, lightStatus8.dachscheinwerferActive);
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button_onoff(this.bodenduesen_aus, vehicleController8.bodenduesenActive);
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController8.monitorMode == 0)
				{
					this.draw_button_onoff(this.monitorwerfer_aus, false);
				}
				else if (vehicleController8.monitorMode == 2)
				{
					this.draw_button_onoff(this.monitorwerfer_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.monitorwerfer_aus, lightStatus8.blinkTaktStatusBlinker);
				}
				// While the lichtmast controls are active, the monitor and dachwerfer adjustment
				// buttons are left out, and the four lichtmast buttons are added at the end of the
				// row instead.
				if (!vehicleController8.lichtmastControllsActive)
				{
					// Each adjustment button moves the cursor only when it is drawn, so this part
					// of the row gets shorter in lower modes.
					if (vehicleController8.monitorMode >= 2)
					{
						this.buttonStartPos -= this.buttonXAdd;
						this.draw_button_onoff(this.monitorwerfer_drehen_aus, true);
					}
					if (vehicleController8.monitorMode >= 2)
					{
						this.buttonStartPos -= this.buttonXAdd;
						this.draw_button_onoff(this.monitorwerfer_heben_senken_aus, true);
					}
					if (vehicleController8.monitorMode >= 2)
					{
						this.buttonStartPos -= this.buttonXAdd;
						this.draw_button_onoff(this.monitorwerfer_streuung_aus, true);
					}
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController8.dachwerfer_mode == 0)
				{
					this.draw_button_onoff(this.darfwerfer_gross_aus, false);
				}
				else if (vehicleController8.dachwerfer_mode == 1)
				{
					this.draw_button_onoff(this.darfwerfer_gross_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.darfwerfer_gross_aus, lightStatus8.blinkTaktStatusBlinker);
				}
				if (!vehicleController8.lichtmastControllsActive)
				{
					if (vehicleController8.dachwerfer_mode >= 1)
					{
						this.buttonStartPos -= this.buttonXAdd;
						this.draw_button_onoff(this.darfwerfer_gross_schwenken_aus, true);
					}
					if (vehicleController8.dachwerfer_mode >= 1)
					{
						this.buttonStartPos -= this.buttonXAdd;
						this.draw_button_onoff(this.darfwerfer_gross_kippen_aus, true);
					}
				}
				this.buttonStartPos -= this.buttonXAdd;
				// lichtmastMode 0 shows "aus", 2 shows "an", and any other value blinks.
				if (vehicleController8.lichtmastMode == 0)
				{
					this.draw_button_onoff(this.lichtmast_aus, false);
				}
				else if (vehicleController8.lichtmastMode == 2)
				{
					this.draw_button_onoff(this.lichtmast_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.lichtmast_aus, lightStatus8.blinkTaktStatusBlinker);
				}
				if (vehicleController8.lichtmastControllsActive)
				{
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.lichtmast_licht_aus, vehicleController8.lichtmastLightsActive);
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.lichtmast_hoch_runter_aus, vehicleController8.lichtmastMotionActive);
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.lichtmast_links_rechts_aus, vehicleController8.lichtmastRotationActive);
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.lichtmast_kippen_aus, vehicleController8.lichtmastKopfMotionActive);
				}
			}
		}
		if (GameGlobals.player_vehicle == 10)
		{
			FahrzeugBeleuchtung lightStatus9 = this.lightStatusFlorian11;
			VehicleControllerPanther vehicleController9 = this.vehicleControllerFlorian11;
			// This vehicle follows the same split as vehicle 9 at mode 1. Above mode 1 it adds the
			// cobraarm button, which blinks while armMoves is true, and a second, small werfer
			// group driven by werferKleinMode.
			if (vehicleController9.angriffSystemMode <= 1)
			{
				this.draw_car_std_buttons(lightStatus9, vehicleController9);
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button_onoff(this.dachscheinwerfer_aus, lightStatus9.dachscheinwerferActive);
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button_onoff(this.bodenduesen_aus, vehicleController9.bodenduesenActive);
				if (vehicleController9.exitVehiclePossible)
				{
					this.buttonStartPos -= this.buttonXAdd;
					if (vehicleController9.angriffSystemMode == 0)
					{
						this.draw_button_onoff(this.rosenbauer_aus, false);
					}
					else
					{
						this.draw_button_onoff(this.rosenbauer_aus, lightStatus9.blinkTaktStatusBlinker);
					}
				}
			}
			else
			{
				if (vehicleController9.exitVehiclePossible)
				{
					this.draw_button(this.fahrzeug_verlassen);
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController9.angriffSystemMode == 2)
				{
					this.draw_button_onoff(this.rosenbauer_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.rosenbauer_aus, lightStatus9.blinkTaktStatusBlinker);
				}
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button_onoff(this.dachscheinwerfer_aus, lightStatus9.dachscheinwerferActive);
				this.buttonStartPos -= this.buttonXAdd;
				this.draw_button_onoff(this.bodenduesen_aus, vehicleController9.bodenduesenActive);
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController9.armMoves)
				{
					this.draw_button_onoff(this.cobraarm_aus_einfahren_aus, lightStatus9.blinkTaktStatusBlinker);
				}
				else
				{
					this.draw_button_onoff(this.cobraarm_aus_einfahren_aus, false);
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController9.monitorMode == 0)
				{
					this.draw_button_onoff(this.monitorwerfer_aus, false);
				}
				else if (vehicleController9.monitorMode == 2)
				{
					this.draw_button_onoff(this.monitorwerfer_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.monitorwerfer_aus, lightStatus9.blinkTaktStatusBlinker);
				}
				if (vehicleController9.monitorMode >= 2)
				{
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.monitorwerfer_drehen_aus, true);
				}
				if (vehicleController9.monitorMode >= 2)
				{
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.monitorwerfer_heben_senken_aus, true);
				}
				if (vehicleController9.monitorMode >= 2)
				{
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.monitorwerfer_streuung_aus, true);
				}
				this.buttonStartPos -= this.buttonXAdd;
				// werferGrossMode and werferKleinMode each use 0 for "aus", 1 for "an" and any
				// other value for blinking. Their swivel and tilt buttons appear from mode 1
				// upward.
				if (vehicleController9.werferGrossMode == 0)
				{
					this.draw_button_onoff(this.darfwerfer_gross_aus, false);
				}
				else if (vehicleController9.werferGrossMode == 1)
				{
					this.draw_button_onoff(this.darfwerfer_gross_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.darfwerfer_gross_aus, lightStatus9.blinkTaktStatusBlinker);
				}
				if (vehicleController9.werferGrossMode >= 1)
				{
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.darfwerfer_gross_schwenken_aus, true);
				}
				if (vehicleController9.werferGrossMode >= 1)
				{
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.darfwerfer_gross_kippen_aus, true);
				}
				this.buttonStartPos -= this.buttonXAdd;
				if (vehicleController9.werferKleinMode == 0)
				{
					this.draw_button_onoff(this.darfwerfer_klein_aus, false);
				}
				else if (vehicleController9.werferKleinMode == 1)
				{
					this.draw_button_onoff(this.darfwerfer_klein_aus, true);
				}
				else
				{
					this.draw_button_onoff(this.darfwerfer_klein_aus, lightStatus9.blinkTaktStatusBlinker);
				}
				if (vehicleController9.werferKleinMode >= 1)
				{
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.darfwerfer_klein_schwenken_aus, true);
				}
				if (vehicleController9.werferKleinMode >= 1)
				{
					this.buttonStartPos -= this.buttonXAdd;
					this.draw_button_onoff(this.darfwerfer_klein_kippen_aus, true);
				}
			}
		}
	}

	/// <summary>
	/// Lays out the robot row from 0.025 leftward: headlight, then three arm buttons. The headlight
	/// state is read from RoboterControl on every call. scheinwerfer_aus is never assigned, so it
	/// keeps its default 0 and this pair uses slots 0 and 1.
	/// </summary>
	private void roboterButtons()
	{
		this.draw_button_onoff(this.scheinwerfer_aus, this.abcRoboter.GetComponent<RoboterControl>().scheinwerferStatus);
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button(this.roboter_arm_drehen);
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button(this.roboter_arm1_kippen);
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button(this.roboter_arm2_kippen);
		this.buttonStartPos -= this.buttonXAdd;
		// The load/unload button is placed at the left-hand start position -0.0585, apart from the
		// row that runs from the right.
		if (this.interactionRoboter)
		{
			this.buttonStartPos = -0.0585f;
			this.draw_button(this.roboter_ein_ausladen);
			this.buttonStartPos += this.buttonXAdd;
		}
	}

	/// <summary>
	/// Shows one icon per barrel: "an" when fassStatus is true and "aus" otherwise. Slots from
	/// fassCount up to MAX_FAESSER are hidden. fassCount must not exceed 5 or the arrays are
	/// indexed out of range. When the display is inactive, only the first fassCount pairs are
	/// hidden.
	/// </summary>
	private void drawFassAnzeige()
	{
		if (!this.fassanzeigeActive)
		{
			int i = 0;
			while (i < this.fassCount)
			{
				this.fassButtonAus[i].active = false;
				this.fassButtonAn[i].active = false;
				i++;
			}
		}
		else
		{
			int j = 0;
			while (j < this.fassCount)
			{
				this.fassButtonAn[j].active = this.fassStatus[j];
				this.fassButtonAus[j].active = !this.fassStatus[j];
				j++;
			}
			int k = this.fassCount;
			while (k < this.MAX_FAESSER)
			{
				this.fassButtonAus[k].active = false;
				this.fassButtonAn[k].active = false;
				k++;
			}
		}
	}

	/// <summary>
	/// Lays out the on-foot buttons from -0.0585, moving the cursor 0.005 right for each one drawn.
	/// There are six independent if/else-if chains, and each chain draws at most one button: the
	/// first true flag in its order wins. For example, with both interactionFahrzeugBetreten and
	/// interactionTankstelleWasser set, only the fahrzeug_betreten button appears. At most six
	/// buttons can appear.
	/// </summary>
	private void interactionButtons()
	{
		this.buttonStartPos = -0.0585f;
		if (this.interactionFahrzeugBetreten)
		{
			this.draw_button(this.fahrzeug_betreten);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionTankstelleWasser)
		{
			this.draw_button(this.wasser_tanken);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionTankstelleKraftstoff)
		{
			this.draw_button(this.kraftstoff_tanken);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionRolltorOeffnen)
		{
			this.draw_button(this.rolltor_hoch);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionRolltorSchliessen)
		{
			this.draw_button(this.rolltor_runter);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionRollklappeOeffnen)
		{
			this.draw_button(this.rollklappe_hoch);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionRollklappeSchliessen)
		{
			this.draw_button(this.rollklappe_runter);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionContainerHeckklappeOeffnen)
		{
			this.draw_button(this.container_heckklappe_oeffnen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionContainerHeckklappeSchliessen)
		{
			this.draw_button(this.container_heckklappe_schliessen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionHecktuereOeffnen)
		{
			this.draw_button(this.hecktuere_oeffnen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionHecktuereSchliessen)
		{
			this.draw_button(this.hecktuere_schliessen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionSchiebetuereOeffnen)
		{
			this.draw_button(this.schiebetuere_oeffnen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionSchiebetuereSchliessen)
		{
			this.draw_button(this.schiebetuere_schliessen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionSchlafen)
		{
			this.draw_button(this.schlafen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionUebungStarten)
		{
			this.draw_button(this.uebung_starten);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionBleibehaelter)
		{
			this.draw_button(this.bleibehaelter_nehmen_weglegen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionMarkierung)
		{
			this.draw_button(this.markierung_setzen);
			this.buttonStartPos += this.buttonXAdd;
		}
		if (this.interactionHand)
		{
			this.draw_button(this.hand_aktion);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionPersonBergen)
		{
			this.draw_button(this.person_bergen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionWerkzeug)
		{
			this.draw_button(this.werkzeug);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionHohlstrahlrohr)
		{
			this.draw_button(this.hohlstrahlrohr_nehmen_weglegen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionBindemittel)
		{
			this.draw_button(this.bindemittel_nehmen_wegnehmen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionPumpe)
		{
			this.draw_button(this.pumpe_nehmen_weglegen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionAtemschutz)
		{
			this.draw_button(this.atemschutz);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionFeuerloescher)
		{
			// The extinguisher flag reuses the uebung_starten slot, and the Schutzanzug flag
			// reuses the atemschutz slot. Each shows the same sprite as the flag that owns that
			// slot.
			this.draw_button(this.uebung_starten);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionSchutzanzug)
		{
			this.draw_button(this.atemschutz);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionComputer)
		{
			this.draw_button(this.computer_benutzten);
			this.buttonStartPos += this.buttonXAdd;
		}
		if (this.interactionBesen)
		{
			this.draw_button(this.besen_nehmen_weglegen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionGeigerzaehler)
		{
			this.draw_button(this.geigerzaehler_nehmen_weglegen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionBleibehaelter)
		{
			this.draw_button(this.bleibehaelter_nehmen_weglegen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionDruckluefter)
		{
			this.draw_button(this.druckluefter_nehmen_weglegen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionStechuhr)
		{
			this.draw_button(this.stechuhr);
			this.buttonStartPos += this.buttonXAdd;
		}
		if (this.interactionAbsperrhut)
		{
			this.draw_button(this.absperrhut_nehmen_weglegen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionRoboter)
		{
			this.draw_button(this.roboter_ein_ausladen);
			this.buttonStartPos += this.buttonXAdd;
		}
		if (this.interactionLeiterBetreten)
		{
			this.draw_button(this.leiter_betreten);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionKlappeOeffnen)
		{
			this.draw_button(this.klappe_oeffnen);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionKlappeSchliessen)
		{
			this.draw_button(this.klappe_schliessen);
			this.buttonStartPos += this.buttonXAdd;
		}
		if (this.interactionRoboterAktivieren)
		{
			this.draw_button(this.roboter_an);
			this.buttonStartPos += this.buttonXAdd;
		}
		else if (this.interactionRoboterDeaktivieren)
		{
			this.draw_button(this.roboter_aus);
			this.buttonStartPos += this.buttonXAdd;
		}
	}

	/// <summary>
	/// On the ladder, only the leave button and the rescue button are possible, and both are laid
	/// out from the left start position.
	/// </summary>
	private void interactionButtonsModeLeiter()
	{
		this.buttonStartPos = -0.0585f;
		if (this.interactionLeiterVerlassen)
		{
			this.draw_button(this.leiter_verlassen);
			this.buttonStartPos += this.buttonXAdd;
		}
		if (this.interactionPersonBergen)
		{
			this.draw_button(this.person_bergen);
			this.buttonStartPos += this.buttonXAdd;
		}
	}

	/// <summary>
	/// In the basket, the interaction buttons run rightward from -0.0585. The cursor is then reset
	/// to 0.025 so the three ladder control buttons run leftward from the right, the same positions
	/// vehicle 8 uses in mode 5.
	/// </summary>
	private void interactionButtonsImKorb()
	{
		this.buttonStartPos = -0.0585f;
		if (this.interactionLeiterBetreten)
		{
			this.draw_button(this.leiter_betreten);
			this.buttonStartPos += this.buttonXAdd;
		}
		if (this.interactionPersonBergen)
		{
			this.draw_button(this.person_bergen);
			this.buttonStartPos += this.buttonXAdd;
		}
		if (this.interactionKorbAussteigen)
		{
			this.draw_button(this.korb_verlassen);
			this.buttonStartPos += this.buttonXAdd;
		}
		this.buttonStartPos = 0.024999999f;
		this.draw_button(this.drehleiter_schwenken);
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button(this.drehleiter_hoch_runter);
		this.buttonStartPos -= this.buttonXAdd;
		this.draw_button(this.drehleiter_ein_ausfahren);
	}

	/// <summary>
	/// The F1 icon shows its "an" variant while the help box is open and its "aus" variant
	/// otherwise, and is hidden when showF1Button is false. The F5 to F8 icons follow their two
	/// flags directly, so both variants, one or neither can be visible.
	/// </summary>
	private void displayFButtons()
	{
		if (this.showF1Button)
		{
			if (this.helpBoxActive)
			{
				this.icon_f1_an.active = true;
				this.icon_f1_aus.active = false;
			}
			else
			{
				this.icon_f1_an.active = false;
				this.icon_f1_aus.active = true;
			}
		}
		else
		{
			this.icon_f1_an.active = false;
			this.icon_f1_aus.active = false;
		}
		this.icon_f5_an.active = this.showF5ButtonOn;
		this.icon_f5_aus.active = this.showF5ButtonOff;
		this.icon_f6_an.active = this.showF6ButtonOn;
		this.icon_f6_aus.active = this.showF6ButtonOff;
		this.icon_f7_an.active = this.showF7ButtonOn;
		this.icon_f7_aus.active = this.showF7ButtonOff;
		this.icon_f8_an.active = this.showF8ButtonOn;
		this.icon_f8_aus.active = this.showF8ButtonOff;
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame, so the flags other scripts set during
	/// Update are read here and then cleared. Buttons are hidden first so that only the current
	/// layout stays visible. Each mode method relies on buttonStartPos being reset to 0.025 here or
	/// setting its own start.
	/// </summary>
	private void LateUpdate()
	{
		for (int i = 0; i < this.MAX_BUTTONS; i++)
		{
			this.ctrlButtons[i].active = false;
		}
		this.buttonStartPos = 0.024999999f;
		if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN)
		{
			this.carInsideButtons();
		}
		else if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.ROBOTER)
		{
			this.roboterButtons();
		}
		else if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN)
		{
			this.interactionButtons();
		}
		else if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.AUF_LEITER)
		{
			this.interactionButtonsModeLeiter();
		}
		else if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.IM_KORB)
		{
			this.interactionButtonsImKorb();
		}
		// displayFButtons runs before the help toggle at the end of this method, so an F1 press
		// changes the icon one frame later.
		this.displayFButtons();
		this.clearOutputFlags();
		this.drawEnergyBar();
		this.drawFassAnzeige();
		// The vitality bar is drawn only while the HUD is not hidden for video capture. The
		// progress bar below has no such check.
		if (!this.mainGame.GetComponent<MainGame>().videoCaptureHideHud)
		{
			this.vitalityFrame.active = this.showVitalityBar;
			this.vitalityBar.active = this.showVitalityBar;
			if (this.showVitalityBar)
			{
				// The tiny 1E-06 keeps the x scale from ever being exactly zero. The colour uses
				// progressBarColor as four stops across three segments of width 0.33, so that
				// array needs at least four entries. For example, vitality 0.5 falls in the second
				// segment with t = (0.5 - 0.33) * 3 = 0.51.
				this.vitalityBar.transform.localScale = new Vector3(GameGlobals.playerVitality + 1E-06f, 1f, 1f);
				float r;
				float g;
				float b;
				if (GameGlobals.playerVitality <= 0.33f)
				{
					r = Mathf.Lerp(this.progressBarColor[0].r, this.progressBarColor[1].r, GameGlobals.playerVitality * 3f);
					g = Mathf.Lerp(this.progressBarColor[0].g, this.progressBarColor[1].g, GameGlobals.playerVitality * 3f);
					b = Mathf.Lerp(this.progressBarColor[0].b, this.progressBarColor[1].b, GameGlobals.playerVitality * 3f);
				}
				else if (GameGlobals.playerVitality <= 0.66f)
				{
					r = Mathf.Lerp(this.progressBarColor[1].r, this.progressBarColor[2].r, (GameGlobals.playerVitality - 0.33f) * 3f);
					g = Mathf.Lerp(this.progressBarColor[1].g, this.progressBarColor[2].g, (GameGlobals.playerVitality - 0.33f) * 3f);
					b = Mathf.Lerp(this.progressBarColor[1].b, this.progressBarColor[2].b, (GameGlobals.playerVitality - 0.33f) * 3f);
				}
				else
				{
					r = Mathf.Lerp(this.progressBarColor[2].r, this.progressBarColor[3].r, (GameGlobals.playerVitality - 0.66f) * 3f);
					g = Mathf.Lerp(this.progressBarColor[2].g, this.progressBarColor[3].g, (GameGlobals.playerVitality - 0.66f) * 3f);
					b = Mathf.Lerp(this.progressBarColor[2].b, this.progressBarColor[3].b, (GameGlobals.playerVitality - 0.66f) * 3f);
				}
				this.vitalityBar.renderer.materials[0].SetColor("_Color", new Color(r, g, b));
			}
		}
		else
		{
			this.vitalityFrame.active = false;
			this.vitalityBar.active = false;
		}
		this.progressFrame.active = this.showProgressBar;
		this.progressBar.active = this.showProgressBar;
		if (this.showProgressBar)
		{
			// Uses the same scale and four-stop colour scheme as the vitality bar, driven by
			// progressValue.
			this.progressBar.transform.localScale = new Vector3(this.progressValue + 1E-06f, 1f, 1f);
			float r2;
			float g2;
			float b2;
			if (this.progressValue <= 0.33f)
			{
				r2 = Mathf.Lerp(this.progressBarColor[0].r, this.progressBarColor[1].r, this.progressValue * 3f);
				g2 = Mathf.Lerp(this.progressBarColor[0].g, this.progressBarColor[1].g, this.progressValue * 3f);
				b2 = Mathf.Lerp(this.progressBarColor[0].b, this.progressBarColor[1].b, this.progressValue * 3f);
			}
			else if (this.progressValue <= 0.66f)
			{
				r2 = Mathf.Lerp(this.progressBarColor[1].r, this.progressBarColor[2].r, (this.progressValue - 0.33f) * 3f);
				g2 = Mathf.Lerp(this.progressBarColor[1].g, this.progressBarColor[2].g, (this.progressValue - 0.33f) * 3f);
				b2 = Mathf.Lerp(this.progressBarColor[1].b, this.progressBarColor[2].b, (this.progressValue - 0.33f) * 3f);
			}
			else
			{
				r2 = Mathf.Lerp(this.progressBarColor[2].r, this.progressBarColor[3].r, (this.progressValue - 0.66f) * 3f);
				g2 = Mathf.Lerp(this.progressBarColor[2].g, this.progressBarColor[3].g, (this.progressValue - 0.66f) * 3f);
				b2 = Mathf.Lerp(this.progressBarColor[2].b, this.progressBarColor[3].b, (this.progressValue - 0.66f) * 3f);
			}
			this.progressBar.renderer.materials[0].SetColor("_Color", new Color(r2, g2, b2));
		}
		this.tacho.active = this.tachoActive;
		this.nadelTacho.active = this.tachoActive;
		this.tankanzeige.active = this.tankanzeigeActive;
		this.nadelTank.active = this.tankanzeigeActive;
		// The water gauge is visible if either of its two flags is set. The needle code below
		// prefers wasserstandanzeigeActive.
		this.wassertankanzeige.active = (this.wasserstandanzeigeActive || this.wasserstandanzeigeTankenActive);
		this.nadelWassertank.active = (this.wasserstandanzeigeActive || this.wasserstandanzeigeTankenActive);
		this.loeschmittelanzeige.active = this.loeschmittelanzeigeActive;
		this.nadelLoeschmittel.active = this.loeschmittelanzeigeActive;
		this.atemluftanzeige.active = this.atemluftanzeigeActive;
		this.nadelAtemluft.active = this.atemluftanzeigeActive;
		float z;
		if (this.tachoActive)
		{
			// The needle goes from -145 degrees when stopped to +70 degrees at max_Speed. For
			// example, half of max_Speed gives -145 + 0.5 * 215 = -37.5. Reverse speed is made
			// positive with Abs, so it moves the needle the same way.
			float num = Mathf.Abs(GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].GetComponent<VehicleController>().currentSpeed);
			float max_Speed = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].GetComponent<VehicleController>().max_Speed;
			z = -145f + num / max_Speed * 215f;
			this.nadelTacho.transform.localEulerAngles = new Vector3(0f, 0f, z);
		}
		if (this.tankanzeigeActive)
		{
			float fahrzeugTankstand = GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle];
			float fahrzeugTankstandMax = GameGlobals.fahrzeugTankstandMax[GameGlobals.player_vehicle];
			// The level gauges use a scale from -78 degrees when empty to +77 degrees when full.
			// For example, a half-full tank gives -78 + 0.5 * 155 = -0.5.
			z = -78f + fahrzeugTankstand / fahrzeugTankstandMax * 155f;
			this.nadelTank.transform.localEulerAngles = new Vector3(0f, 0f, z);
		}
		if (this.wasserstandanzeigeActive)
		{
			// While driving, the gauge reads the player's vehicle tank. In any other mode it reads
			// the tank of the vehicle in GameGlobals.hohlstrahlrohrVehicle.
			if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN)
			{
				float num2 = GameGlobals.wasserfuellstand[GameGlobals.player_vehicle];
				float num3 = GameGlobals.wasserfuellstandMax[GameGlobals.player_vehicle];
				z = -78f + num2 / num3 * 155f;
				this.nadelWassertank.transform.localEulerAngles = new Vector3(0f, 0f, z);
			}
			else
			{
				float num4 = GameGlobals.wasserfuellstand[GameGlobals.hohlstrahlrohrVehicle];
				float num5 = GameGlobals.wasserfuellstandMax[GameGlobals.hohlstrahlrohrVehicle];
				z = -78f + num4 / num5 * 155f;
				this.nadelWassertank.transform.localEulerAngles = new Vector3(0f, 0f, z);
			}
		}
		else if (this.wasserstandanzeigeTankenActive)
		{
			float num6 = GameGlobals.wasserfuellstand[GameGlobals.player_vehicle];
			float num7 = GameGlobals.wasserfuellstandMax[GameGlobals.player_vehicle];
			z = -78f + num6 / num7 * 155f;
			this.nadelWassertank.transform.localEulerAngles = new Vector3(0f, 0f, z);
		}
		if (this.loeschmittelanzeigeActive)
		{
			float feuerloescherFuellstandHolding = GameGlobals.feuerloescherFuellstandHolding;
			float feuerloescherFuellstandMax = GameGlobals.feuerloescherFuellstandMax;
			z = -78f + feuerloescherFuellstandHolding / feuerloescherFuellstandMax * 155f;
			this.nadelLoeschmittel.transform.localEulerAngles = new Vector3(0f, 0f, z);
		}
		if (this.atemluftanzeigeActive)
		{
			float atemluftFuellstandHolding = GameGlobals.atemluftFuellstandHolding;
			float atemluftFuellstandMax = GameGlobals.atemluftFuellstandMax;
			z = -78f + atemluftFuellstandHolding / atemluftFuellstandMax * 155f;
			this.nadelAtemluft.transform.localEulerAngles = new Vector3(0f, 0f, z);
		}
		// The arrow appears only in the ALARM_AUSRUECKEN state. It points from the camera toward
		// GameGlobals.einsatzPositionInSzene in the horizontal plane. FromToRotation between the
		// flattened camera forward and the flattened target direction gives a yaw, and 180 is
		// added modulo 360. So a target straight ahead (yaw 0) sets the arrow's y angle to 180.
		if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN && !this.mainGame.GetComponent<MainGame>().videoCaptureHideHud)
		{
			this.richtungspfeil.active = true;
			Vector3 forward = this.mainCamera.transform.forward;
			forward.y = 0f;
			forward.Normalize();
			Vector3 vector = new Vector3();
			vector.x = GameGlobals.einsatzPositionInSzene.x - this.mainCamera.transform.position.x;
			vector.y = 0f;
			vector.z = GameGlobals.einsatzPositionInSzene.z - this.mainCamera.transform.position.z;
			vector.Normalize();
			Quaternion quaternion = Quaternion.FromToRotation(forward, vector);
			Vector3 eulerAngles = quaternion.eulerAngles;
			float num8 = eulerAngles.y;
			num8 = (num8 + 180f) % 360f;
			this.richtungspfeil_angle.y = num8;
			this.richtungspfeil.transform.localEulerAngles = this.richtungspfeil_angle;
		}
		else
		{
			this.richtungspfeil.active = false;
		}
		// Counts down minutes, seconds and milliseconds in GameGlobals, borrowing at most one
		// second per frame. When the minutes would go negative, everything is clamped to 0:00:000,
		// mission_time_gone is set and the alarm message is closed. stopCountdown pauses the count
		// while the display stays visible.
		if (this.showCountdown && !this.stopCountdown)
		{
			GameGlobals.mission_time_mseconds -= Time.deltaTime * 1000f;
			if (GameGlobals.mission_time_mseconds < 0f)
			{
				GameGlobals.mission_time_mseconds += 1000f;
				GameGlobals.mission_time_seconds--;
				if (GameGlobals.mission_time_seconds < 0)
				{
					GameGlobals.mission_time_seconds = 59;
					GameGlobals.mission_time_minutes--;
					if (GameGlobals.mission_time_minutes < 0)
					{
						GameGlobals.mission_time_minutes = 0;
						GameGlobals.mission_time_seconds = 0;
						GameGlobals.mission_time_mseconds = 0f;
						GameGlobals.mission_time_gone = true;
						this.showMessageBoxAlarmbefehl = false;
					}
				}
			}
		}
		// Plays a chain of four voice clips, one at a time: the vehicle clip, then Einsatzort,
		// Einsatztyp and Schlusswort. Each later step waits until vocalSample reads null, which
		// means the previous clip's object has been destroyed. Mode 0 starts the chain, modes 1 to
		// 3 wait for the next step, and -1 ends it. sampleEinsatzbefehlFahrzeugID is indexed by
		// player_vehicle, so its length must exceed the largest vehicle index used.
		if (this.showMessageBoxAlarmbefehl)
		{
			if (this.einsatzbefehlSampleMode == 0)
			{
				this.vocalSample = (GameObject)UnityEngine.Object.Instantiate(this.sfxVocal);
				// Each clip copy is parented to this object's parent at local zero, and is
				// activated only after its clip is assigned.
				this.vocalSample.transform.parent = base.gameObject.transform.parent;
				this.vocalSample.transform.localPosition = Vector3.zero;
				this.vocalSample.GetComponent<AudioSource>().clip = this.sampleEinsatzbefehlFahrzeugID[GameGlobals.player_vehicle];
				this.vocalSample.active = true;
				this.einsatzbefehlSampleMode = 1;
			}
			else if (this.einsatzbefehlSampleMode == 1)
			{
				if (this.vocalSample == null)
				{
					this.vocalSample = (GameObject)UnityEngine.Object.Instantiate(this.sfxVocal);
					this.vocalSample.transform.parent = base.gameObject.transform.parent;
					this.vocalSample.transform.localPosition = Vector3.zero;
					this.vocalSample.GetComponent<AudioSource>().clip = this.sampleEinsatzbefehlEinsatzort;
					this.vocalSample.active = true;
					this.einsatzbefehlSampleMode = 2;
				}
			}
			else if (this.einsatzbefehlSampleMode == 2)
			{
				if (this.vocalSample == null)
				{
					this.vocalSample = (GameObject)UnityEngine.Object.Instantiate(this.sfxVocal);
					this.vocalSample.transform.parent = base.gameObject.transform.parent;
					this.vocalSample.transform.localPosition = Vector3.zero;
					this.vocalSample.GetComponent<AudioSource>().clip = this.sampleEinsatzbefehlEinsatztyp;
					this.vocalSample.active = true;
					this.einsatzbefehlSampleMode = 3;
				}
			}
			else if (this.einsatzbefehlSampleMode == 3 && this.vocalSample == null)
			{
				this.vocalSample = (GameObject)UnityEngine.Object.Instantiate(this.sfxVocal);
				this.vocalSample.transform.parent = base.gameObject.transform.parent;
				this.vocalSample.transform.localPosition = Vector3.zero;
				this.vocalSample.GetComponent<AudioSource>().clip = this.sampleEinsatzbefehlSchlusswort;
				this.vocalSample.active = true;
				this.einsatzbefehlSampleMode = -1;
			}
			// Pressing F closes the message, stops and destroys any clip that is playing, and
			// plays an acknowledgement. Random.Range(0, 5) returns 0 to 4, so
			// sampleVerstandenFahrzeugID plays with a 1 in 5 chance and
			// sampleEinsatzAngenommenFahrzeugID otherwise. The chain mode is reset to -1.
			if (Input.GetKeyDown(KeyCode.F))
			{
				this.showMessageBoxAlarmbefehl = false;
				if (this.vocalSample != null)
				{
					this.vocalSample.GetComponent<AudioSource>().Stop();
					UnityEngine.Object.Destroy(this.vocalSample);
				}
				this.vocalSample = (GameObject)UnityEngine.Object.Instantiate(this.sfxVocal);
				this.vocalSample.transform.parent = base.gameObject.transform.parent;
				this.vocalSample.transform.localPosition = Vector3.zero;
				if (UnityEngine.Random.Range(0, 5) == 0)
				{
					this.vocalSample.GetComponent<AudioSource>().clip = this.sampleVerstandenFahrzeugID[GameGlobals.player_vehicle];
				}
				else
				{
					this.vocalSample.GetComponent<AudioSource>().clip = this.sampleEinsatzAngenommenFahrzeugID[GameGlobals.player_vehicle];
				}
				this.vocalSample.active = true;
				this.einsatzbefehlSampleMode = -1;
			}
			// While the alarm message is up, this return skips the wait-key box and the help
			// toggle, so the F1 key does nothing.
			return;
		}
		// A wait-key message forces showMessageBox on every frame until F is pressed, and then
		// clears both flags.
		if (this.showMessageBoxWaitKey)
		{
			this.showMessageBoxAlarmbefehl = false;
			this.showMessageBox = true;
			if (Input.GetKeyDown(KeyCode.F))
			{
				this.showMessageBoxWaitKey = false;
				this.showMessageBox = false;
			}
			return;
		}
		// F1 opens help only while showF1Button is set. The help box closes when F1 is pressed
		// again or when showF1Button is cleared.
		if (!this.helpBoxActive)
		{
			if (this.showF1Button)
			{
				if (Input.GetKeyDown(KeyCode.F1))
				{
					this.helpBoxActive = true;
				}
			}
		}
		else if (Input.GetKeyDown(KeyCode.F1) || !this.showF1Button)
		{
			this.helpBoxActive = false;
		}
	}

	/// <summary>
	/// Draws in a virtual 1920x1080 space. The x scale is Screen.width/1920, and the height covered
	/// is width*9/16, centred vertically. For example, a 1280x1024 screen gives a covered height of
	/// 720, a y offset of (1024 - 720)/2 = 152 and a scale of 0.667 on both axes. On a 16:9 screen
	/// the offset is 0.
	/// </summary>
	private void OnGUI()
	{
		if (this.mainGame.GetComponent<MainGame>().videoCaptureHideHud)
		{
			return;
		}
		GUI.skin = this.guiSkin;
		float num = 16f;
		float num2 = 9f;
		float num3 = num / num2;
		float num4 = (float)Screen.width / (float)Screen.height;
		float num5 = num4 / num3 * (float)Screen.height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(1f, ((float)Screen.height - num5) / 2f, 1f), Quaternion.identity, new Vector3((float)Screen.width / 1920f, num5 / 1080f, 1f));
		if (this.showScoreTime)
		{
			// Two identical boxes are drawn on top of each other here and in every dialog below.
			GUI.Box(new Rect(1600f, 20f, 300f, 80f), string.Empty, this.m_styleDialogBox);
			GUI.Box(new Rect(1600f, 20f, 300f, 80f), string.Empty, this.m_styleDialogBox);
			GUI.BeginGroup(new Rect(1600f, 20f, 300f, 80f));
			GUIStyle guistyle = new GUIStyle(this.guiSkin.GetStyle("LargeLabelBold"));
			guistyle.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(0f, 0f, 300f, 40f), this.m_textManager.GetText("ID_POINTS") + ": " + GameGlobals.score, guistyle);
			GUI.Label(new Rect(0f, 40f, 300f, 40f), this.m_textManager.GetText("ID_TIME") + ": " + this.visky.time_hour.ToString("00") + ":" + this.visky.time_minutes.ToString("00"), guistyle);
			GUI.EndGroup();
		}
		if (this.showCountdown)
		{
			GUI.Box(new Rect(1600f, 20f, 300f, 80f), string.Empty, this.m_styleDialogBox);
			GUI.Box(new Rect(1600f, 20f, 300f, 80f), string.Empty, this.m_styleDialogBox);
			GUI.BeginGroup(new Rect(1600f, 20f, 300f, 80f));
			GUIStyle guistyle2 = new GUIStyle(this.guiSkin.GetStyle("label"));
			guistyle2.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(0f, 0f, 300f, 40f), this.m_textManager.GetText("ID_VERBLEIBENDE_ZEIT"), guistyle2);
			guistyle2 = new GUIStyle(this.guiSkin.GetStyle("LargeLabelBold"));
			guistyle2.alignment = TextAnchor.MiddleCenter;
			// The time turns red below 0:30 remaining.
			if (GameGlobals.mission_time_minutes < 1 && GameGlobals.mission_time_seconds < 30)
			{
				guistyle2.normal.textColor = new Color(1f, 0f, 0f, 1f);
			}
			// The milliseconds are shown as hundredths. For example, 734.6 rounds to 735, and
			// 735/10 % 100 = 73, which prints as "73".
			int num6 = Mathf.RoundToInt(GameGlobals.mission_time_mseconds);
			num6 = num6 / 10 % 100;
			GUI.Label(new Rect(0f, 30f, 300f, 40f), string.Concat(new object[]
			{
				GameGlobals.mission_time_minutes,
				":",
				GameGlobals.mission_time_seconds.ToString("00"),
				":",
				num6.ToString("00"),
				" ",
				this.m_textManager.GetText("ID_MINUTES")
			}), guistyle2);
			GUI.EndGroup();
		}
		// While a new day is being set up, only the score/time and countdown panels are drawn.
		if (GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.INIT_NEW_DAY)
		{
			return;
		}
		// The help box returns early, so no other dialog is drawn while help is open. helpText
		// must be a TextManager ID.
		if (this.helpBoxActive)
		{
			GUI.Box(new Rect(390f, 400f, 1140f, 300f), string.Empty, this.m_styleDialogBox);
			GUI.Box(new Rect(390f, 400f, 1140f, 300f), string.Empty, this.m_styleDialogBox);
			GUI.BeginGroup(new Rect(390f, 400f, 1140f, 300f));
			GUIStyle guistyle3 = new GUIStyle(this.guiSkin.GetStyle("LargeLabel"));
			guistyle3.alignment = TextAnchor.UpperLeft;
			guistyle3.wordWrap = true;
			GUI.Label(new Rect(10f, 10f, 1120f, 280f), this.m_textManager.GetText(this.helpText), guistyle3);
			guistyle3.alignment = TextAnchor.LowerCenter;
			GUI.Label(new Rect(10f, 10f, 1120f, 280f), this.m_textManager.GetText("ID_CLOSE_HELP_BOX"), guistyle3);
			GUI.EndGroup();
			return;
		}
		if (this.showFahrzeugAuswahl)
		{
			GUI.Box(new Rect(560f, 400f, 800f, 350f), string.Empty, this.m_styleDialogBox);
			GUI.Box(new Rect(560f, 400f, 800f, 350f), string.Empty, this.m_styleDialogBox);
			GUI.BeginGroup(new Rect(560f, 400f, 800f, 350f));
			GUIStyle guistyle4 = new GUIStyle(this.guiSkin.GetStyle("LargeLabel"));
			guistyle4.alignment = TextAnchor.UpperCenter;
			guistyle4.wordWrap = false;
			GUI.Label(new Rect(10f, 10f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_01"), guistyle4);
			guistyle4.alignment = TextAnchor.UpperLeft;
			GUI.Label(new Rect(200f, 55f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_02"), guistyle4);
			GUI.Label(new Rect(200f, 85f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_03"), guistyle4);
			GUI.Label(new Rect(200f, 115f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_04"), guistyle4);
			GUI.Label(new Rect(200f, 145f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_05"), guistyle4);
			GUI.Label(new Rect(200f, 175f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_06"), guistyle4);
			GUI.Label(new Rect(200f, 205f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_07"), guistyle4);
			GUI.Label(new Rect(200f, 235f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_08"), guistyle4);
			GUI.Label(new Rect(200f, 265f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_09"), guistyle4);
			GUI.Label(new Rect(200f, 295f, 800f, 340f), this.m_textManager.GetText("ID_MEETING_CARSELECTION_10"), guistyle4);
			GUI.EndGroup();
		}
		// The message text is built from four TextManager IDs: a vehicle prefix chosen from
		// player_vehicle, then the place, type and closing IDs. Vehicle index 0, and any index
		// outside 3 to 10, keeps the default prefix ID_ALARMBEFEHL_F01. A null place ID logs an
		// error and skips the box.
		if (this.showMessageBoxAlarmbefehl)
		{
			if (this.alarmbefehlTextIDEinsatzort != null)
			{
				GUI.Box(new Rect(390f, 180f, 1140f, 220f), string.Empty, this.m_styleDialogBox);
				GUI.Box(new Rect(390f, 180f, 1140f, 220f), string.Empty, this.m_styleDialogBox);
				GUI.BeginGroup(new Rect(390f, 180f, 1140f, 220f));
				GUIStyle guistyle5 = new GUIStyle(this.guiSkin.GetStyle("LargeLabel"));
				guistyle5.alignment = TextAnchor.UpperLeft;
				guistyle5.wordWrap = true;
				string text = "ID_ALARMBEFEHL_F01";
				if (GameGlobals.player_vehicle == 3)
				{
					text = "ID_ALARMBEFEHL_F04";
				}
				else if (GameGlobals.player_vehicle == 4)
				{
					text = "ID_ALARMBEFEHL_F05";
				}
				else if (GameGlobals.player_vehicle == 5)
				{
					text = "ID_ALARMBEFEHL_F06";
				}
				else if (GameGlobals.player_vehicle == 6)
				{
					text = "ID_ALARMBEFEHL_F07";
				}
				else if (GameGlobals.player_vehicle == 7)
				{
					text = "ID_ALARMBEFEHL_F08";
				}
				else if (GameGlobals.player_vehicle == 8)
				{
					text = "ID_ALARMBEFEHL_F09";
				}
				else if (GameGlobals.player_vehicle == 9)
				{
					text = "ID_ALARMBEFEHL_F10";
				}
				else if (GameGlobals.player_vehicle == 10)
				{
					text = "ID_ALARMBEFEHL_F11";
				}
				GUI.Label(new Rect(10f, 10f, 1120f, 200f), string.Concat(new string[]
				{
					this.m_textManager.GetText(text),
					" ",
					this.m_textManager.GetText(this.alarmbefehlTextIDEinsatzort),
					" ",
					this.m_textManager.GetText(this.alarmbefehlTextIDEinsatztyp),
					" ",
					this.m_textManager.GetText(this.alarmbefehlTextIDEinsatzSchlussworte)
				}), guistyle5);
				guistyle5.alignment = TextAnchor.LowerCenter;
				GUI.Label(new Rect(10f, 10f, 1120f, 200f), this.m_textManager.GetText("ID_MESSAGE_BOX_CLOSE"), guistyle5);
				GUI.EndGroup();
			}
			else
			{
				Debug.LogError("HudDisplay - MessageBox - Missing Text ID");
			}
		}
		// The message box and the alarm message can both be drawn in the same frame. Only a null
		// messageBoxTextID suppresses this box.
		if (this.showMessageBox)
		{
			if (this.messageBoxTextID != null)
			{
				GUI.Box(new Rect(390f, 400f, 1140f, 300f), string.Empty, this.m_styleDialogBox);
				GUI.Box(new Rect(390f, 400f, 1140f, 300f), string.Empty, this.m_styleDialogBox);
				GUI.BeginGroup(new Rect(390f, 400f, 1140f, 300f));
				GUIStyle guistyle6 = new GUIStyle(this.guiSkin.GetStyle("LargeLabel"));
				guistyle6.alignment = TextAnchor.UpperLeft;
				guistyle6.wordWrap = true;
				GUI.Label(new Rect(10f, 10f, 1120f, 280f), this.m_textManager.GetText(this.messageBoxTextID), guistyle6);
				guistyle6.alignment = TextAnchor.LowerCenter;
				GUI.Label(new Rect(10f, 10f, 1120f, 280f), this.m_textManager.GetText("ID_MESSAGE_BOX_CLOSE"), guistyle6);
				GUI.EndGroup();
			}
			else
			{
				Debug.LogError("HudDisplay - MessageBox - Missing Text ID");
			}
		}
		if (this.showTrainingBox)
		{
			GUI.Box(new Rect(390f, 400f, 1140f, 300f), string.Empty, this.m_styleDialogBox);
			GUI.Box(new Rect(390f, 400f, 1140f, 300f), string.Empty, this.m_styleDialogBox);
			GUI.BeginGroup(new Rect(390f, 400f, 1140f, 300f));
			GUIStyle guistyle7 = new GUIStyle(this.guiSkin.GetStyle("LargeLabel"));
			guistyle7.alignment = TextAnchor.UpperLeft;
			guistyle7.wordWrap = true;
			GUI.Label(new Rect(20f, 20f, 1120f, 30f), this.m_textManager.GetText("ID_TRAINING_SELECT"), guistyle7);
			// Each of the three training IDs has its Length read directly, so each must be a
			// non-null string. A zero-length ID leaves its numbered line out.
			if (this.trainingBoxTextID01.Length > 0)
			{
				GUI.Label(new Rect(40f, 70f, 1080f, 30f), "1. " + this.m_textManager.GetText(this.trainingBoxTextID01), guistyle7);
			}
			if (this.trainingBoxTextID02.Length > 0)
			{
				GUI.Label(new Rect(40f, 110f, 1080f, 30f), "2. " + this.m_textManager.GetText(this.trainingBoxTextID02), guistyle7);
			}
			if (this.trainingBoxTextID03.Length > 0)
			{
				GUI.Label(new Rect(40f, 150f, 1080f, 30f), "3. " + this.m_textManager.GetText(this.trainingBoxTextID03), guistyle7);
			}
			guistyle7.alignment = TextAnchor.LowerCenter;
			GUI.Label(new Rect(10f, 10f, 1120f, 280f), this.m_textManager.GetText("ID_TRAINING_SELECT_CANCEL"), guistyle7);
			GUI.EndGroup();
		}
		// The custom box uses the text as given rather than a TextManager ID, inset 20 units on
		// every side of customBoxRect.
		if (this.showCustomBox)
		{
			GUI.Box(this.customBoxRect, string.Empty, this.m_styleDialogBox);
			GUI.Box(this.customBoxRect, string.Empty, this.m_styleDialogBox);
			GUI.BeginGroup(this.customBoxRect);
			GUIStyle guistyle8 = new GUIStyle(this.guiSkin.GetStyle("LargeLabel"));
			guistyle8.alignment = TextAnchor.MiddleCenter;
			guistyle8.wordWrap = true;
			GUI.Label(new Rect(20f, 20f, this.customBoxRect.width - 40f, this.customBoxRect.height - 40f), this.customBoxText, guistyle8);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Returns the angle in degrees, from 0 to 90, between the lines along two vectors. The sign of
	/// the cosine is dropped, so opposite vectors give 0. A zero dot product returns 90 straight
	/// away. For example, (1,0) and (1,1) give a cosine of 1/sqrt(2) and atan(1) * 57.29578 = 45.
	/// </summary>
	private static float GetAngleBetween(Vector2 first, Vector2 second)
	{
		float cosine = first.x * second.x + first.y * second.y;
		if (cosine == 0f)
		{
			return 90f;
		}
		cosine /= Mathf.Sqrt((first.x * first.x + first.y * first.y) * (second.x * second.x + second.y * second.y));
		if (cosine < 0f)
		{
			cosine = -cosine;
		}
		return Mathf.Atan(Mathf.Sqrt(1f - cosine * cosine) / cosine) * 57.29578f;
	}

	/// <summary>
	/// The interaction flags are public inputs that each choose one button in the layout methods.
	/// All of them are reset to false after every LateUpdate, so a flag only counts for the frame
	/// in which it was set.
	/// </summary>
	public bool interactionHand;

	public bool interactionRollklappeOeffnen;

	public bool interactionRollklappeSchliessen;

	public bool interactionKlappeOeffnen;

	public bool interactionKlappeSchliessen;

	public bool interactionPersonBergen;

	public bool interactionFahrzeugBetreten;

	public bool interactionRolltorOeffnen;

	public bool interactionRolltorSchliessen;

	public bool interactionLeiterBetreten;

	public bool interactionLeiterVerlassen;

	public bool interactionWerkzeug;

	public bool interactionTankstelleWasser;

	public bool interactionTankstelleKraftstoff;

	public bool interactionSchlafen;

	public bool interactionUebungStarten;

	public bool interactionKorbAussteigen;

	public bool interactionContainerHeckklappeOeffnen;

	public bool interactionContainerHeckklappeSchliessen;

	public bool interactionHecktuereOeffnen;

	public bool interactionHecktuereSchliessen;

	public bool interactionSchiebetuereOeffnen;

	public bool interactionSchiebetuereSchliessen;

	public bool interactionAbsperrhut;

	public bool interactionHohlstrahlrohr;

	public bool interactionRoboter;

	public bool interactionRoboterAktivieren;

	public bool interactionRoboterDeaktivieren;

	public bool interactionBindemittel;

	public bool interactionBesen;

	public bool interactionPumpe;

	public bool interactionBleibehaelter;

	public bool interactionAtemschutz;

	public bool interactionSchutzanzug;

	public bool interactionGeigerzaehler;

	public bool interactionFeuerloescher;

	public bool interactionComputer;

	public bool interactionMarkierung;

	public bool interactionLochMarkierung;

	public bool interactionDruckluefter;

	public bool interactionStechuhr;

	public bool minimapActive;

	/// <summary>
	/// tachoActive reads the current vehicle's VehicleController on every frame while it is set, so
	/// GameGlobals.player_fahrzeug_list must hold that vehicle.
	/// </summary>
	public bool tachoActive;

	public bool tankanzeigeActive;

	public bool loeschmittelanzeigeActive;

	public bool wasserstandanzeigeActive;

	/// <summary>
	/// This shows the water gauge for the player's own vehicle. LateUpdate uses it only when
	/// wasserstandanzeigeActive is false.
	/// </summary>
	public bool wasserstandanzeigeTankenActive;

	public bool atemluftanzeigeActive;

	/// <summary>
	/// energybarActive switches the energy bar's frame, background and fields together. The
	/// video-capture hide setting overrides it.
	/// </summary>
	public bool energybarActive;

	public bool showScoreTime;

	public bool showCountdown;

	/// <summary>
	/// stopCountdown freezes the countdown while it stays on screen.
	/// </summary>
	public bool stopCountdown;

	public bool showMessageBox;

	/// <summary>
	/// showMessageBoxWaitKey keeps showMessageBox forced on until the F key is pressed.
	/// </summary>
	public bool showMessageBoxWaitKey;

	/// <summary>
	/// showMessageBoxAlarmbefehl shows the alarm message and keeps the voice chain running. It is
	/// cleared by F or when the mission time runs out.
	/// </summary>
	public bool showMessageBoxAlarmbefehl;

	public bool showFahrzeugAuswahl;

	/// <summary>
	/// messageBoxTextID is a TextManager ID. A null value makes OnGUI log an error instead of
	/// drawing the box.
	/// </summary>
	public string messageBoxTextID;

	public bool showTrainingBox;

	public string trainingBoxTextID01;

	public string trainingBoxTextID02;

	public string trainingBoxTextID03;

	public bool showCustomBox;

	/// <summary>
	/// customBoxRect is given in virtual 1920x1080 units, like every other OnGUI rectangle.
	/// </summary>
	public Rect customBoxRect;

	public string customBoxText;

	public bool showF1Button;

	public bool showF5ButtonOn;

	public bool showF6ButtonOn;

	public bool showF7ButtonOn;

	public bool showF8ButtonOn;

	public bool showF1ButtonOff;

	public bool showF5ButtonOff;

	public bool showF6ButtonOff;

	public bool showF7ButtonOff;

	public bool showF8ButtonOff;

	public bool showVitalityBar;

	public bool showProgressBar;

	/// <summary>
	/// progressValue is expected between 0 and 1. It sets both the bar's x scale and its position
	/// in the four-stop colour ramp.
	/// </summary>
	public float progressValue;

	public string helpText;

	/// <summary>
	/// These three clip arrays are indexed by GameGlobals.player_vehicle.
	/// </summary>
	public AudioClip[] sampleEinsatzbefehlFahrzeugID;

	public AudioClip[] sampleEinsatzAngenommenFahrzeugID;

	public AudioClip[] sampleVerstandenFahrzeugID;

	public AudioClip sampleEinsatzbefehlEinsatzort;

	public AudioClip sampleEinsatzbefehlEinsatztyp;

	public AudioClip sampleEinsatzbefehlSchlusswort;

	/// <summary>
	/// einsatzbefehlSampleMode: -1 means idle, 0 starts the voice chain and 1 to 3 wait for the
	/// previous clip to end.
	/// </summary>
	public int einsatzbefehlSampleMode;

	public string alarmbefehlTextIDEinsatzort;

	public string alarmbefehlTextIDEinsatztyp;

	public string alarmbefehlTextIDEinsatzSchlussworte;

	/// <summary>
	/// The barrel display shows the first fassCount entries of fassStatus, as "an" or "aus" icons.
	/// </summary>
	public bool fassanzeigeActive;

	public int fassCount;

	public bool[] fassStatus;

	/// <summary>
	/// progressBarColor needs at least four entries, which serve as the colour stops at 0, 0.33,
	/// 0.66 and 1 for both bars.
	/// </summary>
	public Color[] progressBarColor;

	/// <summary>
	/// MAX_BUTTONS must equal four groups of 32 slots, which get_group_buttons fills.
	/// </summary>
	private int MAX_BUTTONS = 128;

	private GameObject[] ctrlButtons;

	private int MAX_FAESSER = 5;

	/// <summary>
	/// Each value is a ctrlButtons slot. Names ending in _aus are even slots whose odd neighbour is
	/// the "an" sprite, used through draw_button_onoff. Other values may be odd: for example, 25 is
	/// the button_13an object of group 0.
	/// </summary>
	private int blinker_links_aus = 2;

	private int warnblinker_aus = 4;

	private int blinker_rechts_aus = 6;

	private int blaulicht_aus = 8;

	private int martinshorn_aus = 10;

	private int dachscheinwerfer_aus = 12;

	private int bodenduesen_aus = 14;

	private int rosenbauer_aus = 16;

	private int flammen_aus = 18;

	private int standbeine_aus = 22;

	private int fahrzeug_verlassen = 24;

	private int fahrzeug_betreten = 25;

	private int container_heckklappe_schliessen = 26;

	private int container_heckklappe_oeffnen = 27;

	private int container_abladen_aus = 28;

	private int atemschutz = 30;

	private int roboter_ein_ausladen = 31;

	private int hecktuere_oeffnen = 32;

	private int hecktuere_schliessen = 33;

	private int rollklappe_hoch = 34;

	private int rollklappe_runter = 35;

	private int rolltor_hoch = 36;

	private int rolltor_runter = 37;

	private int leiter_betreten = 38;

	private int leiter_verlassen = 39;

	private int klappe_oeffnen = 40;

	private int klappe_schliessen = 41;

	private int drehleiter_schwenken = 55;

	private int drehleiter_hoch_runter = 57;

	private int person_bergen = 58;

	private int drehleiter_ein_ausfahren = 59;

	private int hand_aktion = 60;

	private int kraftstoff_tanken = 61;

	private int werkzeug = 62;

	private int wasser_tanken = 63;

	private int monitorwerfer_aus = 64;

	private int monitorwerfer_drehen_aus = 66;

	private int monitorwerfer_drehen_an = 67;

	private int monitorwerfer_heben_senken_aus = 68;

	private int monitorwerfer_heben_senken_an = 69;

	private int monitorwerfer_streuung_aus = 70;

	private int monitorwerfer_streuung_an = 71;

	private int cobraarm_aus_einfahren_aus = 72;

	private int darfwerfer_gross_aus = 78;

	private int darfwerfer_gross_schwenken_aus = 80;

	private int darfwerfer_gross_schwenken_an = 81;

	private int darfwerfer_gross_kippen_aus = 82;

	private int darfwerfer_gross_kippen_an = 83;

	private int darfwerfer_klein_aus = 84;

	private int darfwerfer_klein_schwenken_aus = 86;

	private int darfwerfer_klein_kippen_aus = 88;

	private int schlafen = 90;

	private int uebung_starten = 91;

	private int korb_verlassen = 92;

	private int geigerzaehler_nehmen_weglegen = 93;

	private int markierung_setzen = 94;

	/// <summary>
	/// loch_markierung shares slot 94 with markierung_setzen, so both show the same sprite.
	/// </summary>
	private int loch_markierung = 94;

	private int computer_benutzten = 95;

	private int schiebetuere_schliessen = 96;

	private int schiebetuere_oeffnen = 97;

	private int roboter_aus = 98;

	private int roboter_an = 99;

	private int absperrhut_nehmen_weglegen = 100;

	private int hohlstrahlrohr_nehmen_weglegen = 101;

	private int roboter_arm_drehen = 102;

	private int bindemittel_nehmen_wegnehmen = 103;

	private int roboter_arm1_kippen = 104;

	private int bleibehaelter_nehmen_weglegen = 105;

	private int roboter_arm2_kippen = 106;

	private int besen_nehmen_weglegen = 107;

	private int pumpe_nehmen_weglegen = 108;

	private int druckluefter_nehmen_weglegen = 109;

	private int stechuhr = 110;

	private int lichtmast_aus = 112;

	private int lichtmast_hoch_runter_aus = 114;

	private int lichtmast_links_rechts_aus = 116;

	private int lichtmast_kippen_aus = 118;

	private int lichtmast_licht_aus = 120;

	/// <summary>
	/// buttonXAdd is the spacing between neighbouring buttons, in local units. Rows from the right
	/// subtract it, and rows from the left add it.
	/// </summary>
	private float buttonXAdd = 0.005f;

	private FahrzeugBeleuchtung lightStatusFlorian1;

	private FahrzeugBeleuchtung lightStatusFlorian4;

	private FahrzeugBeleuchtung lightStatusFlorian5;

	private FahrzeugBeleuchtung lightStatusFlorian6;

	private FahrzeugBeleuchtung lightStatusFlorian7;

	private FahrzeugBeleuchtung lightStatusFlorian8;

	private FahrzeugBeleuchtung lightStatusFlorian9;

	private FahrzeugBeleuchtung lightStatusFlorian10;

	private FahrzeugBeleuchtung lightStatusFlorian11;

	private VehicleControllerELF vehicleControllerFlorian1;

	private VehicleControllerTlfEinfach vehicleControllerFlorian4;

	private VehicleControllerTlfFrontwerfer vehicleControllerFlorian5;

	private VehicleControllerTlfDachwerfer vehicleControllerFlorian6;

	private VehicleControllerEMF vehicleControllerFlorian7;

	private VehicleControllerWechsellader vehicleControllerFlorian8;

	private VehicleControllerDrehleiter vehicleControllerFlorian9;

	private VehicleControllerPanther7 vehicleControllerFlorian10;

	private VehicleControllerPanther vehicleControllerFlorian11;

	private GameObject loeschmittelanzeige;

	private GameObject tacho;

	private GameObject tankanzeige;

	private GameObject wassertankanzeige;

	private GameObject atemluftanzeige;

	private GameObject nadelLoeschmittel;

	private GameObject nadelTacho;

	private GameObject nadelTank;

	private GameObject nadelWassertank;

	private GameObject nadelAtemluft;

	private GameObject energybarRahmen;

	private GameObject energybarBg;

	private GameObject[] energybarFelder;

	private Renderer[] energybarFelderRenderer;

	private GameObject richtungspfeil;

	private GameObject fassAnzeige;

	private GameObject[] fassButtonAus;

	private GameObject[] fassButtonAn;

	/// <summary>
	/// buttonStartPos is the x cursor for the next button. It is reset each LateUpdate to 0.025 for
	/// rows that run left, or to -0.0585 by the interaction layouts.
	/// </summary>
	private float buttonStartPos;

	private GameObject icon_f1_aus;

	private GameObject icon_f1_an;

	private GameObject icon_f5_aus;

	private GameObject icon_f5_an;

	private GameObject icon_f6_aus;

	private GameObject icon_f6_an;

	private GameObject icon_f7_aus;

	private GameObject icon_f7_an;

	private GameObject icon_f8_aus;

	private GameObject icon_f8_an;

	/// <summary>
	/// scheinwerfer_aus is never assigned in this class, so it holds 0 and points at the first pair
	/// of group 0.
	/// </summary>
	private int scheinwerfer_aus;

	private Settings m_settings;

	private TextManager m_textManager;

	public GUISkin guiSkin;

	private GUIStyle m_styleDialogBox;

	private GUIStyle m_styleLabelFieldMiddleCenter;

	private GUIStyle m_styleLabelFieldMiddleLeft;

	private GUIStyle m_styleLabelMiddleLeft;

	private GUIStyle m_styleLabelMiddleLeftBold;

	private GUIStyle m_styleLabelMiddleRight;

	private GUIStyle m_styleLabelMiddleCenter;

	private GUIStyle m_styleLabelLargeUpperLeft;

	private GUIStyle m_styleLabelLargeMiddleCenter;

	private GUIStyle m_guiStyleCreditsLabel;

	private VisSky visky;

	/// <summary>
	/// helpBoxActive is toggled by F1 in LateUpdate. It switches the F1 icon variant and hides the
	/// other OnGUI dialogs while set.
	/// </summary>
	private bool helpBoxActive;

	private GameObject mainGame;

	private GameObject mainCamera;

	/// <summary>
	/// Only the y component of richtungspfeil_angle is written, and the whole vector is applied to
	/// the arrow each frame.
	/// </summary>
	private Vector3 richtungspfeil_angle;

	private GameObject abcRoboter;

	/// <summary>
	/// vocalSample is the clone currently playing a voice line. The chain moves on only once this
	/// reads null.
	/// </summary>
	private GameObject vocalSample;

	private GameObject sfxVocal;

	private GameObject vitalityBar;

	private GameObject vitalityFrame;

	private GameObject progressBar;

	private GameObject progressFrame;
}
