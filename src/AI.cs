/*
 * Drifts the object by a random per-frame step re-rolled on a timer, spins it, mirrors it back
 * into view when it leaves, and ends the game when clicked.
 */
using UnityEngine;

public class AI : MonoBehaviour {
	
	Vector3 direction = Vector3.zero;
	public float maxVelocity = 0.2f, maxChangeRate = 5.0f, acceleration = 10.0f;
	float rotSpeed = 1.0f;
	
	void Start () {
		// The repeat interval is drawn once, so each object keeps its own fixed period between 1
		// and maxChangeRate seconds.
		InvokeRepeating("ChangeDirection", 0, Random.Range(1, maxChangeRate));
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position += direction;
		gameObject.transform.Rotate(Vector3.up * rotSpeed);
	}
	
	void OnBecameInvisible() {
		// Mirrors through the origin, so (8, -3, 0) becomes (-8, 3, 0) on the opposite side.
		gameObject.transform.position = -gameObject.transform.position;
	}
	
	void  OnMouseDown() {
		Camera.main.GetComponent<GameManager>().GameOver();
	}
	
	void ChangeDirection () {
		direction = new Vector3( Random.Range(-maxVelocity,maxVelocity), Random.Range(-maxVelocity,maxVelocity), 0 );
	}
}
