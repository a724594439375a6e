/*
 * Shows a label for the active player vehicle in the attached GUIText, chosen from
 * GameGlobals.player_vehicle every frame. Start disables the component when there is no GUIText,
 * so Update never uses a missing one. Values 0 and 3 to 10 have labels; any other value, including
 * 1 and 2, leaves the previous text unchanged.
 */
using UnityEngine;

public class TextOutputSpielerfahrzeug : MonoBehaviour
{	
	private void Start() {
		if (!guiText) {
			enabled = false;
			return;
		}
	}

	private void Update() 
	{
		if(GameGlobals.player_vehicle == 0)
		{
		guiText.text = "Aktives Fahrzeug: Einsatzleitung Florian 1";
		}
		if(GameGlobals.player_vehicle == 3)
		{
		guiText.text = "Aktives Fahrzeug: TLF Einfach Florian 4";
		}
		if(GameGlobals.player_vehicle == 4)
		{
		guiText.text = "Aktives Fahrzeug: TLF Frontwerfer Florian 5";
		}
		if(GameGlobals.player_vehicle == 5)
		{
		guiText.text = "Aktives Fahrzeug: TLF Dachwerfer Florian 6";
		}
		if(GameGlobals.player_vehicle == 6)
		{
		guiText.text = "Aktives Fahrzeug: EMF Florian 7";
		}
		if(GameGlobals.player_vehicle == 7)
		{
		guiText.text = "Aktives Fahrzeug: Wechsellader Florian 8";
		}
		if(GameGlobals.player_vehicle == 8)
		{
		guiText.text = "Aktives Fahrzeug: Drehleiter Florian 9";
		}
		if(GameGlobals.player_vehicle == 9)
		{
		guiText.text = "Aktives Fahrzeug: Panther Florian 10";
		}
		if(GameGlobals.player_vehicle == 10)
		{
		guiText.text = "Aktives Fahrzeug: Panther Florian 11";
		}
	}
}
