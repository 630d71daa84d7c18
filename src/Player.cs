using UnityEngine;

public class Player : MonoBehaviour {

	public bool debugPlayer;
	public Vector3 ambientForce;
	public GameObject wasdTxt;
	private GameManager gm;
	
	public float acceleration = 1.0f, maxSpeed = 0.2f, rotSpeed = 1.0f, forceRange = 0.2f, maxChangeRate = 5.0f;
	private float horz, vert;
	Vector3 direction = Vector3.zero;

	// Use this for initialization
	void Awake () {
		gm = Camera.main.GetComponent<GameManager>();
		
		//if > level 1, no need to have instructions onscreen
		if(gm.count > 1)
			wasdTxt.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("ChangeDirection", 0, Random.Range(1, maxChangeRate) );
	}
	
	// Update is called once per frame
	void Update () {
		Control();
		
		gameObject.transform.Rotate(Vector3.up * rotSpeed);
		if(debugPlayer) {
			gameObject.GetComponent<SpriteRenderer>().color = Color.red;
		}
	}
	
	void Control() {
		horz = Input.GetAxis("Horizontal");
		vert = Input.GetAxis("Vertical");
		
		// Lerp eases the steering toward the input axes instead of snapping to them.
		direction = Vector3.Lerp(direction, new Vector3(horz, vert, 0), acceleration * Time.deltaTime );
		
		// The random ambient drift is added to the input so the steered sprite moves like the
		// decoys, and the sum is capped at maxSpeed.
		gameObject.transform.position += Vector3.ClampMagnitude(direction + ambientForce, maxSpeed);
	}
	
	void OnBecameInvisible() {
		gameObject.transform.position = -gameObject.transform.position;
	}
	
	//same as AI class, but with additional ambient force
	void ChangeDirection () {
		ambientForce = new Vector3( Random.Range(-forceRange,forceRange), Random.Range(-forceRange,forceRange), 0 );
	}

	void  OnMouseDown() {
		// Clicking the steered sprite moves on to the next level.
		gm.NewLevel(false);
	}
}
