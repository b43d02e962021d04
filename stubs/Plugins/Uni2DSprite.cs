// Stand-in for the Uni2D plug-in's sprite component (not its code): a field's type only.
using UnityEngine;

public class Uni2DSprite : MonoBehaviour { }
