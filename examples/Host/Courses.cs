using UnityEngine;

/// <summary>
/// The main scene's other courses (WTZC, WGSP, PMZP, PSC, SXB, SXP), the machine's tools for
/// them, and the obstacles beside the road.
/// </summary>
public static partial class Levels {
	public const int HouseLayer = 13, TruckLayer = 14;

	/// <summary>The machine's PMZP digger and breaker hammer, shown only in their courses.</summary>
	static void MachineTools(GameObject m, GameObject lower, GameObject bucket, GameObject flowScore) {
		CPlayerLevelObjects plo = m.GetComponent<CPlayerLevelObjects>();
		// on the lower arm where the bucket is, so that the bucket's return leaves it off
		GameObject pmzp = Obj("PMZPDigger", lower, 1.5f, -2, 0);
		pmzp.transform.localEulerAngles = new Vector3(0, 0, 90);
		PMZPDigger pd = Add<PMZPDigger>(pmzp);
		pd.rayLength = 3;
		pd.layerMask = 1 << (int)LAYER.DIRT;
		pd.xWidth = 6;
		pd.yWidth = 2;
		pd.power = -0.05f;
		pmzp.active = false;
		plo.pmzpNeedActive = new GameObject[] { pmzp };

		GameObject hammer = Obj("PoShuiAxe", lower, 1.5f, -1.5f, 0);
		hammer.layer = 9;
		hammer.transform.localEulerAngles = new Vector3(0, 0, 180);
		Add<BoxCollider>(hammer).size = new Vector3(0.5f, 1, 0.5f);
		Add<AudioSource>(hammer).clip = new AudioClip("hammer", 0.2f);
		CPoShuiRay ray = Add<CPoShuiRay>(hammer);
		ray.length = 3;
		ray.targetLayer = 1 << HouseLayer;
		ray.scorePrefab = flowScore;
		Add<CMovePoShui>(hammer);
		Add<CEnableChanDou>(hammer).needDisative = new GameObject[] { bucket };
		hammer.active = false;
		plo.pscNeedActive = new GameObject[] { hammer };
		plo.pscNeedDisactive = new GameObject[] { bucket };
	}

	static void BuildCourses(GameObject box, GameObject flowScore, params GameObject[] machines) {
		// WTZC: a truck to load, a mound beside it, and a path car on its loop
		GameObject wtzc = Loop.Prefab("WTZCCourse");
		CWTZCMission zc = Add<CWTZCMission>(WorkPlace(wtzc));
		zc.missionTip = MISSIONTIPS.LOAD_TRUCKS;
		zc.numCar = 1;
		Mound(Obj("Mound", wtzc, -1, 0, -5), 5);
		GameObject truck = Obj("Truck", wtzc, 0, 1, 0);
		Body(truck, 50).isKinematic = true;
		GameObject truckBody = Obj("TruckBody", truck);
		truckBody.layer = TruckLayer;
		Add<BoxCollider>(truckBody).size = new Vector3(3, 1, 2);
		CLoadDirtCar load = Add<CLoadDirtCar>(truck);
		load.cdm = Mound(Obj("TruckLoad", truck, 0, 0.5f, 0), 4);
		load.cmp = Add<CMissionProgress>(Obj("TruckProgress", truck, 0, 3, 0));
		load.cmp.progressTransform = Obj("Bar", load.cmp.gameObject).transform;
		load.maxLoad = 0.4f;
		load.mission = zc;
		load.fl = Wheel(truck, -1, 1);
		load.fr = Wheel(truck, 1, 1);
		load.bl = Wheel(truck, -1, -1);
		load.br = Wheel(truck, 1, -1);
		GameObject car = Obj("PathCar", wtzc, 8, 1, 0);
		Add<BoxCollider>(car).size = new Vector3(2, 1, 3);
		Body(car, 10);
		CPathCar pc = Add<CPathCar>(car);
		pc.pathNodes = new CPathNode[3];
		Vector3[] nodes = { new Vector3(8, 0, 0), new Vector3(8, 0, 14), new Vector3(18, 0, 7) };
		for (int i = 0; i < 3; i++) {
			pc.pathNodes[i] = new CPathNode();
			pc.pathNodes[i].node = Obj("Node" + i, wtzc, nodes[i].x, nodes[i].y, nodes[i].z);
		}
		// once round the loop, then it waits at the load node
		pc.loadDirtNodeIndex = 0;
		pc.motorTorque = 10;
		pc.projectPlane = new Vector3(1, 0, 1);
		pc.CarsStatue = CPathCar.CARSSTATUE.FINDNEXTNODE;
		pc.fl = Wheel(car, -1, 1);
		pc.fr = Wheel(car, 1, 1);
		pc.bl = Wheel(car, -1, -1);
		pc.br = Wheel(car, 1, -1);
		Add<CResetCar>(Trigger("Exit", new Vector3(0, 1, 6), new Vector3(4, 2, 2), wtzc)).carLayer = TruckLayer;
		Sign(LEVELSIGN.WTZC, 20, wtzc, MISSIONTIPS.MOVE_TO_WORKSITE, box);

		// WGSP: a ditch dug too deep costs points
		GameObject wgsp = Loop.Prefab("WGSPCourse");
		CWGSPController gc = Add<CWGSPController>(wgsp);
		gc.subScore = -5;
		gc.scorePrefab = flowScore;
		Add<AudioSource>(wgsp).clip = new AudioClip("tooDeep", 0.5f);
		CDiggedMound ditch = DeepMound(Obj("Ditch", wgsp), 5);
		Add<CWGSPMission>(Obj("Mission", wgsp)).cdm = ditch;
		Sign(LEVELSIGN.WGSP, 40, wgsp, MISSIONTIPS.MOVE_TO_WORKSITE, box);

		// PMZP: levelling a wide plane
		GameObject pmzp = Loop.Prefab("PMZPCourse");
		CPMZPController pmc = Add<CPMZPController>(pmzp);
		pmc.subScore = -5;
		pmc.scorePrefab = flowScore;
		Add<AudioSource>(pmzp).clip = new AudioClip("tooDeep", 0.5f);
		CDiggedMound plane = DeepMound(Obj("Plane", pmzp), 13);
		plane.maxDeep = 0.15f;
		Add<PMZPMission>(Trigger("Mission", new Vector3(0, 2, 0), new Vector3(13, 4, 13), pmzp)).cdm = plane;
		Sign(LEVELSIGN.PMZP, 60, pmzp, MISSIONTIPS.MOVE_TO_WORKSITE, box);

		// PSC: a house of pieces and a stone for the breaker hammer
		GameObject psc = Loop.Prefab("PSCCourse");
		Add<CPSCMission>(psc);
		for (int i = 0; i < 3; i++) {
			GameObject piece = Obj("Piece" + i, psc, 0, 0.5f + i, 0);
			piece.layer = HouseLayer;
			Add<BoxCollider>(piece);
			Add<Rigidbody>(piece).isKinematic = true;
			Add<CHousePieces>(piece);
		}
		GameObject projector = Loop.Prefab("StoneProjector");
		Add<Projector>(projector);
		Add<CStoneProjector>(projector);
		GameObject fragment = Loop.Prefab("StoneFragment");
		Stone(fragment, projector, null);
		Stone(Obj("Stone", psc, -4, 1, 0), projector, fragment);
		Sign(LEVELSIGN.PSC, 80, psc, MISSIONTIPS.BREAK_BUILDING, box);

		// SXB: the driving pose on the trailer, then off it and parked
		GameObject sxb = Loop.Prefab("SXBCourse");
		// the marks where the machine stands on the trailer and behind it, at its height
		GameObject trailer = Obj("Trailer", sxb, 0, 1.5f, 0);
		GameObject behind = Obj("Behind", sxb, -3, 1.5f, 0);
		GameObject shang = Obj("Shang", sxb);
		GameObject xia = Obj("Xia", sxb);
		GameObject park = Obj("Park", sxb);
		park.active = false;
		Add<CSXBController>(sxb).objectXia = xia;
		GameObject onPose = Pose(shang, "OnTrailer", Statue(1, 1, 1), 1, MISSIONTIPS.DRIVING_POSE);
		Add<CMoveForward>(onPose).target = trailer.transform;
		Add<CSwitchDown>(onPose).SXBXia = xia;
		GameObject offPose = Pose(xia, "OffTrailer", Statue(1, 1, 1), 2, MISSIONTIPS.MOVE_OFF_TRAILER);
		Add<CMoveBackward>(offPose).target = behind.transform;
		Add<CDetectDistance>(offPose);
		Add<CSwitchDown>(offPose).SXBXia = park;
		GameObject parkPose = Pose(park, "Parking", Statue(0, 0, 0), 3, MISSIONTIPS.PARKING_POSE);
		parkPose.GetComponent<CDetectPlayerStatue>().isEndStatue = true;
		Sign(LEVELSIGN.SXB, 100, sxb, MISSIONTIPS.MOVE_BEHIND_TRAILER, box);

		// SXP: the uphill pose, then the downhill pose
		GameObject sxp = Loop.Prefab("SXPCourse");
		GameObject slope = Pose(sxp, "Slope", Statue(0.5f, 0.5f, 0.5f), 1, MISSIONTIPS.UPHILL_POSE);
		DETECTSTATUE down = new DETECTSTATUE();
		down.targetStatue = Statue(-1, 1, 1);
		down.isEndStatue = true;
		down.adjustDistance = false;
		slope.GetComponent<CDetectPlayerStatue>().theNextStatues = new DETECTSTATUE[] { down };
		Sign(LEVELSIGN.SXP, 120, sxp, MISSIONTIPS.DRIVE_TO_SLOPE, box);
	}

	static CActionStatue Statue(float upper, float lower, float hand) {
		return new CActionStatue(0, 0, 0, upper, lower, hand, 0, 0, 0);
	}

	/// <summary>A pose trigger: the machine inside it must hold the statue; a tip each two seconds.</summary>
	static GameObject Pose(GameObject parent, string name, CActionStatue statue, int index, MISSIONTIPS tip) {
		GameObject pose = Trigger(name, new Vector3(0, 2, 0), new Vector3(8, 4, 8), parent);
		CDetectPlayerStatue ds = Add<CDetectPlayerStatue>(pose);
		ds.targetLayer = 11;
		ds.targetStatue = statue;
		ds.upperSubScore = ds.lowerSubScore = ds.handSubScore = -2;
		ds.adjustDistance = false;
		CNewMission nm = Add<CNewMission>(pose);
		nm.index = index;
		nm.missionTip = tip;
		return pose;
	}

	/// <summary>A rigidbody whose centre of mass is at its wheels' height.</summary>
	static Rigidbody Body(GameObject go, float mass) {
		Rigidbody rb = Add<Rigidbody>(go);
		rb.mass = mass;
		rb.drag = 1;
		rb.angularDrag = 5;
		rb.centerOfMass = new Vector3(0, -1, 0);
		return rb;
	}

	static void Stone(GameObject stone, GameObject projector, GameObject fragment) {
		stone.layer = HouseLayer;
		Add<BoxCollider>(stone).size = fragment ? new Vector3(1, 2, 1) : Vector3.one * 0.5f;
		Add<Rigidbody>(stone).isKinematic = true;
		Add<MeshRenderer>(stone);
		CStone cs = Add<CStone>(stone);
		cs.projector = projector;
		cs.stonePrefab = fragment;
		cs.isLastStone = fragment == null;
	}

	/// <summary>A mound that colours its deep vertices and counts them.</summary>
	static CDiggedMound DeepMound(GameObject go, int n) {
		CDiggedMound cdm = Mound(go, n);
		cdm.adapterDeep = true;
		cdm.calDeepVertex = true;
		cdm.fitDeep = 0.1f;
		cdm.maxDeep = 0.3f;
		return cdm;
	}

	static void BuildPenalties(GameObject flowScore) {
		GameObject cone = Obj("Cone");
		cone.transform.position = new Vector3(6, 2.5f, -10);
		Add<BoxCollider>(cone);
		Add<Rigidbody>(cone).isKinematic = true;
		CObstacle ob = Add<CObstacle>(cone);
		ob.subScore = -5;
		ob.scorePrefab = flowScore;
		GameObject wall = Obj("Wall");
		wall.transform.position = new Vector3(-6, 2.5f, -10);
		Add<BoxCollider>(wall);
		Add<CCollideSign>(wall).objRenderer = Add<MeshRenderer>(wall);
		COtherCollider oc = Add<COtherCollider>(wall);
		oc.subScore = -5;
		oc.scorePrefab = flowScore;
		Add<CDeadArea>(Trigger("DeadArea", new Vector3(-20, 2, 20), Vector3.one * 4));
	}
}
