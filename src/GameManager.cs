using UnityEngine;

public class GameManager : MonoBehaviour {
	
	private float currentExponent;
	
	public GameObject[] players;
	public GameObject[] textCallouts;
	public int count;
	
	// Use this for initialization
	void Start () {
		
		//set up text callout
		GameObject newTxt = Instantiate(textCallouts[0], Vector3.zero, Quaternion.identity);
		Destroy(newTxt, 3);
		
		NewLevel(true);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("escape")) Application.Quit();
	}
	
	public void NewLevel(bool firstRun) {
		
		//alter exponent, then spawn
		count++;
		// count starts at 0 and is raised before use, so the first level has 2 sprites, then 4, 8
		// and so on.
		currentExponent = Mathf.Pow(2, count);
		
		if( firstRun == false ) {
			
			GameObject[] foundTxt = GameObject.FindGameObjectsWithTag("txt");	
			foreach (GameObject obj in foundTxt) {
				if (obj != null) {
					Destroy (obj);
				}
			}
			
			DestroyAllSprites ();
		}
		
		//takes 3 seconds for all text to disappear first
		Invoke("SpawnPlayers", 3);
		
		//set up text callout
		GameObject newTxt = Instantiate(textCallouts[1], Vector3.zero, Quaternion.identity);
		newTxt.GetComponent<TextMesh>().text = "exponent: " + currentExponent.ToString();
		Destroy(newTxt, 3);
	}
	
	private void SpawnPlayers() {
		//spawn 1 debug player
		Instantiate(players[0], Vector3.zero, Quaternion.identity);
			
		//spawn all the rest
		for(int i=0; i<currentExponent-1; i++) {
			Instantiate(players[1], Vector3.zero, Quaternion.identity);
		}
	}
	
	private void DestroyAllSprites() {
		
		GameObject[] foundSprites = GameObject.FindGameObjectsWithTag("s");	
		foreach (GameObject obj in foundSprites) {
			if (obj != null) {
				Destroy (obj);
			}
		}
	}
	
	public void GameOver() {
		DestroyAllSprites ();
		Instantiate(textCallouts[2], Vector3.zero, Quaternion.identity);
		
		// The game-over text stays up for 2 seconds before the scene reloads, which resets count.
		Invoke("ReloadGame", 2.0f);
	}
	
	void ReloadGame () {
		#pragma warning disable 618
		Application.LoadLevel(Application.loadedLevel);
		#pragma warning restore 618
	}
	
}
