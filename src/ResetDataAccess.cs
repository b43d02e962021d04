/*
 * Exposes DataManager's save reset as an instance method that scene objects can call.
 */
using UnityEngine;


public class ResetDataAccess : MonoBehaviour
{
	public void ResetData()
	{
		DataManager.Instance.ResetData();
	}
}
