/*
 * Each physics step this casts a ray straight down and works on the CDiggedMound it hits, choosing
 * by the parent's tilt whether to dig into the mound and fill the bucket or to pour the bucket out
 * onto it. Bucket fill is the float totalDirts: its floor selects which of the dirts objects is
 * shown, AddDirt raises it and SubDirt lowers it, and each reports the level to the root object
 * through a DirtAmount message. canPour is written from outside and must be false to dig and true
 * to pour. Pouring onto a mound flagged cannotPour, or onto nothing, triggers OnWrongPlace.
 */
using UnityEngine;

public class CDigger : MonoBehaviour {

	   // Dig control	
	   public float rayLength = 10f;
	   /// <summary>
	   /// Deformation strength: it is doubled when digging outside the pour band, scaled by -0.2
	   /// once the bucket is full, and negated when pouring.
	   /// </summary>
	   public float power = 5f; // 挖掘力度
	   public float xWidth = 2f; // 挖掘宽度
	   public float yWidth = 2f; 
	   public Vector3 diggeDirction = Vector3.up;
	   /// <summary>
	   /// Dotted with the parent's euler angles, so a unit axis such as Vector3.right picks out one
	   /// rotation angle in degrees (0 to 360).
	   /// </summary>
	   public Vector3 diggerAngleDirction = Vector3.up;
	   public GameObject[] dirts; // 碳
		/// <summary>
		/// Units per second, scaled by Time.deltaTime; at 4 and a 0.02 s step, each AddDirt adds
		/// 0.08.
		/// </summary>
		public float digDirtDeltaValue = 4f;
		public float pourDirtDeltaValue = 8f;
	   public ParticleEmitter dirtOverFlowParticle; // 挖满粒子效果
	   public float duration = 2f;
		
		public ParticleEmitter dirtPourParticle; // 倒出粒子
		/// <summary>
		/// A value of -1 means empty: SubDirt only acts while this is 0 or more.
		/// </summary>
		float totalDirts = 0f;
		public bool isFull = false;
		public bool canPour = false;
		MeshFilter unappliedMesh;
		bool detectDirtPlace;
		public LayerMask layerMask;
		public GameObject flowScorePrefab;
		public float minDigAngle = -30f;
		public float maxDigAngle = 30f;
		public float minPourAngle = 30f;
		public float maxPourAngle = 180f;
		
		/// <summary>
		/// For example, distance 1 and radius 4 give 0.75; at or beyond the radius the result is 0.
		/// </summary>
		public static float LinearFallOff(float distance, float radius) {
			return Mathf.Clamp01(1.0f - distance / radius);
		 }
		
		/// <summary>
		/// At distance 0 this gives 360^-0.01, about 0.94, and it falls toward 0 as distance passes
		/// the radius.
		/// </summary>
		public static float GaussFalloff(float distance, float radius) {
			return Mathf.Clamp01(Mathf.Pow(360, -Mathf.Pow(distance / radius, 2.5f) - 0.01f));
		}
		
		
		
		Collider diggerCollider = null;
		
		CDiggedMound dm;
		Vector3 relativePoint;
		
		CMainSceneController cmsc;
		public int subScore = 5;

		 /// <summary>
		 /// Starting at -1 means the first AddDirt gives -0.92, which is clamped to 0, so dirts[0]
		 /// is shown.
		 /// </summary>
		 void Start () {
			cmsc =  CMainSceneController.instance;
			diggerCollider = null;
			dm = null;
			totalDirts = -1;
		}
		
		/// <summary>
		/// Leaves totalDirts at 0 rather than -1, so the next SubDirt still passes its check once.
		/// </summary>
		public void DisActiveDirt(){
			totalDirts=0;
			foreach (GameObject g in dirts){
				g.active = false;
			}
		}
		public void Reset(){
			totalDirts=-1f;
			isFull = false;
			transform.root.SendMessage("DirtAmount",0);
			foreach (GameObject g in dirts){
				g.active = false;
			}
		}
		void FixedUpdate () {
			RaycastHit hit;
			float dot = Vector3.Dot(diggerAngleDirction, transform.parent.eulerAngles);
			// 挖掘
			if (PourAngleRange()){
				if (!isFull && !canPour && Physics.Raycast(transform.position, -Vector3.up, out hit, rayLength, layerMask)) {
					// The CDiggedMound lookup is redone only when the ray hits a different
					// collider.
					if (diggerCollider == null || diggerCollider != hit.collider){
					    diggerCollider=hit.collider;
						dm = hit.collider.GetComponent(typeof(CDiggedMound)) as CDiggedMound;
					}
					if (dm) {
						// The hit point is passed to the mound in the mound's local space.
						relativePoint =  hit.transform.InverseTransformPoint(hit.point);
						dm.SubDeformMesh(relativePoint, power, xWidth, yWidth);		
						isFull = AddDirt();		
									
					}
				}	
			}else if (!canPour && Physics.Raycast(transform.position, -Vector3.up, out hit, rayLength,layerMask)) {
				if (diggerCollider == null || diggerCollider != hit.collider){
				    diggerCollider=hit.collider;
					dm = hit.collider.GetComponent(typeof(CDiggedMound)) as CDiggedMound;
				}
				if (!isFull && dm)  {
					relativePoint =  hit.transform.InverseTransformPoint(hit.point);
					dm.SubDeformMesh(relativePoint, 2f*power, xWidth, yWidth);
					isFull = AddDirt();	
					isFull = AddDirt();	
				}
				
				// Once the bucket is full, the mound is deformed with a small negative power
				// instead.
				if (isFull && dm) {
					relativePoint =  hit.transform.InverseTransformPoint(hit.point);
					dm.AddDeformMesh(relativePoint,-0.2f*power, xWidth, yWidth);				
				}
				
			}
			
			
			// 倒土
			if (canPour && PourAngleRange()) {
				
				// SubDirt returns false once totalDirts has dropped below zero, and that turns the
				// pour particles off.
				if (SubDirt( )	) {
					if (dirtPourParticle) {
						// This ray uses a fixed length of 100 rather than rayLength.
						if (Physics.Raycast(transform.position, -Vector3.up , out hit,100,layerMask)) {
							if (diggerCollider == null || diggerCollider != hit.collider){
							    diggerCollider=hit.collider;
								dm = hit.collider.GetComponent(typeof(CDiggedMound)) as CDiggedMound;
							}
							if (dm) {
								Vector3 relativePoint=hit.transform.InverseTransformPoint(hit.point);
								dm.AddDeformMesh (relativePoint, -power,xWidth, yWidth);
								// The wrong-place message fires only while the particle is not yet
								// emitting, that is, on the first step of a pour, because emit is
								// set true just after.
								if (!dirtPourParticle.emit && dm.cannotPour ){
									SendMessage("OnWrongPlace",transform.position);									
								}
								
							}
						}else if (!dirtPourParticle.emit){
									SendMessage("OnWrongPlace",transform.position);
						}
						
					}
					if (dirtPourParticle) dirtPourParticle.emit = true;				
				}else if (dirtPourParticle) {
					dirtPourParticle.emit = false;	
				}
			}else if (dirtPourParticle) {
				dirtPourParticle.emit = false;
			}

		}
		
		void ApplyMeshCollider(){
			if (unappliedMesh && unappliedMesh.GetComponent(typeof(MeshCollider))) {
				MeshCollider mc = unappliedMesh.GetComponent(typeof(MeshCollider)) as MeshCollider;
				mc.mesh = unappliedMesh.mesh;
				}
			
			unappliedMesh = null;
		}
		
		/// <summary>
		/// Example with five dirts: the value is clamped to 0..4, and at 4 the floor equals the
		/// last index, so the full tip shows and true is returned. The reported amount i+1 is the
		/// number of objects shown.
		/// </summary>
		bool AddDirt () {
		    totalDirts += digDirtDeltaValue*Time.deltaTime;
			totalDirts = Mathf.Clamp(totalDirts, 0, dirts.Length-1);
			int i = (int) Mathf.Floor(totalDirts);
		
			dirts[i].active = true;
			
			transform.root.SendMessage("DirtAmount",i+1);
			if (i == dirts.Length -1)	{
				CGUITip.StaticAddTip(CResource.ID_STRING_DIRTFULL,6f,-0.02f);
				
				if (dirtOverFlowParticle){
					dirtOverFlowParticle.emit = true;
					// The overflow particle is switched off two seconds later by
					// EndParticleEmitter.
					Invoke("EndParticleEmitter",2);
				}
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Example: at 2.5 this hides dirts[2], reports 2, then drops to 2.34 with a rate of 8 and
		/// a 0.02 s step.
		/// </summary>
		bool SubDirt () {
			if (totalDirts >= 0) {
					isFull = false;
					totalDirts = Mathf.Clamp(totalDirts, 0, dirts.Length-1);
					int i = (int) Mathf.Floor(totalDirts);
				
				    	dirts[i].active = false;
				transform.root.SendMessage("DirtAmount",i);
				
					totalDirts -= pourDirtDeltaValue*Time.deltaTime;	
				return true;
			}	
			return false;
		}
		
		/// <summary>
		/// True inside 30 degrees either side of zero, except exactly 0 and 300.
		/// </summary>
		bool DiggerAngleRange(){
			float dot = Vector3.Dot(diggerAngleDirction, transform.parent.eulerAngles);
			if ((dot >0f && !(dot >= 30f))|| (dot > 300f && dot < 360f))  {
				return true;	
			}
			return false;
		}
		
		/// <summary>
		/// The bounds are fixed at 30 and 180, both exclusive.
		/// </summary>
		bool PourAngleRange(){
			float dot = Vector3.Dot(diggerAngleDirction, transform.parent.eulerAngles);
			if (dot> 30f && dot < 180f)  {
					return true;	
			}
			return false;
		}
		
		 void EndParticleEmitter(){
		   if (dirtOverFlowParticle) {
				   dirtOverFlowParticle.emit = false;
		   }
		}
		
		/// <summary>
		/// Sends AddScore with subScore and spawns floating text at pos.
		/// </summary>
		void OnWrongPlace(ref Vector3 pos){
			cmsc.CurrPlayer.SendMessage("AddScore",subScore);
			CGUITip.StaticAddTip(CResource.ID_STRING_WRONG_PLACE,6f,0.01f,TIPSTYLE.ERROR);
			if (flowScorePrefab){
				// The rotation points from the camera toward pos, so the text faces along the
				// view.
				Quaternion q = Quaternion.LookRotation(pos - cmsc.followCamera.transform.position);
				GameObject flowScore = Instantiate(flowScorePrefab, pos, q) as GameObject;
				TextMesh tm = flowScore.GetComponent(typeof(TextMesh)) as TextMesh;				
				tm.text = subScore.ToString()+"$";
			}
		}
}
