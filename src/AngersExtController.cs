/*
 * Runs a mini game in which a key hops in arcs between three stored positions a random number of
 * times, speeding up as it goes, and the player then guesses where it landed. initMoveKey resets
 * the state and starts a chain where MoveKeyBeginning (rising half) and MoveKey (falling half)
 * call each other through iTween oncomplete callbacks. When the hop count runs out, SwitchFinish
 * tells the FSM, and TryAnswer compares the guess with the landing index.
 */
using UnityEngine;
using System.Collections;

public class AngersExtController : LevelController
{
    // Prefab
    public GameObject Monk;
    public GameObject Mayor;
    public GameObject Bishop;
    public GameObject MayorKey;

    /// <summary>
    /// Slot positions, index 0 to 2, captured in Start from Monk, Mayor and Bishop; the key only
    /// ever lands on their x values.
    /// </summary>
    public Vector3[] pos;
    public int NumberSwitch;
    public int index;

    public Vector2 RandomRange;
    /// <summary>
    /// x is the landing height and y the apex height of every hop.
    /// </summary>
    public Vector2 PosY = new Vector2(10f, 13f);
    public float TimeStart = 1f;
    public float TimeEnd = 0.1f;

    // Sounds
    public AudioClip SoundKey;

    // Component
    private AudioSource _source;

    // Internal value
    private float _timeCurrent;
    private int _currentSwitch;
    private bool goRight;

    public override void Start ()
    {
        pos = new Vector3[3];
        pos[0] = Monk.transform.localPosition;
        pos[1] = Mayor.transform.localPosition;
        pos[2] = Bishop.transform.localPosition;
        base.Start();
    }
	
	void Update ()
    {
	}

    public void FrancoisIsNearMayor()
    {
        FSM.SendEvent("FRANCOIS_IS_NEAR_MAYOR");
    }

    public void initMoveKey()
    {
        Vector3 currentPosKey = MayorKey.transform.localPosition;
        currentPosKey.Set(pos[1].x, MayorKey.transform.localPosition.y, MayorKey.transform.localPosition.z);
        goRight = true;
        _timeCurrent = TimeStart;
        // Random.Range with ints excludes the upper bound, so a RandomRange of (3, 6) gives 3 to 5
        // hops.
        NumberSwitch = Random.Range((int)RandomRange.x, (int)RandomRange.y);
        _currentSwitch = NumberSwitch;
        index = 0;
        MoveKeyBeginning();
    }

    public void MoveKeyBeginning()
    {
        if (_source == null)
            _source = gameObject.AddComponent<AudioSource>();

        _source.PlayOneShot(SoundKey);

        Hashtable param = new Hashtable();

        // The apex x is halfway between the key and the next slot: a key at 0 and a slot at 4 give
        // distanceDone 4 and an apex x of 2.
        float distanceDone = pos[index].x - MayorKey.transform.localPosition.x;

        param.Add("x", pos[index].x - distanceDone / 2f);
        param.Add("y", PosY.y);
        param.Add("time", _timeCurrent / 2);
        param.Add("islocal", true);
        param.Add("easetype", iTween.EaseType.easeInCirc);
        param.Add("oncomplete", "MoveKey");
        param.Add("oncompletetarget", gameObject);

        iTween.MoveTo(MayorKey, param);
    }

    public void MoveKey()
    {
        if (_currentSwitch > 1)
        {

            Hashtable param = new Hashtable();

            param.Add("x", pos[index].x);
            param.Add("y", PosY.x);
            param.Add("time", _timeCurrent / 2);
            param.Add("islocal", true);
            param.Add("easetype", iTween.EaseType.easeOutCirc);
            param.Add("oncomplete", "MoveKeyBeginning");
            param.Add("oncompletetarget", gameObject);

            iTween.MoveTo(MayorKey, param);

            _currentSwitch--;

            // Index bounces 0,1,2,1,0. It advances only after the tween to the current slot is
            // queued, so the next rising half heads for the new slot.
            if (goRight)
            {
                index++;
                if (index == 2)
                    goRight = false;
            }
            else
            {
                index--;
                if (index == 0)
                    goRight = true;
            }

            // Hop time shrinks toward TimeEnd as hops run out: with 10 hops, TimeStart 1 and
            // TimeEnd 0.1, it is 0.91 after the first hop.
            _timeCurrent = Mathf.Lerp(TimeEnd, TimeStart, (float)_currentSwitch / NumberSwitch);
        }
        else
        {
            // The last hop lands on the current slot and ends the chain, leaving index on the slot
            // that TryAnswer checks.
            Hashtable param = new Hashtable();

            param.Add("x", pos[index].x);
            param.Add("y", PosY.x);
            param.Add("time", _timeCurrent / 2);
            param.Add("islocal", true);
            param.Add("easetype", iTween.EaseType.easeOutCirc);
            param.Add("oncomplete", "SwitchFinish");
            param.Add("oncompletetarget", gameObject);

            iTween.MoveTo(MayorKey, param);
        }
    }

    public void SwitchFinish()
    {
        FSM.SendEvent("ANGERS_EXT / ACTION");
    }

    public void TryAnswer(int rep)
    {
        if (index == rep)
        {
            FSM.SendEvent("ANGERS_EXT / WIN_MINI_GAME");
        }
        else
        {
            FSM.SendEvent("ANGERS_EXT / RESTART_MINI_GAME");
        }
    }
}
