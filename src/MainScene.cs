using UnityEngine;
/// <summary>
/// Pi min zhu pi (kneading the kneed pit): This script attach to a scene's 3dModel,
/// must exsit with scene's 3dModel with name "PMZPPlayerCollider".when player climb 
/// too deep, use TooDepp message send to it.
/// </summary>
public class CPMZPController : MonoBehaviour{
	//the player action controller
	private CActionController cac;
	//main scene controller
	private CMainSceneController controller;
	//score need be subed
	public int subScore;
	//the prefab that present player's score
	public GameObject scorePrefab;
	/// <summary>
	/// Awake this instance,
	///- Find game control and get current player gameobject
	///- get player's action controller and set some its attribute
	/// </summary>
	private void Awake () {
		//find game controller
		GameObject gameObj = GameObject.FindWithTag("GameController");
		//get main scene controller
		controller = gameObj.GetComponent(typeof(CMainSceneController)) as CMainSceneController;
		//get action controller of current player gameobject
		cac = controller.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
		//if this gameobject has audio component
		if(audio){
			audio.playOnAwake = false;
			audio.loop = false;
		}//end if
	}//end function
	/// <summary>
	/// Tooos the deep.
	/// when player climb to this area, instatiate a score prefab, play some sound
	/// and send subscore message to CActionController. Then display a tip
	/// </summary>
	/// <param name='pos'>
	/// Position.
	/// </param>
	public void TooDeep(Vector3 pos){
		//if there is a score prefab
		if(scorePrefab){
			// The score text is turned to face away from the follow camera, so it reads correctly
			// from the player's view.
			Quaternion rotation = Quaternion.LookRotation(pos-controller.followCamera.transform.position);
			//instantiate it at hit.point
			GameObject scorePrefabInstance = Instantiate(scorePrefab,pos,rotation) as GameObject;
			//get it textMesh component
			TextMesh mesh = scorePrefabInstance.GetComponent(typeof(TextMesh)) as TextMesh;
			//put the subScore on it.
			mesh.text = subScore.ToString()+"$";
		}//end if
		//if this gameobject has a audioclip, play it when too deep happend
		if(audio && audio.clip){
			audio.Play();
		}//end if
		//get CActionController in current player
		cac = controller.CurrPlayer.GetComponent (typeof(CActionController)) as CActionController;
		//if there is not null
		if(cac){
			//message this player subScore
			cac.SendMessage("AddScore",subScore);
		}//end if
		// The tip shows for 10 seconds; the arguments are in the same order as the other
		// StaticAddTip calls.
		CGUITip.StaticAddTip(CResource.ID_STRING_PMZPTOODEEP,
								10.0f,-0.01f,TIPSTYLE.ERROR);
	}//end function
}
/// <summary>
/// Pi min zhu pi (kneading the kneed pit): This script attach to a scene's 3dModel,
/// must exsit with scene's 3dModel with name "PMZPDigger".when player stright arms,
/// the digger will detect dig mound.
/// </summary>
public class PMZPDigger : MonoBehaviour {
	//ray length
	public float rayLength;
	//collider of hit object
	private Collider diggerCollider;
	//digged mound of hit object
	private CDiggedMound dm;
	//the location in hit object of hit point
	private Vector3 relativePoint;
	//layer that ray to test
	public LayerMask layerMask;
	//width of x-Width
	public float xWidth;
	//width of y-Width
	public float yWidth;
	//power of digger
	public float power;
	// Use this for initialization
	void Start () {
	}//end function
	/// <summary>
	/// Fixeds the update.
	/// fix ray cast and dig mound when collider event detected
	/// </summary>
	void FixedUpdate () {
		RaycastHit hit;
		//cast a ray to the left side
		if(Physics.Raycast(this.transform.position,-this.transform.right,out hit,rayLength,layerMask)){
			//if there is no digger collider or hit collider change then
			//get the new hit collider  object's CDiggedMound component
			if(diggerCollider == null || diggerCollider != hit.collider){
				diggerCollider = hit.collider;
				dm = (diggerCollider.GetComponent(typeof(CDiggedMound))) as CDiggedMound;
			}
			//if there is a CDiggedMound
			if(dm){
				//find the location of hit point in hit object coordinate
				relativePoint = hit.transform.InverseTransformPoint(hit.point);
				//call dig funciton
				dm.SubDeformMesh(relativePoint,power,xWidth,yWidth);
			}//end if
		}//end if
	}//end function
}//end class
/// <summary>
/// Pi min zhu pi (kneading the kneed pit): This script attach to a scene's 3dModel,
/// must exsit with scene's 3dModel with name "PMZPMissionPipeCollider".when player climb 
/// lowest, show a tip or end this scene's game.
/// </summary>
public class PMZPMission : MonoBehaviour {
	/// <summary>
	/// The ccdm.
	/// an instance of CDiggedMound
	/// </summary>
	public CDiggedMound cdm;
	/// <summary>
	/// The next mission prefab.
	/// if there has next mission prefab, instantiate the next prefab,
	/// </summary>
	public GameObject nextMissionPrefab;
	/// <summary>
	/// The next mission inst.
	/// instantiate of next mission prefab
	/// </summary>
	private GameObject nextMissionInst;
	/// <summary>
	/// OnTriggerEnter is called when the Collider other enters the trigger.
	/// shows a mission tip
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	private void OnTriggerEnter(Collider other){
		//if collider is on layer 11
		if(other.gameObject.layer == 11){
			//then create a mission tip
			CMissionTip.NewMissionString(CResource.ID_STRING_MISSION_TARGET2+CResource.ID_STRING_PMZP_PING);
		}//end if
	}//end function
	/// <summary>
	/// Update this instance.
	/// Check if player has been deep enough
	/// </summary>
	private void Update () {
		// The mission counts as done once deep vertices exceed the mound's original vertex count
		// minus 150, so up to 150 vertices may remain undug.
		if(cdm&&(cdm.deepVertexNum > cdm.oldVertexs.Length - 150)){
			// nextMissionInst is checked for null so only one follow-up mission is created while
			// this object waits for Destroy to take effect.
			if(nextMissionPrefab && (nextMissionInst == null)){
				//instantiate next mission with player current position and rotation
				nextMissionInst = Instantiate(nextMissionPrefab,
								this.transform.position,this.transform.rotation) as GameObject;
				//set the mission's parent like this
				nextMissionInst.transform.parent = transform.parent;
				//destroy this cause it mission is completed
				Destroy(gameObject);
			}//end if
			// With no next-mission prefab, this is the last mission; MissionComplete is called
			// every frame while the depth condition holds.
			if(!nextMissionPrefab){
				//end the game
				CMainSceneController.instance.MissionComplete();
			}//end if
		}//end if
	}//end function
}//end class
/// <summary>
/// Enable chan dou: This script attach to a scene's 3dModel,
/// must exsit with scene's 3dModel with name "Foods2DLid" or "Foods2DSonWraith". when player enable
/// it setActive element diable its all needDisative element
/// </summary>
public class CEnableChanDou : MonoBehaviour {
	/// <summary>
	/// The need disative.
	/// the elements need to disative
	/// </summary>
	public GameObject[] needDisative;
	/// <summary>
	/// This function is called when the object becomes enabled and active,
	/// diable each element need diable
	/// </summary>
	void OnEnable(){
		foreach(GameObject go in needDisative){
			// Every entry must be assigned; a null element throws here when this object is
			// enabled.
			go.active = false;
		}
	}
}//end class
/// <summary>
/// House pieces (kneading the kneed pit): This script attach to a scene's
/// 3dModel.
/// </summary>
public class CHousePieces : MonoBehaviour {
	/// <summary>
	/// number of existing pieces
	/// </summary>
	public static int numOfPieces;
	/// <summary>
	/// attribute hp of pieces
	/// </summary>
	public float hp;
	//timer used to test is active
	private float timer;
	/// <summary>
	/// pieces maximum hp
	/// </summary>
	public float maxhp = 20;
	/// <summary>
	/// pieces damage range
	/// </summary>
	private float radius = 1;
	/// <summary>
	/// the pieces exit after this duration
	/// </summary>
	private float delayTime = 2;
	/// <summary>
	/// set when a trigger on layer 8 took this piece away
	/// </summary>
	private bool swallowed;
	// Use this for initialization
	void Start () {
		// numOfPieces counts live pieces across the scene; CPSCMission ends the mission when it
		// drops back to zero.
		numOfPieces++;
		hp = maxhp;
	}//end function
	// Update is called once per frame
	void Update () {
		//if this gameobject has rigidbody and is not kinematic
		if(rigidbody&&!rigidbody.isKinematic){
			//record the time
			timer += Time.deltaTime;
			//if the time save than delay
			if(timer > delayTime){
				//destroy this gameobject
				numOfPieces--;
				// The collider is removed before the object itself, so it stops blocking physics
				// right away.
				Destroy(collider);
				Destroy(gameObject);
			}//end if
		}//end if
	}//end function
	/// <summary>
	/// Damage the specified damage.
	/// subtract damage to hp,if hp less than zero, wake up other piece collider nearly
	/// </summary>
	/// <param name='damage'>
	/// Damage.
	/// </param>
	public void Damage(float damage){
		// Damage is scaled by frame time, so it acts as a rate applied for each frame a hit lasts.
		hp -= damage*Time.deltaTime;
		// At zero hp the rigidbodies of nearby pieces become non-kinematic, so they fall and start
		// their own two-second removal timers.
		if(hp <= 0){
			//if this piece has a hp lower than zero, destroy the collider
			Destroy(collider);
			//find the colliders in sphere radius
			Collider[] cols = Physics.OverlapSphere(this.transform.position,radius);
			//go through each of them, and set them not kinematic
			foreach(Collider c in cols){
				if(c.rigidbody){
					c.rigidbody.isKinematic = false;
				}
			}//end foreach
		}//end if
	}//end funciton
	/// <summary>
	/// Reset by the course being removed: this piece no longer counts, unless it already fell away
	/// or was taken away.
	/// </summary>
	void Reset(){
		if(timer <= delayTime && !swallowed) numOfPieces--;
	}//end function
	/// <summary>
	/// Raises the collision enter event.when collision happened, wake up this
	/// piece
	/// </summary>
	/// <param name='collisionInfo'>
	/// Collision info.
	/// </param>
	void OnCollisionEnter(Collision collisionInfo){
		//if it is a certain collider
		if(collisionInfo.gameObject.layer == 9 &&
			rigidbody){
			//set rigidbody not kinematic
			rigidbody.isKinematic = false;
		}//end if
	}//end function
	/// <summary>
	/// Raises the trigger enter event.when something arrive here
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	void OnTriggerEnter(Collider other){
		//chech it is a certain object
		if(other.gameObject.layer == 8){
			//destroy this gameObject, which no longer counts
			numOfPieces--;
			swallowed = true;
			Destroy(gameObject);
		}
	}//end function
	
}//end class
/// <summary>
/// Move po shui. Control the statue of axe
/// </summary>
public class CMovePoShui : MonoBehaviour {
	/// <summary>
	/// A hit gives the machine a slight upward push at the hammer.
	/// </summary>
	public void OnCollisionEnter(Collision collision){
		Debug.Log("Collision");
		transform.root.rigidbody.AddForceAtPosition(Vector3.up*0.08f,transform.localPosition);
	}//end function
}//end class

/// <summary>
/// Po shui city (kneading the kneed pit): This script attach to a scene's 3dModel,
/// must exsit with scene's 3dModel with name "PSCCollider".when player destory all building,
/// the game will be over and score will be compute.
/// </summary>
public class CPSCMission : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}//end function
	// Update is called once per frame
	void Update () {
		//if there is no HousePieces instance
		if(CHousePieces.numOfPieces == 0){
			//complete the mission
			CMainSceneController.instance.MissionComplete();
		}//end if
	}//end function
}//end class

/// <summary>
/// Po shui ray (kneading the kneed pit): This script attach to a scene's 3dModel,
/// must exsit with scene's 3dModel with name "PoShuiAxe".when player input "PoShui",
/// player will move but will give a certain score which will be compute.
/// </summary>
public class CPoShuiRay : MonoBehaviour {
	/// <summary>
	/// ray length
	/// </summary>
	public float length;
	/// <summary>
	/// ray detect layer
	/// </summary>
	public LayerMask targetLayer;
	/// <summary>
	/// control distance between between each swing
	/// </summary>
	public float swingIntervals = 0.1f;
	/// <summary>
	/// control swing speed
	/// </summary>
	public float swingForceFactor = 100;
	/// <summary>
	/// timer to control delay
	/// </summary>
	private float timer;
	/// <summary>
	/// the angle (form vertical direction) needs correction 
	/// </summary>
	public float maxAngle = 10;
	/// <summary>
	/// the score needs deducting
	/// </summary>
	public float score = -5;
	/// <summary>
	/// timer to control delay
	/// </summary>
	private float tipTimer;
	/// <summary>
	/// the stone partical prefab
	/// </summary>
	public GameObject stoneParticle;
	/// <summary>
	/// the working plane prefab
	/// </summary>
	public GameObject workingPlane;
	/// <summary>
	/// the working plane instance
	/// </summary>
	private GameObject workingPlaneInst;
	/// <summary>
	/// the score prefab to display score
	/// </summary>
	public GameObject scorePrefab;
	// Update is called once per frame
	void FixedUpdate () {
		RaycastHit hit;
		// The ray is cast only while the PoShui button is held; when it is released, the else
		// branch stops the sound and removes the working plane.
		if(Input.GetButton("PoShui")&&Physics.Raycast(transform.position,transform.up,out hit,length,targetLayer)){
			//if axe hit wood and audio is not playing
			if(audio&&!audio.isPlaying){
				//play hide tail sound
				audio.Play();
			}//end if
			//record the time
			timer += Time.deltaTime;
			//if timer large than swingIntervals
			if(timer > swingIntervals){
				//sets timer to zero
				timer = 0;
				//apply a certain rotation to player
				transform.root.rigidbody.AddRelativeTorque(Vector3.forward*swingForceFactor);
				// DontRequireReceiver lets the axe hit objects without a Damage method.
				hit.transform.SendMessage("Damage",100,SendMessageOptions.DontRequireReceiver);
				// This assumes the hit object has a rigidbody; hit.rigidbody is null otherwise.
				hit.rigidbody.AddForceAtPosition(-hit.normal*10,hit.point);
				//give a hit reaction
				if(stoneParticle){
					Instantiate(stoneParticle,hit.point,Quaternion.FromToRotation(Vector3.forward,hit.normal));
				}//end if
			}//end if
			//record tip time
			tipTimer += Time.deltaTime;
			//send a tip two seconds
			if(tipTimer > 2){
				//sets timer to zero
				tipTimer = 0;
				//compute the angle between up direction and normal of hiting
				float swingAngle = Vector3.Angle(hit.normal,Vector3.up);
				//if bigger than max angle
				if(swingAngle > maxAngle){
					//display a tip
					CGUITip.StaticAddTip(CResource.ID_STRING_PSC_VERTICAL,6.0f,0.01f,TIPSTYLE.ERROR);
					//if here is a scorePrefab
					if(scorePrefab && CMainSceneController.instance.mainCamera){
						//instantiate a score object facing away from the main camera
						Vector3 pos = hit.point;
						//the rotation of prefab
						Quaternion rotation = 
							Quaternion.LookRotation(pos-CMainSceneController.instance.mainCamera.transform.position);
						GameObject scoreGo = Instantiate(scorePrefab,pos,rotation) as GameObject;
						TextMesh tm = scoreGo.GetComponent(typeof(TextMesh)) as TextMesh;
						tm.text = score.ToString()+"$";	
					}//end if
					//send a score to action controller
					transform.root.SendMessage("AddScore",score);
				}//end if
			}//end if
			//if there is no working plane inst but has a working plane, instantiate it
			if(workingPlaneInst==null && workingPlane){
				workingPlaneInst = Instantiate(workingPlane) as GameObject;
			}//end if
			//if there is a working plane inst, place it at the hit point
			if(workingPlaneInst){
				workingPlaneInst.transform.position = hit.point;
				workingPlaneInst.transform.rotation = Quaternion.FromToRotation(Vector3.up,hit.normal);
			}//end if
		}//end if
		else{
			//if player not input PoShui and audio is playing, stop it
			if(audio && audio.isPlaying){
				audio.Stop();
			}//end if
			//if there is a working plane inst, destroy it
			if(workingPlaneInst){
				Destroy(workingPlaneInst);
			}//end if
		}//end else
	}//end function
}//end class
/// <summary>
/// Stone : This script attachs to a stone 3dModel,
/// used to describe stone.
/// </summary>
public class CStone : MonoBehaviour {
	/// <summary>
	/// stonePrefab
	/// </summary>
	public  GameObject stonePrefab;
	/// <summary>
	/// The min radius.
	/// </summary>
	public float minRadius = 0.2f;
	/// <summary>
	/// The maxhp.
	/// </summary>
	public float maxhp = 100;
	/// <summary>
	/// The hp.
	/// </summary>
	public float hp = 100;
	/// <summary>
	/// The stone projector prefab.
	/// </summary>
	public GameObject projector;
	/// <summary>
	/// The stone projector instance.
	/// </summary>
	private GameObject projectorInst;
	/// <summary>
	/// The enable timer.
	/// </summary>
	private float enableTimer;
	/// <summary>
	/// The stone total number.
	/// </summary>
	private static int stoneTotalNum;
	/// <summary>
	/// Gets a value indicating whether this instance is last stone.
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is last stone; otherwise, <c>false</c>.
	/// </value>
	public bool isLastStone;
	/// <summary>
	/// The parent.
	/// </summary>
	private Transform parent;
	/// <summary>
	/// number after a split
	/// </summary>
	public int splitNum = 2;
	// Use this for initialization
	void Start () {
		// The parent is stored, but later code reads transform.parent directly.
		parent = transform.parent;
		// stoneTotalNum is shared by all stones, and split stones add to it in their own Start.
		stoneTotalNum++;
		hp = maxhp;
		if(projector){
			projectorInst = Instantiate(projector) as GameObject;
			projectorInst.SendMessage("SetTarget",transform);
			projectorInst.transform.parent = transform.parent;
		}//end if
	}//end function
	
	// Update is called once per frame
	void Update () {
		if(hp <= 0){
			//stone disappear
			renderer.material.shader = Shader.Find("Transparent/VertexLit");
			Color color = renderer.material.color;
			color.a -= Time.deltaTime*0.5f;
			renderer.material.color = color;
			if(color.a < 0.1f){
				DestroyThis();
			}//end if
		}//end if
	}//end function
	
	/// <summary>
	/// Damage the specified damge.
	/// </summary>
	/// <param name='damge'>
	/// Damge of stone.
	/// </param>
	public void Damage(float damge){
		//reocord time
		enableTimer += Time.deltaTime * 10;
		//if the timer value integer % 2 equal 0
		if((int)enableTimer % 2 == 0){
			//active this projecter, if it has one
			if(projectorInst) projectorInst.active = true;
		}else if(projectorInst){
			//disatve this projecter
			projectorInst.active = false;
		}//end if
		hp -= damge*Time.deltaTime;
		if(hp <= 0){
			//collison detection
			rigidbody.detectCollisions = false;
			rigidbody.isKinematic = true;
			collider.isTrigger = true;
			//destroy rigidbody
			Destroy(rigidbody);
			//destroy collider
			Destroy(collider);
			//if it is not last stone
			if(!isLastStone){
				//split this stone
				for(int i = 0;i < splitNum;i ++){
					InstantiateNew();
				}//end for
			}//end if
		}//end if
	}//end function
	
	/// <summary>
	/// Reset by the course being removed: this stone no longer counts, unless it already faded.
	/// </summary>
	void Reset(){
		if(renderer.material.color.a >= 0.1f) stoneTotalNum --;
	}//end function
	
	/// <summary>
	/// Raises the disappear event.
	/// </summary>
	private void DestroyThis(){
		stoneTotalNum --;
		// Children are counted in Start, which runs after this parent has already split, so the
		// count stays above zero until the last fragment fades.
		if(stoneTotalNum <= 0){
			CMainSceneController.instance.MissionComplete();
		}//end if
		//destroy this stone
		Destroy(gameObject);
		//destroy this stone's projector
		Destroy(projectorInst);
	}//end function
	
	/// <summary>
	/// Instantiates the new.
	/// </summary>
	private void InstantiateNew(){
		if(stonePrefab){
			//instanstiate stone prefab
			GameObject go = Instantiate(stonePrefab) as GameObject;
			go.transform.parent = transform.parent;
			//set its position and rotation
			go.transform.localPosition = transform.localPosition;
			// Fragments appear where the parent was, with random rotation.
			go.transform.localRotation = Random.rotation;	
		}//end if
	}//end function
}//end class
/// <summary>
/// Stone 's projector: This script attach to a scene's 3dModel,
/// must exsit with scene's 3dModel with name "CStoneProjector".such kind of projector will
/// show where a stone is and what size it is.
/// </summary>
public class CStoneProjector : MonoBehaviour {
	public Transform target;
	// Update is called once per frame
	void Update () {
		if(target){
			// The projector stays 5 units above the stone.
			transform.position = target.position + Vector3.up*5;
		}//end if
	}//end function
	
	public void SetTarget(Transform t){
		target = t;
		Vector3 v = target.collider.bounds.size;
		// The projection size follows the larger of the collider's width and height.
		float fitSize = Mathf.Max(v.x,v.y);
		Projector p = gameObject.GetComponent(typeof(Projector)) as Projector;
		p.orthographicSize = fitSize;
	}
}
/// <summary>
/// when player press the quit button, show a message box; on confirm, quit the game
/// if exitApplication is set, otherwise return mainmenu scene.
/// </summary>
public class QuitApplication : MonoBehaviour {
	private bool toggle;
	private GameObject go;//message box instance
	public GameObject messageBoxPrefab;//prefab of message box
	public bool exitApplication;//true represent game mod, otherwise, mainmenu mod
	public GameObject loadingPrefab;
	// Update is called once per frame
	void Update () {
		//if there is no message box and player press the escape key
		if(go == null && Input.GetButtonDown("Quit")){
			// The game is paused while the box is open; HandleMessage restores time on any answer.
			Time.timeScale = 0;
			//instantiate message box
			go = Instantiate(messageBoxPrefab) as GameObject;
			CMessageBox cmb = go.GetComponent(typeof(CMessageBox)) as CMessageBox;
			//if it is game mode , let messgae box show quit, otherwise, show mainmenu
			if(exitApplication){
				cmb.message = CResource.ID_STRING_QUIT;
			} else {
				cmb.message = CResource.ID_STRING_MAINMENU;
			}//end if
			//add a delegate function to message box' Handle event
			cmb.Handle+=new MessageHandle(HandleMessage);
		}//end if
	}
	
	void HandleMessage(string message){
		Time.timeScale = 1;
		// Only the OK answer acts; any other answer just resumes the game.
		if(message.Equals(CResource.ID_STRING_OK)){
			//if it is a game mode,  exist game
			if(exitApplication){
				Application.Quit();
			} else {
			//otherwise, load mainmenu
				Application.LoadLevel(6);
			}//end if
		}//end if
	}
}//end class
/// <summary>
/// Statue backward: This script attach to a scene's 3dModel,
/// not to restrict player to stand-appart from the target, will give tips.
/// </summary>
public class CMoveBackward : MonoBehaviour {
	/// <summary>
	/// The target.
	/// </summary>
	public Transform target;
	public float subScore = 0;
	//max distance between target and player
	public float maxDistance = 1.0f;
	/// <summary>
	/// Statue complete
	/// </summary>
	private void StatueComplete(Transform other){
		if(target){
			TIPSTYLE style = TIPSTYLE.WARNING;
			// A nonzero subScore only changes the tip to error style; no score is deducted here.
			if(subScore != 0){
				style = TIPSTYLE.ERROR;
			}
			//send a tip if distance from account to target is larger than max distance
			if((target.position-other.position).sqrMagnitude > maxDistance*maxDistance){
				CGUITip.StaticAddTip(CResource.ID_STRING_SXB_MOVEBACKWARD,6.0f,0.01f,style);
			}//end if
		}//end if
	}//end function
	
}//end class
/// <summary>
/// Statue forward: This script attach to a scene's 3dModel,
/// not to restrict player to stand-appart from the target, will give tips.
/// </summary>
public class CMoveForward : MonoBehaviour {
	/// <summary>
	/// The target.
	/// </summary>
	public Transform target;
	public float subScore = 0;
	//max distance between target and player
	public float maxDistance = 1.0f;
	/// <summary>
	/// Statue complete
	/// </summary>
	private void StatueComplete(Transform other){
		//if here is a target
		if(target){
			TIPSTYLE style = TIPSTYLE.WARNING;
			if(subScore != 0){
				style = TIPSTYLE.ERROR;
			}
			//send a tip if distance from account to target is larger than max distance
			if(Vector3.SqrMagnitude(target.position-other.position) > maxDistance*maxDistance){
				CGUITip.StaticAddTip(CResource.ID_STRING_SXB_MOVEFORWARD,6.0f,0.01f,style);
			}//end if
		}//end if
	}//end function
}//end class

/// <summary>
/// Sets the mission.
/// - new mission when reach certain pose
/// </summary>
public class CNewMission : MonoBehaviour {
	/// <summary>
	/// The index.
	/// </summary>
	public int index;
	/// <summary>
	/// The mission tip.
	/// </summary>
	public MISSIONTIPS missionTip;
	/// <summary>
	/// Statue start.
	/// </summary>
	/// <param name="other">
	/// A <see cref="Transform"/>
	/// </param>
	private void StatueStart(Transform other){
		// index must be within missionNo, and missionTip's value within strMissionTips.
		CMissionTip.NewMissionString(CResource.missionNo[index]+
			CResource.strMissionTips[(int)missionTip]);
	}
}//end class

/// <summary>
/// The Sitting while Breaking in controller,
/// used to handle the action tree setting
/// </summary>
public class CSXBController : MonoBehaviour {
	// The sit up object modal
	public  GameObject objectXia ;
	// Use this for initialization
	public void Start () {
		// set the sit up object unactive if assigned on starting
		if(objectXia ) 
			objectXia.SetActiveRecursively(false);
	}
}//end class
/// <summary>
/// Switch down statue
/// </summary>
public class CSwitchDown : MonoBehaviour {
	public GameObject SXBXia;
	/// <summary>
	/// Statues the complete.used by SendMessage
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	public void StatueComplete(Transform other){
		//set father disactive
		transform.parent.gameObject.SetActiveRecursively(false);
		//set SXBXia active
		if(SXBXia){ 
			SXBXia.SetActiveRecursively(true);
		}//end if
	}//end funciton
}//end class
/// <summary>
/// used to detect the distance between statue and the object.
/// </summary>
public class CDetectDistance : MonoBehaviour {
	public LayerMask mask = -1;
	public float length = 10;
	/// <summary>
	/// Check if the distance is larger than max given value.
	/// </summary>
	public float maxDistance = 2;
	
	// Update is called once per frame
	void FixedUpdate () {
		//just like a line render
		Debug.DrawRay(transform.position,transform.up*length,Color.red);
		//create a raycast object
		RaycastHit hit;
		if(Physics.Raycast(transform.position,transform.up,out hit,length,mask.value)){
			if(hit.distance > maxDistance){
				Debug.Log(hit.distance.ToString());
			}//end if
		}//end if
	}//end function
}//end class
