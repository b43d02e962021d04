/*
 * Shows an addition question with three answer buttons, one holding the sum and two holding wrong
 * values, and reports the choice through static events. Start gathers the buttons and wires each
 * click to actionfunc with that button's index. PopupInitialization reads that button list, draws
 * a new question and places the answers. Either choice hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The ParentalGate popup
/// </summary>
public class ParentalGateController : Popup
{
    // Action when the ParentlGate is validate in first times
    public delegate void ActionPG();
    public static event ActionPG OnValidate;
    public static event ActionPG OnCancel;

    private int _indexGoodAnswer;

    // List of button of the parentalgate
    private List<GameObject> _buttons;

    // Init the button
    private void Start()
    {
        _buttons = new List<GameObject>();
        _buttons.Add(GameObject.Find("ParentalGateAnswer1"));
        _buttons.Add(GameObject.Find("ParentalGateAnswer2"));
        _buttons.Add(GameObject.Find("ParentalGateAnswer3"));

        for (int i = 0; i < _buttons.Count; i++)
        {
            // Copy the loop index so each listener keeps its own button index instead of the final
            // value of i.
            int tmp = i;
            _buttons[i].GetComponent<Button>().onClick.AddListener(() => actionfunc(tmp));
        }
    }

    // Init the text and button
    // The good answer is put on a random button, the wrong answers on the others
    protected override void PopupInitialization()
    {
        int num1 = UnityEngine.Random.Range(1, 10);
        int num2 = UnityEngine.Random.Range(5, 10);
        int num3 = num1 + num2;
        GameObject.Find("TextOp").GetComponent<Text>().text = num1 + " + " + num2 + " = ?";

        List<int> randomAns = new List<int>();
        // Wrong answers fall on either side of the sum, so neither can equal it: with 3 + 7, sum
        // 10, they are 1 to 9 and 11 to 17.
        randomAns.Add(UnityEngine.Random.Range(1, num3));
        randomAns.Add(UnityEngine.Random.Range(num3 + 1, num3 + 8));

        // Picks button 0, 1 or 2 for the sum; j hands the two wrong values to the other buttons in
        // order.
        _indexGoodAnswer = UnityEngine.Random.Range(0, 3);
        int j = 0;
        for (int i = 0; i < _buttons.Count; i++)
        {
            if (i == _indexGoodAnswer)
            {
                _buttons[i].GetComponentInChildren<Text>().text = num3.ToString();
            }
            else
            {
                _buttons[i].GetComponentInChildren<Text>().text = randomAns[j].ToString();
                j++;
            }
        }
    }

    private void actionfunc(int i)
    {
        if (i == _indexGoodAnswer)
        {
            if (ParentalGateController.OnValidate != null)
            {
                ParentalGateController.OnValidate();
            }
            HidePopup();
        }
        else
        {
            if (ParentalGateController.OnCancel  != null)
            {
                ParentalGateController.OnCancel();
            }
            HidePopup();
            _animator.SetTrigger("check");
        }

    }
}
