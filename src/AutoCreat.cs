/*
 * Spawns the game prefab at the origin, aims it at target's x position, and keeps doing so once
 * per second.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;

public class AutoCreat : MonoBehaviour {

	public Transform target;
	public GameObject game;
	// Use this for initialization
	void Start () {
		GameObject arrow = Instantiate(game,new Vector3(0,0,0),Quaternion.identity);
		arrow.GetComponent<MovingTest>().SetUp(target.position.x);
		Timing.RunCoroutine(Creat());
	}

	IEnumerator<float> Creat()
	{
		yield return Timing.WaitForSeconds(1);
		GameObject arrow = Instantiate(game,new Vector3(0,0,0),Quaternion.identity);
		
		arrow.GetComponent<MovingTest>().SetUp(target.position.x);
		// Each pass starts a new copy of itself, so spawning repeats every second without a loop.
		Timing.RunCoroutine(Creat());
	}
}
