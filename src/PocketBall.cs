/*
 * Drives a thrown ball in the catch scene: a swipe or the Jump button picks a throw, FixedUpdate
 * turns it into one physics impulse, and trigger contacts either return the ball to its holding
 * point or start the catch sequence. Update reads touch input until prueba is set, and after that
 * it glides the ball to posInstance and later back to the manager's center point. Catched is a
 * timed coroutine that plays effects, rolls the catch chance, and then either returns to the city
 * scene or readies the next throw. Ball counts live in ManagerCity.cantPokeball, indexed by numReg
 * and reduced once per throw.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PocketBall : MonoBehaviour {
	[SerializeField] private MeshRenderer btnPokeball;
	/// <summary>
	/// Seconds the current touch has been held; only a release after at least 0.2 s can throw.
	/// </summary>
	private float timeTouch;
	public bool directionChosen;
	private bool inTimeTouch;
	public bool ready;
	private bool rotateNow;
	private bool inAnim;
	public GameObject particle;
	public GameObject particle1;
	public GameObject particle2;
	public GameObject cloud;
	public GameObject star;
	public GameObject efect;
	private Rigidbody rb;
	public Transform pokeballPos;
	public Transform enemy;
	private Vector2 startPos;
	private Vector2 direction;
	public Vector3 pokePos;
	private ManagerCity managerCity;
	public ManagerCatch managerCatch;
	private backgroundCamera bc;
	/// <summary>
	/// Upper bound for the catch roll: Random.Range(0, 5) yields 0 to 4 and the catch succeeds when
	/// the roll is at or below this value. For example, 2 gives 3 chances in 5, a negative value
	/// never catches and 4 or more always does.
	/// </summary>
	public int maxRandomCatch;
	public string animCatch, animCatchYes, animOpen;
	/// <summary>
	/// Ball type index; it selects the count in cantPokeball, the ray material and the effect
	/// color.
	/// </summary>
	public int numReg;
	private Color currentColor;
	public moveCamera mCamera;
	private GameObject finalPosCubeball;
	private bool barra;
	public bool pulsado;
	public bool prueba;
	/// <summary>
	/// Catch-sequence stages: reached the side point, reached the center point, and the request to
	/// return to center.
	/// </summary>
	public bool llegoPtoSup, llegoPtoCentro, comeBackCenter;
	private Vector3 posEnemy;
	/// <summary>
	/// Side point the ball flies to after hitting the creature, picked from the sign of the ball's
	/// x position on contact.
	/// </summary>
	public Vector3 posInstance;
	private Vector3 target;
	/// <summary>
	/// Speed, in units per second, of the final move toward FinalPosCubeball.
	/// </summary>
	private float smoothFactor = 1;
	private Ads ads;
	public Material[] materialRay;

	/// <summary>
	/// Finds every collaborator by tag, so each tagged object must exist in the scene when the ball
	/// spawns. The ball starts weightless at the holding point with input unlocked.
	/// </summary>
	private void Start () {
		finalPosCubeball = GameObject.FindGameObjectWithTag ("FinalPosCubeball");
		comeBackCenter = false;
		prueba = false;
		llegoPtoSup = false;
		llegoPtoCentro = false;
		mCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<moveCamera>();
		managerCatch = GameObject.FindGameObjectWithTag ("CodeMaster").GetComponent<ManagerCatch>();
		rb = gameObject.GetComponent<Rigidbody>();
		// Gravity stays off until a throw, so the ball hangs at the holding point.
		rb.useGravity = false;
			directionChosen = false;
		managerCity = GameObject.FindGameObjectWithTag ("Code").GetComponent<ManagerCity>();
		bc = GameObject.FindGameObjectWithTag ("Background").GetComponent<backgroundCamera>();
		inTimeTouch = false;
			ready = false;
		inAnim = false;
		pokeballPos = GameObject.FindGameObjectWithTag ("PokeballPos").GetComponent<Transform>();
		enemy = GameObject.FindGameObjectWithTag ("EnemyCollider").GetComponent<Transform> ();
		pulsado = false;
		managerCatch.panelDontTouch.SetActive(false);
		transform.position = pokeballPos.position;
		transform.rotation = pokeballPos.rotation;
		ads = GameObject.FindGameObjectWithTag ("Ads").GetComponent<Ads> ();
	}

	private void Update () {
		// Touch input is read only before a catch; once Catched sets prueba, Update instead drives
		// the ball's scripted moves.
		if (prueba == false) {
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch (0);
				switch (touch.phase) {
				case TouchPhase.Began:
					directionChosen = false;
					startPos = touch.position;
					timeTouch = 0;
					direction = Vector2.zero;
					inTimeTouch = true;
					break;
				case TouchPhase.Moved:
					// Offset from the touch start in screen pixels; its x later sets spin and
					// sideways force, and its y sets the throw strength.
					direction = touch.position - startPos;
					break;
				case TouchPhase.Ended:
					// A throw needs a hold of at least 0.2 s and an upward drag of at least 200
					// pixels; shorter or flatter swipes are ignored and the ball stays put.
					if (timeTouch >= 0.2f && direction.y >= 200) {
						inTimeTouch = false;
						directionChosen = true;
						ready = false;
						this.managerCatch.panelDontTouch.SetActive (true);
					}
					break;
				}
			}
		} else {
			if (llegoPtoSup == false) {
				// Lerping by deltaTime*5 closes a fixed share of the remaining gap each frame, so
				// the ball slows as it nears and only the 0.05 distance check ends the move.
				transform.position = Vector3.Lerp (transform.position, posInstance, Time.deltaTime * 5);
				Vector3 d = transform.position-posInstance;
				if (d.magnitude < 0.05) {
					llegoPtoSup = true;
				}
			}

			// Starts only after Catched sets comeBackCenter, about 2.1 s after the open animation;
			// the larger factor 8 and the 0.06 cutoff end it.
			if (comeBackCenter && llegoPtoCentro == false) {
				transform.position = Vector3.Lerp (transform.position, managerCatch.posCentro.position, Time.deltaTime *8);
				transform.rotation = Quaternion.Lerp (transform.rotation, managerCatch.posCentro.transform.rotation, Time.deltaTime *8);
				Vector3 d = transform.position-managerCatch.posCentro.position;
				if (d.magnitude < 0.06) {
					llegoPtoCentro = true;
				}
			}
		}
		// The Jump button throws without a swipe; pulsado blocks repeats until the ball touches
		// the ground again.
		if (Input.GetButtonDown ("Jump") && !pulsado) {
			barra = true;
			directionChosen = true;	
			pulsado = true;
			this.managerCatch.panelDontTouch.SetActive (true);
		}
		if (inTimeTouch) {
			// timeTouch counts the current touch only: Began starts it afresh, with the direction.
			timeTouch += Time.deltaTime;
		}
		// While flying, the ball tumbles by a random 0–15 degrees per frame about its right axis
		// and spins about its up axis by 3% of the swipe's x offset.
		if (rotateNow) {
			gameObject.transform.Rotate (Vector3.right * Random.Range(0f, 15f));
			gameObject.transform.Rotate(Vector3.up * direction.x * 0.03f);
		}
		// Set by Catched near the end of the sequence; the ball then moves toward FinalPosCubeball
		// at smoothFactor units per second.
		if (managerCatch.cameraApproach) {
			
			var step = smoothFactor * Time.deltaTime;

			transform.position = Vector3.MoveTowards(
				transform.position, 
				finalPosCubeball.transform.position, step);
		}
	
	}

	/// <summary>
	/// Turns a chosen throw into a single impulse on the next physics step, then clears
	/// directionChosen so the impulse is applied once and the count drops by exactly one per throw.
	/// </summary>
	private void FixedUpdate() {
		if (directionChosen) {
			rb.useGravity = true;
			rb.isKinematic = false;

			if (barra == true) {
				// Keyboard throws use a random upward impulse of 12 to 18; sideways force still
				// comes from the last swipe's x offset.
				rb.AddRelativeForce (direction.x * 0.01f, Random.Range(12f, 18f), 8, ForceMode.Impulse);
			} else {
				// Swipe throws scale with the drag: a 400-pixel upward drag gives 400 × 0.03 = 12
				// upward, with a fixed 8 forward in the ball's own axes.
				rb.AddRelativeForce (direction.x*0.01f, direction.y * 0.03f, 8, ForceMode.Impulse);

			}
			directionChosen = false;
			rotateNow = true;
			managerCity.cantPokeball [numReg]--;
		}
	}

	/// <summary>
	/// Ground contact ends a missed throw; contact with the creature's catch collider starts the
	/// catch.
	/// </summary>
	private void OnTriggerEnter(Collider col) {
		if (col.gameObject.CompareTag ("Ground")) {
			// With no balls of this type left, the ball is removed and the manager is told.
			// Destroy takes effect at the end of the frame, so the reset below still runs.
			if (managerCity.cantPokeball [numReg] <= 0) {	
				Destroy(gameObject);
				managerCatch.CheckCubeballsAcount ();
				barra = false;
			} 
			pulsado = false;
			rb.useGravity = false;
			rb.isKinematic = true;
			rotateNow = false;
			transform.position = pokeballPos.position;
			transform.rotation = pokeballPos.rotation;	
			this.managerCatch.panelDontTouch.SetActive (false);
		} 
		if (col.gameObject.CompareTag ("EnemyColliderCatch")) {
			barra = false;
			pokePos = gameObject.transform.position;
			// The ball is frozen in place so physics does not act against the scripted catch
			// moves.
			rb.useGravity = false;
			rb.isKinematic = true;
			rotateNow = false;
			gameObject.transform.rotation = pokeballPos.rotation;
			posEnemy = col.transform.position;
			col.GetComponentInParent<Pixelmon>().Destroy();
			GetComponent<SphereCollider>().isTrigger = false;
			target = col.transform.position;
			// Positive x sends the ball to the right-hand point, otherwise to the left-hand one.
			if (transform.position.x > 0) {
				posInstance = managerCatch.posDerecha.transform.position;
			} else {
				posInstance = managerCatch.posIzquierda.transform.position;
			}

			StartCoroutine (Catched ());
		}
	}

	/// <summary>
	/// Runs the timed catch: about 4.7 s of animation and effects before the camera approach, 3 s
	/// more before the roll, then a success or escape branch with its own waits.
	/// </summary>
	IEnumerator Catched () {
		// Setting prueba hands Update over to the scripted moves and stops touch input.
		prueba = true;
		mCamera.touched = true;
		ChangeColorEfect (numReg);
		// The ray effect keeps the full-alpha color; the two other effects get the same color at
		// alpha 0.02.
		Color currentColorRay = currentColor;
		currentColor.a = 0.02f;
		yield return new WaitForSeconds (0.1f);
		// Looking at the creature and then turning 180 degrees leaves the ball facing away from
		// it.
		transform.LookAt (posEnemy);
		transform.Rotate (0, 180, 0);
		yield return new WaitForSeconds (0.3f);
		GetComponent<Animation> ().Play (animOpen);
		GameObject efecto = Instantiate (particle, posInstance, particle.transform.rotation) as GameObject;
		efecto.GetComponent<ParticleSystem> ().startColor = currentColorRay; 
		efecto.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().material = materialRay[numReg];
		efecto.transform.LookAt (posEnemy);
		Destroy (efecto, 1.5f);
		GameObject efecto1 = Instantiate (particle1, gameObject.transform.position, particle.transform.rotation) as GameObject;
		efecto1.GetComponent<ParticleSystem> ().startColor = currentColor; 
		efecto1.transform.parent = transform;
		Destroy (efecto1, 1.4f);
		GameObject efecto2 = Instantiate (particle2, posEnemy, particle.transform.rotation) as GameObject;
		efecto2.GetComponent<ParticleSystem> ().startColor = currentColor; 
		efecto2.transform.parent = transform;
		Destroy (efecto2, 0.8f);


		yield return new WaitForSeconds (2f);
		yield return new WaitForSeconds (0.1f);
		comeBackCenter = true;
		managerCatch.catched = true;
		yield return new WaitForSeconds (1f);
		// Physics is briefly enabled so the ball drops for 0.8 s before it is frozen again for the
		// closing animation.
		rb.useGravity = true;
		rb.isKinematic = false;
		yield return new WaitForSeconds (0.8f);
		GetComponent<Animation> ().Play (animCatchYes);
		rb.useGravity = false;
		rb.isKinematic = true;

		yield return new WaitForSeconds (0.2f);
		// Cloud and star spawn 0.5 units toward negative z from the ball.
		GameObject efecto3 = Instantiate(cloud, new Vector3(transform.position.x, 
			transform.position.y, transform.position.z-0.5f), 
			cloud.transform.rotation) as GameObject;
		Destroy(efecto3, 3f);

		GameObject efecto4 = Instantiate(star, new Vector3(transform.position.x, 
			transform.position.y, transform.position.z-0.5f), 
			star.transform.rotation) as GameObject;
		Destroy(efecto4, 3f);
		yield return new WaitForSeconds (0.5f);
		managerCatch.cameraApproach = true;
		yield return new WaitForSeconds (3f);
		int rand = Random.Range (0, 5);
			if (rand <= maxRandomCatch) {
				
			managerCatch.txt_CubemonEscape.GetComponent<Text> ().text = "Perfect !!!  you have a new cubemon";
			managerCity.hunter++;
			managerCatch.txt_CubemonEscape.SetActive (true);
			Debug.Log (this.managerCity.listCubemonCatched);
			// Makes the caught creature's button usable and frees its map point and slot in the
			// city manager.
			managerCity.Btn_cubemon [managerCity.numberPixel].interactable = true;
			managerCity.pointsInUse [managerCity.numberPoint] = false;
			managerCity.pixelInUse [managerCity.numberPoint] = 0;
			managerCity.contPixEnPantalla--;
			btnPokeball = GameObject.FindGameObjectWithTag ("BtnCtroPokeball").GetComponent<MeshRenderer>();
			// On success the button turns opaque red; on escape it turns white.
			btnPokeball.material.color = new Color (1,0,0,1);
			yield return new WaitForSeconds (3f);
			GameObject efectDontCatch = Instantiate(this.efect, new Vector3(transform.position.x, 
				transform.position.y, transform.position.z-0.5f), 
				efect.transform.rotation) as GameObject;
			efectDontCatch.transform.parent = transform;	
			
			ChangeColorEfect (numReg);
			efectDontCatch.GetComponent<ParticleSystem> ().startColor = currentColor;
			foreach (Transform children in efectDontCatch.transform) {
				children.GetComponent<ParticleSystem> ().startColor = currentColor;
			}
			MeshRenderer[] mesh = transform.GetComponentsInChildren<MeshRenderer> ();
			int i = 0;
			while (i < mesh.Length) {
				i++;
			}
			yield return new WaitForSeconds (3f);

			bc.StopCamera ();
			// Clamps a count that went below zero back to zero before returning to the city.
			if (managerCity.cantPokeball [numReg] <= 0) {
				managerCity.cantPokeball [numReg] = 0;
			}
			// Switches back to the city cameras, scene and background music, then clears the catch
			// UI and flags.
			managerCity.mainCameraCatch.enabled = false;
			managerCity.mainCameraCity.enabled = true;
			managerCity.sceneCatch.SetActive (false);
			managerCity.sceneCity.SetActive (true);
			managerCity.audioSource.clip = managerCity.soundBackgroundCity;
			if (managerCity.music) {
				managerCity.audioSource.Play ();
			}
			managerCatch.panelDontTouch.SetActive (false);
			managerCatch.txt_CubemonEscape.SetActive (false);
			managerCatch.catched = false;
			mCamera.touched = false;
			// Destroy is deferred to the end of the frame, so the bookkeeping and interstitial
			// below still run in this step.
			Destroy (gameObject);
			// Only creatures neither unlocked in a save nor catched earlier in this session are added,
			// so catching one again does not count twice.
			if (PlayerPrefs.GetInt ("CubemonUnlocked" + managerCity.numberPixel) == 0 && !managerCity.listCubemonCatched.Contains (managerCity.numberPixel)) {
				managerCity.listCubemonCatched.Add (managerCity.numberPixel);
				managerCity.cubemonsCatched++;
				managerCity.CubemonData (managerCity.numberPixel);
			}
				ads.Interestitial ();
				yield return 0;
		} else {
			managerCatch.txt_CubemonEscape.GetComponent<Text> ().text = "I am sorry. It has escaped";
			managerCatch.txt_CubemonEscape.SetActive (true);
			btnPokeball = GameObject.FindGameObjectWithTag ("BtnCtroPokeball").GetComponent<MeshRenderer>();
			btnPokeball.material.color = new Color (1,1,1,1);
			yield return new WaitForSeconds (2f);
			ChangeColorEfect(numReg);
			GameObject efectDontCatch = Instantiate(this.efect, new Vector3(transform.position.x, 
				transform.position.y, transform.position.z - 0.5f), 
				efect.transform.rotation) as GameObject;
			efectDontCatch.transform.parent = transform;
			efectDontCatch.GetComponent<ParticleSystem> ().startColor = currentColor;
			foreach (Transform children in efectDontCatch.transform) {
				children.GetComponent<ParticleSystem> ().startColor = currentColor;
			}
			// Hiding every child mesh makes the ball vanish behind the escape effect.
			MeshRenderer[] mesh = transform.GetComponentsInChildren<MeshRenderer> ();
			int i = 0;
			while (i < mesh.Length) {
				mesh [i].enabled = false;
				i++;
			}	

			yield return new WaitForSeconds (2f);
			// If this ball type is used up, the ball is removed; otherwise the manager sets up
			// another ball of the same type. In both cases a new creature is spawned.
			if (managerCity.cantPokeball [numReg] <= 0) {
				mCamera.touched = false;
				Destroy (gameObject);
				managerCatch.CheckCubeballsAcount ();
				managerCatch.InstancioPixelmonNuevo ();
				pulsado = false;
			} else {
				mCamera.touched = false;
				managerCatch.ElijoPokeball (numReg);
				managerCatch.InstancioPixelmonNuevo ();

			}
		
		} 
		yield return 0;
	}
	/// <summary>
	/// Sets currentColor from the ball type for indices 0 to 3, each opaque; any other index leaves
	/// the previous color in place.
	/// </summary>
	public void ChangeColorEfect(int typeCubeball) {
		switch (typeCubeball) {
		case 0:
			currentColor = new Color ( 0.5f, 0.29f, 0.153f, 1);
			break;
		case 1:
			currentColor = new Color ( 0f, 0.376f, 0.604f, 1);
			break;
		case 2:
			currentColor = new Color ( 0.267f, 0.773f, 0.141f, 1);
			break;
		case 3:
			currentColor = new Color ( 0.6f, 0.196f, 1f, 1);
			break;
		}
	} 
}
