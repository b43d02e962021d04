using UnityEngine;

public static partial class Scenes
{
	static void RegisterStages() { }
	static void HistoryMenu() { }
}
