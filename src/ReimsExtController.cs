/*
 * Adds tutorial menu show and hide calls, forwarded to the HUD.
 */
using UnityEngine;

public class ReimsExtController : LevelController {
	public void DisplayTutoMenu(string token){
		_hud.DisplayTutoMenu(token);
	}
	public void HideTutoMenu(){
		_hud.HideTutoMenu();
	}
}
