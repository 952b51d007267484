/*
 * Drives the train with DOTween. StartMoveTrain slides it in to x = 0 and MoveTrain slides it out
 * to x = -17, each over 5 seconds with sound, smoke and wheel animation. Five-second coroutines
 * then stop the sound, and after leaving the train is moved to x = 17 so the next entrance comes
 * from the right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TrainMove : MonoBehaviour {

	public static TrainMove instance;
	public Animator Wheels;
	public AudioSource TrainSound;
	public ParticleSystem smokeTrain;
	void Awake()
	{
		instance=this;
	}
	void OnEnable()
	{
		
	}
	public void StartMoveTrain()
	{
		TrainSound.Play();
		smokeTrain.Play();
		Wheels.enabled = true;
		transform.DOMoveX(0f, 5f, false);
		
     StartCoroutine("StopWheels");
	}
    IEnumerator StopWheels()
    {
         yield return new WaitForSeconds(5);
		 // The help button appears only once the train has stopped.
		 GameManagerScript.GM.EnableHelpButton();
		 TrainSound.Stop();
        Wheels.enabled = false;
    }
	public void MoveTrain()
	{
		TrainSound.Play();
		smokeTrain.Play();
		Wheels.enabled = true;
		transform.DOMoveX(-17f, 5f, false);
		StartCoroutine("ResetPosTrain");
	}
	IEnumerator ResetPosTrain()
	{
		yield return new WaitForSeconds(5);	
		TrainSound.Stop();
		transform.position = new Vector2(17f, transform.position.y);
	}
	public void TrainStartPos()
	{
		TrainSound.Stop();
		StopAllCoroutines();
		// Completes and restarts every DOTween tween in the game, not only the train's, before
		// placing the train at x = 17.
		DOTween.CompleteAll();
		DOTween.RestartAll();
		transform.position = new Vector2(17f, transform.position.y);
		
		
	}
	
}
