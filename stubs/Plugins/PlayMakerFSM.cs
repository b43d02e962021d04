// Stand-in for the PlayMaker plug-in's FSM component (not its code). The FSM graphs are scene
// content: this keeps the variables that scripts set and the events they send, in order.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FsmBool { public bool Value; }
public class FsmString { public string Value; }

public class FsmVariables
{
	public readonly Dictionary<string, FsmBool> Bools = new Dictionary<string, FsmBool>();
	public readonly Dictionary<string, FsmString> Strings = new Dictionary<string, FsmString>();

	/// <summary>A variable exists from its first use.</summary>
	public FsmBool GetFsmBool(string name)
	{
		if (!Bools.ContainsKey(name)) Bools[name] = new FsmBool();
		return Bools[name];
	}

	public FsmString GetFsmString(string name)
	{
		if (!Strings.ContainsKey(name)) Strings[name] = new FsmString();
		return Strings[name];
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	public FsmVariables FsmVariables = new FsmVariables();
	public List<string> Events = new List<string>();

	/// <summary>The live FSMs.</summary>
	public static List<PlayMakerFSM> FsmList { get { return FindObjectsOfType<PlayMakerFSM>().ToList(); } }

	public void SendEvent(string eventName)
	{
		Events.Add(eventName);
		Debug.Log("FSM " + name + ": " + eventName);
	}
}
