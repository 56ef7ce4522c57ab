/*
 * Deforms a mound mesh in place to model piling and digging dirt along diggeDirction, recolors
 * vertices by depth, and can restore the starting shape. Start caches the initial vertices, the
 * initial colors and the current player's CActionController, so it must run before AddDeformMesh,
 * SubDeformMesh or Reset. Both deform methods select vertices by a footprint in local x/y and
 * scale each move by a falloff. They then write the arrays back, reassign the collider and
 * recalculate normals and bounds.
 */
using UnityEngine;

public class CDiggedMound : MonoBehaviour {
	
	public enum FALLOFTYPE{
		NONE,
		LINEAR,
		GAUSS,
	}
	private Mesh moundMesh;
	private MeshFilter mf;
	private MeshCollider mc;
	
	public bool cannotPour=false;
	public bool donotAdd=false;
	public bool donotSub=false;
	private MeshFilter unappliedMesh;
	
	public Vector3 diggeDirction=Vector3.up;
	
	public float powerFactor=1f;
	public float dimFactor=1f;
	public bool adapterDeep=false;
	
	public float maxHeight=1;//超出这个边界，什么都不做。
	
	public float fitDeep=1.5f;//合适高度
	public Color fitDeepColor=Color.blue;
	public float maxDeep=2;//超出边界，改变地面的颜色
	public Color maxDeepColor=Color.red;
	
	public FALLOFTYPE addFallType=FALLOFTYPE.LINEAR;
	public FALLOFTYPE subFallType=FALLOFTYPE.LINEAR;
	
	private Color[] oldColors;
	public Vector3[] oldVertexs;
	
	private bool isTooDeep=false;
	private bool preIsTooDeep=false;
	public bool calDeepVertex=false;
	public int deepVertexNum;
	
	/// <summary>
	/// Full widths of a rectangle centered on the local origin that limits AddDeformMesh; with the
	/// default 0 IsInRect never passes, so nothing is added.
	/// </summary>
	public float maxAddDimX=0;
	public float maxAddDimY=0;
	
	public float addedDirt;
	private float dirt;
	
	private CActionController cac;
	
	/// <summary>
	/// Callers pass a squared distance against a sum of squared widths, e.g. 1 against 4 gives
	/// 0.75; 0 at or beyond the radius.
	/// </summary>
	public static float LinearFallOff(float distance,float radius){
		return Mathf.Clamp01(1-distance/radius);
	}
	/// <summary>
	/// Computes 360^-((d/r)^2.5+0.01): about 0.94 at distance 0, about 0.0026 at d equal to r.
	/// </summary>
	public static float GaussFalloff(float distance,float radius){
		return Mathf.Clamp01(Mathf.Pow(360,-Mathf.Pow(distance/radius,2.5f)-0.01f));
	}
	
	// Use this for initialization
	void Start () {
		mf=GetComponent(typeof(MeshFilter)) as MeshFilter;
		mc=GetComponent(typeof(MeshCollider)) as MeshCollider;
		moundMesh=mf.mesh;
		
		moundMesh.Optimize();
		

		// Baseline that Reset writes back.
		oldVertexs=new Vector3[moundMesh.vertices.Length];
		oldColors=new Color[moundMesh.colors.Length];
		for(int i=0;i<moundMesh.vertices.Length;i++){
			oldVertexs[i]=moundMesh.vertices[i];
		}
		for(int i=0;i<moundMesh.colors.Length;i++){
			oldColors[i]=moundMesh.colors[i];
		}
		
		CMainSceneController controller=CMainSceneController.instance;
		cac=controller.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
	}
	
	public void AddDeformMesh(Vector3 position,float power,float xWidth,float yWidth){
		if(donotAdd){
			return ;
		}
		// Adds the player's dirtAmount whenever it rises above the last counted value, adding the
		// full new amount: readings 3 then 5 add 3 then 5; a reading of 0 clears dirt so the next
		// load counts again.
		if(dirt<cac.dirtAmount){
			dirt=cac.dirtAmount;
			addedDirt+=dirt;
		}
		if(cac.dirtAmount==0){
			dirt=0;
		}
		
		Vector3[] verts=moundMesh.vertices;
		Color[] tmpColors=moundMesh.colors;
		
		for(int i=0;i<verts.Length;i++){
			// Raised only if inside the scaled footprint, below position along diggeDirction and
			// inside the maxAddDim rectangle.
			if(IsInRect(verts[i],position,xWidth*dimFactor,yWidth*dimFactor) 
			    && Vector3.Dot(verts[i],diggeDirction)<Vector3.Dot(position,diggeDirction)
			    && IsInRect(verts[i],Vector3.zero,maxAddDimX,maxAddDimY)){
				float sqrDistance=(verts[i]-position).sqrMagnitude;
				
				float fall=1;
				switch(addFallType){
				case FALLOFTYPE.NONE:break;
				case FALLOFTYPE.LINEAR:
					fall=LinearFallOff(sqrDistance,xWidth*xWidth*dimFactor+yWidth*yWidth*dimFactor);
					break;
				case FALLOFTYPE.GAUSS:
					fall=GaussFalloff(sqrDistance,xWidth*xWidth*dimFactor+yWidth*yWidth*dimFactor);
					break;
				}
				Vector3 tmpNew=verts[i]+fall*diggeDirction*power*powerFactor;
				// The cap is drawn per vertex between maxHeight and twice maxHeight; moves that
				// would lower a vertex are rejected.
				if(Vector3.Dot(tmpNew,diggeDirction)<maxHeight*(1+Random.value)
				   && Vector3.Dot(tmpNew,diggeDirction)>=Vector3.Dot(verts[i],diggeDirction)){
					if(adapterDeep){
						if(i<tmpColors.Length){
							float deep=Vector3.Dot(tmpNew,diggeDirction);
							if(tmpColors[i]!=maxDeepColor && deep>maxDeep){
								tmpColors[i]=maxDeepColor;
								isTooDeep=true;
							}else if(deep>fitDeep){
								tmpColors[i]=fitDeepColor;
							}
						}

					}
					verts[i]=tmpNew;
				}
			}
		}
		if(adapterDeep){
			moundMesh.colors=tmpColors;
		}
		moundMesh.vertices=verts;
		ApplyMeshCollider();
		moundMesh.RecalculateNormals();
		moundMesh.RecalculateBounds();

	}
	
	public void SubDeformMesh(Vector3 position,float power,float xWidth,float yWidth){
		if(donotSub){
			return ;
		}
		Vector3[] verts=moundMesh.vertices;
		Color[] tmpColors=moundMesh.colors;
		// Counted from colors as they stand when each vertex is visited, before this call recolors
		// it.
		deepVertexNum=0;
		
		for(int i=0;i<verts.Length;i++){
			if(calDeepVertex==true){
				if(tmpColors[i]==maxDeepColor || tmpColors[i]==fitDeepColor){
					deepVertexNum++;
				}
			}
			// Unlike AddDeformMesh, a vertex qualifies if inside the footprint or at or above
			// position along diggeDirction.
			if(IsInRect(verts[i],position,xWidth*dimFactor,yWidth*dimFactor) 
				|| Vector3.Dot(verts[i],diggeDirction)>=Vector3.Dot(position,diggeDirction)){
				float sqrDistance=(verts[i]-position).sqrMagnitude;
				
				float fall=1;
				switch(subFallType){
				case FALLOFTYPE.NONE:break;
				case FALLOFTYPE.LINEAR:
					fall=LinearFallOff(sqrDistance,xWidth*xWidth*dimFactor+yWidth*yWidth*dimFactor);
					break;
				case FALLOFTYPE.GAUSS:
					fall=GaussFalloff(sqrDistance,xWidth*xWidth*dimFactor+yWidth*yWidth*dimFactor);
					break;
				}
				Vector3 tmpNew=verts[i]+fall*diggeDirction*power*powerFactor;
				// Only lowering moves apply; below -maxDeep a vertex turns maxDeepColor and sets
				// isTooDeep, below -fitDeep fitDeepColor.
				if(Vector3.Dot(tmpNew,diggeDirction)<Vector3.Dot(verts[i],diggeDirction)){
					if(adapterDeep){
						if(i<tmpColors.Length){
							float deep=Vector3.Dot(tmpNew,diggeDirction);
							if(tmpColors[i]!=maxDeepColor && deep<-maxDeep){
								tmpColors[i]=maxDeepColor;
								isTooDeep=true;
							}else if(tmpColors[i]!=fitDeepColor && deep<-fitDeep){
								tmpColors[i]=fitDeepColor;
							}
						}
					}
					verts[i]=tmpNew;
				}
			}
		}
		// Sends the position in world space to the parent's TooDeep handler, then clears the flag.
		if(!preIsTooDeep && isTooDeep){
			if(transform.parent){
				transform.parent.SendMessage("TooDeep",transform.TransformPoint(position),SendMessageOptions.DontRequireReceiver);
			}
			isTooDeep=false;
			preIsTooDeep=isTooDeep;
		}
		if(adapterDeep){
			moundMesh.colors=tmpColors;
		}
		moundMesh.vertices=verts;
		
		ApplyMeshCollider();
		moundMesh.RecalculateNormals();
		moundMesh.RecalculateBounds();
		
	}
	private void ApplyMeshCollider(){
		MeshCollider meshCollider=transform.GetComponent(typeof(MeshCollider)) as MeshCollider;
		meshCollider.mesh=mf.mesh;
	}
	
	/// <summary>
	/// Checks only x and y against half widths; widths 2 and 4 accept |dx|&lt;1 and |dy|&lt;2.
	/// </summary>
	private bool IsInRect(Vector3 targetPoint,Vector3 centerPoint,float xWidth,float yWidth){
		if(Mathf.Abs(targetPoint.x-centerPoint.x)<xWidth*0.5f && Mathf.Abs(targetPoint.y-centerPoint.y)<yWidth*0.5f){
			return true;
		}
		return false;
	}

	
	/// <summary>
	/// deepVertexNum keeps its last value until the next SubDeformMesh.
	/// </summary>
	public void Reset(){
		addedDirt=0;
		moundMesh.vertices=oldVertexs;
		moundMesh.colors=oldColors;
		ApplyMeshCollider();
		moundMesh.RecalculateNormals();
		moundMesh.RecalculateBounds();
	}
}
