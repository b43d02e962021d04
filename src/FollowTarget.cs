/*
 * Makes a Character trail a target along x on each physics step. Within stopFollowing it turns
 * toward the target and stops, beyond that it walks toward it, and beyond teleportation it jumps
 * to stopFollowing short of the target and plays a spark and a sound. Awake disables the component
 * when no target is set, so FixedUpdate never runs without one.
 */
using UnityEngine;


[RequireComponent(typeof(Character))]
public class FollowTarget : MonoBehaviour {

	public GameObject target;
	public Animator TeleportationSpark;
	public AudioClip TeleportationAudio;

	//distance minimale pour entrer dans la phase de téléportation
	public float teleportation = 12;

	//distance minimale du jumba avec le joueur ( en x )
	public float stopFollowing = 4;
	
	private Character _character;
	private Animator _animator;
	private bool _moving;
	private AudioSource _audio;
	
	public void Awake(){
		_character = this.GetComponent<Character> ();
		_audio = GetComponent<AudioSource>();
	
		_animator = GetComponentInChildren<Animator> ();
		
		if (target == null) {
			enabled = false;
		}
	}

	public void Teleportation() {
		TeleportationSpark.Play("teleportation_spark");
		_audio.clip = TeleportationAudio;
		_audio.Play ();
	}
	
	public void FixedUpdate(){
		// Positive when the target is to the right.
		float distanceX = target.transform.position.x - transform.position.x;
		float localY = target.transform.localPosition.y + 0.1f;
		float actualY = transform.localPosition.y + 0.1f;

		//on teleporte le jumba en face  du personnage pour qu'il ne fasse pas d'u-turn
		if (distanceX > teleportation || distanceX < -teleportation) {
			Vector3 newPos = new Vector3();

			if (distanceX < 0) {
				// The jump lands stopFollowing short of the target: a distance of 15 with
				// stopFollowing 4 moves 11.
				newPos.Set(distanceX + stopFollowing, 0, 0);
			} else {
				newPos.Set(distanceX - stopFollowing, 0, 0);
			}

			// fix position after u-turn
			if (transform.eulerAngles.y > 90) {
				// Translate works in local space, so when the object is turned around (y above 90)
				// its local x points the other way and the offset is negated.
				newPos.x *= -1;
			}

			transform.Translate(newPos);
			// After the jump, local y is set to the target's local y plus 0.1.
			Vector3 newLPos = new Vector3(transform.localPosition.x, localY, transform.localPosition.z);
			transform.localPosition = newLPos;
			Teleportation();
		
		} else if (distanceX < stopFollowing && distanceX > -stopFollowing) {
			if(distanceX > 0){
				_character.LookRight();
			} else {
				_character.LookLeft();
			}
			_character.Stop();
			_moving = false;
		} else if (distanceX > 0) {
			// The first frame of a walk passes true as the second argument, and later frames pass
			// false. _moving tracks this and is cleared when the character stops.
			if(!_moving){
				_character.MoveRight(true, true);
				_moving = true;
			} else {
				_character.MoveRight(true, false);
			}
		} else {
			if (!_moving) {
				_character.MoveLeft(true, true);
				_moving = true;
			} else {
				_character.MoveLeft(true, false);
			}
		}
	}
}
