/*
 * Level controller with no behaviour beyond the base class.
 */
using UnityEngine;

public class TauController : LevelController {
	
}
