/*
 * Shakes this object's rotation around z and its position on x and y with iTween, once in Start
 * and again on each Shake call.
 */
using UnityEngine;
using System.Collections;

public class CameraFx : MonoBehaviour
{
    public float Time = 1f;
    /// <summary>
    /// Shared between calls: the overloads add time and delay, _doShake adds axis keys, and Clear
    /// empties it so the next call starts fresh.
    /// </summary>
    private Hashtable param = new Hashtable();

    void Start()
    {
        Shake();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Shake()
    {
        _doShake();
    }

    public void Shake(float time)
    {
        param.Add("time", time);
        _doShake();
    }

    public void Shake(float time, float delay)
    {
        param.Add("delay", delay);
        param.Add("time", time);
        _doShake();
    }

    private void _doShake()
    {
        param.Add("z", 10);
        iTween.ShakeRotation(gameObject, param);
        // z is removed so the position shake only moves x and y.
        param.Remove("z");

        param.Add("x", 1);
        param.Add("y", 1);
        iTween.ShakePosition(gameObject, param);

        param.Clear();
    }
}
