using UnityEngine;

/// <summary>
/// "Who is it" mini-game: nine notables are shuffled over nine slots, one is shown as a small copy,
/// and the player picks it.
/// </summary>
public class AngersIntController : LevelController
{
    // Tableau des positions des Notables
    Vector3[] _posNoble;
    // Tableau des positions des Anchors
    Vector3[] _posAnchor;
    // Tableau des objets des Notables
    GameObject[] _objNoble;
    // Tableau des objets des Anchors
    GameObject[] _objAnchor;
    // Tableau de boolean incidant si la position est deja prise
    bool[] _flagPos;
    // Le notable a trouver
    int _goodNotable;

    GameObject _notableScale;
    GameObject _answer;

    public override void Start ()
    {
        // Creation des tableaux
        _posNoble = new Vector3[9];
        _posAnchor = new Vector3[9];
        _objNoble = new GameObject[9];
        _objAnchor = new GameObject[9];
        _flagPos = new bool[9];

        // Recuperation des objets Notable ET des positions
        for (int i = 0; i < 9; i++)
        {
            // Needs scene objects named Notable1 to Notable9 and AnchorNotable1 to AnchorNotable9.
            _objNoble[i] = GameObject.Find("Notable" + (i+1));
            _objAnchor[i] = GameObject.Find("AnchorNotable" + (i+1));
            // Starting positions are kept once, so that each shuffle reuses the same nine slots.
            _posNoble[i] = _objNoble[i].transform.localPosition;
            _posAnchor[i] = _objAnchor[i].transform.localPosition;
        }
        base.Start();
    }
	
	void Update ()
    {

	}

    void _changeLayersRecursively(Transform trans)
    {
        foreach (Transform child in trans)
        {
            // Every descendant of the copy moves to layer 1, but the root keeps its own layer.
            child.gameObject.layer = 1;
            _changeLayersRecursively(child);
        }
    }

    public void initWhoIs()
    {
        initPosNotable();
        chooseNotable();

        FSM.SendEvent("ANGERS_INT / INIT_MINI_GAME_DONE");

        if(_answer != null)
        {
            Destroy(_answer);
        }

        // The copy clones the notable as it is now, at half scale under "NotableScale", replacing
        // any earlier copy.
        _answer = (GameObject)Instantiate(_objNoble[_goodNotable]);

        if(_notableScale == null)
        {
            _notableScale = GameObject.Find("NotableScale");
        }

        _answer.transform.SetParent(_notableScale.transform);

        _answer.transform.localPosition = new Vector3(0f, 0f, 0f);
        _answer.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        _changeLayersRecursively(_answer.transform);
    }

    public void initPosNotable()
    {
        //Remise à zero de la verification de positions
        for(int i = 0; i < 9; i++)
        {
            _flagPos[i] = false;
        }

        //Positionement aléatoire de chaque Notable sur une positions aléatoire
        bool alreadyDone = true;

        // Picks random slots again until a free one is found, so each notable gets a different
        // slot. The last ones can take several tries.
        for(int i = 0; i < 9; i++)
        {
            alreadyDone = true;
            while(alreadyDone)
            {
                int rand = Random.Range(0, 9);

                // Si l'objet n'occupe pas encore cette position
                if (!_flagPos[rand])
                {
                    _objNoble[i].transform.localPosition = new Vector3(_posNoble[rand].x, _posNoble[rand].y, _posNoble[rand].z);
                    _objAnchor[i].transform.localPosition = new Vector3(_posAnchor[rand].x, _posAnchor[rand].y, _posAnchor[rand].z);
                    _flagPos[rand] = true;
                    alreadyDone = false;
                }
            }
        }
    }

    public void chooseNotable()
    {
        // Int range, so the result is 0 to 8.
        _goodNotable = UnityEngine.Random.Range(0, 9);
    }

    public void tryAnswer(int i)
    {
        if(i != _goodNotable)
        {
            FSM.SendEvent("ANGERS_INT / BAD_ANSWER");
        }
        else
        {
            FSM.SendEvent("ANGERS_INT / GOOD_ANSWER");
        }
    }
}
