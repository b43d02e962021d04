using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One date button on the timeline; id is its position in the date list.
/// </summary>
public class MenuFriseDate : MonoBehaviour
{

    public Text textGameObject;
    public int id;
    public bool actived;

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void ChangeText(string text)
    {
        textGameObject.text = text;
    }

}
