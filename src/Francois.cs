/*
 * Marks a character object; Start caches its Character and the first Animator found on it or its
 * children.
 */
using UnityEngine;

[RequireComponent (typeof(Character))]

public class Francois : MonoBehaviour {

	private Character _character;
	private Animator _animator;
	
	private Uni2DSprite hat;
	
	public void Start () 
	{
		_character = GetComponent<Character>();
		_animator = GetComponentInChildren<Animator>();
	}
	
}
