/*
 * Drives one falling grain while the malt game is in its Started state. The grain falls with
 * growing speed and spins. A tap or click whose ray hits the intact grain swaps in the crushed
 * model, doubles the fall speed and adds score. The grain destroys itself once it drops below a
 * height limit, which is higher for a crushed grain than for an intact one.
 */
using UnityEngine;

public class GrainTapDetector : MonoBehaviour {
	private MaltGameLogic maltGameLogic;
	private bool isCrushed = false;
	private ScoreCounter scoreCounter;
	private float speed = 0.05f;
	private float angleSpeed = 1.0f;
	
	public GameObject mainGrain;
	public GameObject crushGrain;
	
	private int Score {
		get {
			return scoreCounter.Score;
		}
		set {
			scoreCounter.Score = value;
		}
	}

	void Start() {
		crushGrain.SetActive(false);
		mainGrain.SetActive(true);
		
		// These values are per second, as is the fall acceleration below.
		speed = Random.Range(220.0f, 396.0f);
		angleSpeed = Random.Range(40.0f, 240.0f);
		scoreCounter = GameObject.Find("/ScoreCounter").GetComponent<ScoreCounter>();
		maltGameLogic = GameObject.Find("/GameLogic").GetComponent<MaltGameLogic>();
		
		if (Camera.allCameras.Length == 0)
			print("Panic: no camera?");
	}
	
	void Update() {
		if (maltGameLogic.State != MaltGameLogic.GameState.Started) {
			return;
		}
		
		// objektet har trillat av storbilden -> ta bort objektet
		if ((!isCrushed && transform.position.y < -345.0f) || (isCrushed && transform.position.y < -290.0f)) {
			Destroy(gameObject);
		} else {	
			Camera camera = Camera.allCameras[0];
			
			// Every touch that begins this frame casts its own ray; the mouse button is checked
			// only when no touches are present.
			if (Input.touches.Length > 0) {
				foreach(Touch touch in Input.touches) {
					if (touch.phase == TouchPhase.Began) {
						Ray ray = camera.ScreenPointToRay(touch.position);
	       
						RaycastHit hit;
					   	if(Physics.Raycast(ray, out hit)) {
							hitDetected(hit);
			         	}
					}
				}
			} else if (Input.GetMouseButtonDown(0)) {
	            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
	        
	            RaycastHit hit;
	            if(Physics.Raycast(ray, out hit)) {
					hitDetected(hit);
	            }
			}
				
			// flytta objektet neråt
			Vector3 pos = transform.position;
			pos.y -= speed * Time.deltaTime;
			transform.position = pos;
			
			Vector3 angles = mainGrain.transform.eulerAngles;
			
			angles.y += angleSpeed * Time.deltaTime;
			
			mainGrain.transform.eulerAngles = angles;
			// 4.4 a frame at 30 frames a second.
			speed += 132.0f * Time.deltaTime;
		}
	}

	void hitDetected(RaycastHit hit) {
		// Every grain sees every ray hit, so only the grain whose own intact model was struck
		// reacts.
		if (System.Object.ReferenceEquals(hit.transform, mainGrain.transform)) {
			mainGrain.SetActive(false);
			crushGrain.SetActive(true);
			
			speed *= 2.0f;
			isCrushed = true;
			
			// Grains hit higher up score more: at y = 100 the grain gives 100000 + 15000, plus 0
			// to 49999 at random.
			Score += 100000 + (int)(transform.position.y * 150.0f) + Random.Range(0, 50000);
		}
	}	
}
