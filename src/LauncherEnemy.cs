using UnityEngine;
using System.Collections;

// The rocket-launcher soldier. While it lives and the game is not paused it launches a rocket
// every fireInterval seconds: GameManager plays the explosion for isRocketFire, and each rocket
// takes damage off the player's health.
public class LauncherEnemy : MonoBehaviour
{
	[System.NonSerialized]
	public static bool isRocketFire = false;
	public float fireInterval = 5f;
	public int damage = 100;
	private float nextFire;

	void Start () {
		nextFire = Time.time + fireInterval;
	}

	void Update () {
		if (!GameManager.isPause && Time.time >= nextFire) {
			nextFire = Time.time + fireInterval;
			isRocketFire = true;
			GameManager.MAX_HEALTH -= damage;
		}
	}
}
