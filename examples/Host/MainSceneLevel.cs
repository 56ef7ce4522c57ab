/*
 * Builds the main scene. BuildMainScene makes one message box and one floating-score object and
 * hands them to nearly everything it builds. It builds the game controller, the ground and the two
 * machines, then wires the cameras and the selection screen into the controller. Last, it builds
 * the HUD, the WTSF course, the other courses, the penalties and the theory-test trigger. Each
 * root made with the one-argument Obj starts inactive and goes on the roots list, so nothing wakes
 * until Load has finished the whole build; children made with a parent wake with that parent.
 */
using UnityEngine;

/// <summary>
/// The main scene: the machine selection, two machines, the cameras, the HUD, a ground and the
/// WTSF course.
/// </summary>
public static partial class Levels {
	/// <summary>
	/// Both machines must exist before they are stored in cmsc.players and passed on to
	/// BuildCourses.
	/// </summary>
	public static void BuildMainScene() {
		GameObject box = MessageBox();
		GameObject flowScore = Loop.Prefab("FlowScore");
		// This one prefab is the floating score that the digger, the course controllers and the
		// obstacles all receive.
		Add<TextMesh>(flowScore);

		GameObject gc = Obj("GameController");
		gc.tag = "GameController";
		CMainSceneController cmsc = Add<CMainSceneController>(gc);
		// the result view that a completed course shows
		GameObject result = Loop.Prefab("MissionCompleteGUI");
		Add<GUITexture>(result).texture = Tex("missionComplete");
		Add<CMissionComplete>(gc).mcGUI = result;
		CGUITip tip = Add<CGUITip>(gc);
		Add<CMissionTip>(gc);
		Add<CQuitLevel>(gc).messageBoxPrefab = box;

		GameObject ground = Obj("Ground");
		ground.transform.position = new Vector3(0, -0.5f, 25);
		Add<BoxCollider>(ground).size = new Vector3(200, 1, 250);

		// The ten strings are read by index in Machine (0 type, 1 mass, up to 9 transport size),
		// so each array needs at least ten entries. XE60 gets the sphere touch and XE215 the
		// capsule touch; the machines stand 30 apart along z.
		GameObject a = Machine("XE60", new Vector3(0, 1.5f, 0), false, tip, flowScore,
			new string[] { "XE60", "5800kg", "36.8kW", "0.22m3", "4.2/2.5km/h", "6150mm", "3850mm", "5830mm", "4120mm", "5800/1920/2580mm" });
		GameObject b = Machine("XE215", new Vector3(0, 1.5f, -30), true, tip, flowScore,
			new string[] { "XE215", "21500kg", "110kW", "1.0m3", "5.5/3.3km/h", "9900mm", "6670mm", "9610mm", "6870mm", "9600/2990/2980mm" });
		cmsc.players = new GameObject[] { a, b };

		// cameras
		GameObject main = Obj("Main Camera");
		main.tag = "MainCamera";
		Add<Camera>(main);
		Add<GUILayer>(main);
		CSelectCamera select = Add<CSelectCamera>(main);
		select.speed = 2;
		GameObject follow = Obj("Follow Camera");
		Add<Camera>(follow);
		Add<CFellowCamera>(follow);
		GameObject driver = Obj("Driver Camera");
		driver.tag = "DirverCamera";
		Add<Camera>(driver);
		GameObject side = Obj("Side Camera");
		Add<Camera>(side);
		GameObject projector = Obj("Projector");
		Add<Projector>(projector);
		cmsc.mainCamera = main;
		cmsc.followCamera = follow;
		cmsc.selectCamera = select;
		cmsc.driverCamera = Add<CDirverCamera>(driver);
		cmsc.sideCamera = Add<CSideCamera>(side);
		cmsc.projector = Add<CProjector>(projector);

		// selection
		GameObject selection = Obj("SelectionGUI");
		Add<CPlayerInfo>(selection);
		CSelectionGUI sg = Add<CSelectionGUI>(selection);
		sg.mainSceneController = cmsc;
		sg.topMask = Tex("topMask");
		sg.bottomMask = Tex("bottomMask");
		GameObject turntable = Obj("Turntable");
		CRotateObject ro = Add<CRotateObject>(turntable);
		ro.mainSceneController = cmsc;
		ro.rotateSpeed = 20;

		BuildHud(cmsc);
		BuildWTSF(box);
		BuildCourses(box, flowScore, a, b);
		BuildPenalties(flowScore);

		// A 4-unit trigger at x -10 beside the start. The trigger is given the login level's
		// number (4) and the shared message box.
		CTheroyTestTrigger ttt = Add<CTheroyTestTrigger>(Trigger("TheoryTest", new Vector3(-10, 2, 0), Vector3.one * 4));
		ttt.messageboxPrefab = box;
		ttt.theroyLevel = TheoryLogin;
		BuildPrompts(box);
		BuildEffects();
	}

	/// <summary>A machine; its bucket feels the ground in a sphere, or along a capsule.</summary>
	static GameObject Machine(string name, Vector3 position, bool capsule, CGUITip tip, GameObject flowScore, string[] spec) {
		// Layer 11 is also the target layer of the pose triggers in the SXB and SXP courses, so
		// those triggers check machines made here.
		GameObject m = Obj(name);
		m.layer = 11;
		m.transform.position = position;
		Rigidbody rb = Add<Rigidbody>(m);
		rb.mass = 1000;
		rb.drag = 3;
		rb.angularDrag = 10;
		Add<BoxCollider>(m).size = new Vector3(4, 2, 3);

		CPlayerInfo info = Add<CPlayerInfo>(m);
		info.machineType = spec[0];
		info.mass = spec[1];
		info.power = spec[2];
		info.capacity = spec[3];
		info.speed = spec[4];
		info.maxRadius = spec[5];
		info.maxDeep = spec[6];
		info.maxHeight = spec[7];
		info.maxUninstallHeight = spec[8];
		info.transportLWH = spec[9];
		// Every spec field shares the same length of 100.
		info.massLength = info.powerLength = info.capacityLength = info.speedLength = info.radiusLength = 100;
		info.deepLength = info.heightLength = info.uninstallHeightLength = info.transportLength = 100;
		info.operationSpeed = new float[] { 0.6f, 0.8f, 1f };
		info.maxWalkAndRotSpeed = 5;
		info.minWalkAndRotSpeed = 2;

		CEngineAudio engine = Add<CEngineAudio>(m);
		engine.startSE = new AudioClip("engineStart", 2f);
		engine.loopSE = new AudioClip("engineLoop", 0f);
		CActionController cac = Add<CActionController>(m);
		// The action controller starts disabled.
		cac.enabled = false;
		cac.engineObject = m;
		cac.guiTip = tip;
		cac.smokingParticle = Add<ParticleEmitter>(Obj("Smoke", m, 0, 2, 0));
		cac.smokingParticle.emit = false;
		cac.fSphere = Obj("FrontGuide", m, 2, -1, 0);
		// Only the front guide starts off; the back guide stays active.
		cac.fSphere.active = false;
		cac.bSphere = Obj("BackGuide", m, -2, -1, 0);
		Add<CPlayerScore>(m).flowScorePrefab = flowScore;
		CPlayerLevelObjects plo = Add<CPlayerLevelObjects>(m);
		// what the digging courses' missions see arrive, on a layer of its own
		GameObject car = Obj("CarCollider", m);
		// The one trigger collider goes into both the WTSF and WTZC activation lists, so both
		// courses switch the same object.
		car.layer = (int)LAYER.CAR;
		BoxCollider carBox = Add<BoxCollider>(car);
		carBox.size = new Vector3(4, 2, 3);
		carBox.isTrigger = true;
		car.active = false;
		plo.wtsfNeedActive = new GameObject[] { Obj("WTSFGuide", m, 0, 3, 0), car };
		// The guide above the machine also starts off, like the collider, until WTSF activates its
		// list.
		plo.wtsfNeedActive[0].active = false;
		plo.wtzcNeedActive = new GameObject[] { car };

		CSpecialPoint sp = Add<CSpecialPoint>(m);
		sp.selectCameraPoint = Obj("SelectCameraPoint", m, -8, 4, -8).transform;
		sp.driverCameraPoint = Obj("DriverCameraPoint", m, 0, 1.5f, 0.5f).transform;
		sp.fellowCameraPoint = Obj("FellowCameraPoint", m, -10, 5, 0).transform;
		sp.projectorPoint = Obj("ProjectorPoint", m, 0, 5, 0).transform;
		sp.sideCameraPoint = Obj("SideCameraPoint", m, 0, 2, 6).transform;

		CExecuteWalk walk = Add<CExecuteWalk>(m);
		// The first offset is x (front +1.5, back -1.5) and the second is z (left +1.2, right
		// -1.2), matching the left track at z 1.2.
		walk.flWheel = Wheel(m, 1.5f, 1.2f);
		walk.frWheel = Wheel(m, 1.5f, -1.2f);
		walk.blWheel = Wheel(m, -1.5f, 1.2f);
		walk.brWheel = Wheel(m, -1.5f, -1.2f);
		walk.leftWheels = Track(m, "LeftTrack", 1.2f);
		walk.rightWheels = Track(m, "RightTrack", -1.2f);
		// Track puts the AudioSource on the same object as the Animation, so these lookups find
		// the track's sound.
		walk.leftWheelSE = walk.leftWheels.GetComponent<AudioSource>();
		walk.rightWheelSE = walk.rightWheels.GetComponent<AudioSource>();
		walk.leftFrocePoint = Obj("LeftForce", m, 0, -1, 1.2f).transform;
		walk.rightFrocePoint = Obj("RightForce", m, 0, -1, -1.2f).transform;
		walk.animWalkFactor = 1000;
		walk.animRotationFActor = 1000;

		GameObject body = Obj("Body", m, 0, 1, 0);
		Add<CExecuteRotation>(body);
		// the arms' angles about z: the boom from -2 (on the ground, only its last 0.2 near it) to
		// 1 (lifted), the lower arm and the bucket from 0 to 1 (tilted out)
		GameObject upper = Arm(body, "UpperArm", PART.UPPER, 1.5f, 0.5f,
			new Keyframe(-2, -25), new Keyframe(-1.8f, -15), new Keyframe(0, 5), new Keyframe(1, 25));
		// Each arm is the child of the one before it (body, boom, lower arm, bucket), so their
		// angles add up along the chain.
		GameObject lower = Arm(upper, "LowerArm", PART.LOWER, 2, 1, new Keyframe(0, 0), new Keyframe(1, 60));
		GameObject bucket = Arm(lower, "Bucket", PART.HAND, 1.5f, -1.5f, new Keyframe(0, -20), new Keyframe(1, 70));
		Add<BoxCollider>(bucket).size = new Vector3(1, 1, 1);
		// Mask 1 selects layer 0 alone, the layer the ground keeps because it is never given
		// another.
		if (capsule) Add<CCapTouchTerrain>(bucket).layerMask = 1;
		else Add<CTouchTerrain>(bucket).layerMask = 1;
		Add<CDirtCollideTip>(bucket);

		GameObject digger = Obj("Digger", bucket, 0, -0.5f, 0);
		CDigger dig = Add<CDigger>(digger);
		dig.layerMask = 1 << (int)LAYER.DIRT;
		dig.diggerAngleDirction = Vector3.forward;
		dig.power = -0.05f;
		dig.subScore = -5;
		dig.flowScorePrefab = flowScore;
		dig.dirtPourParticle = Add<ParticleEmitter>(digger);
		dig.dirtPourParticle.emit = false;
		dig.dirts = new GameObject[5];
		for (int i = 0; i < dig.dirts.Length; i++) {
			// Five dirt pieces are stacked in the bucket 0.1 apart (y 0 to 0.4), all hidden to
			// start.
			dig.dirts[i] = Obj("Dirt" + i, bucket, 0, 0.1f * i, 0);
			dig.dirts[i].active = false;
		}
		// The range trigger sits at the digger's own offset and points back at that digger.
		CTriggerRange range = Add<CTriggerRange>(Obj("Range", bucket, 0, -0.5f, 0));
		range.digger = dig;
		range.layerMask = 1 << (int)LAYER.DIRT;
		// This must come after CPlayerLevelObjects was added above, because MachineTools fetches
		// it from m and fills in its PMZP and PSC lists.
		MachineTools(m, lower, bucket, flowScore);
		return m;
	}

	static WheelCollider Wheel(GameObject m, float x, float z) {
		// The wheel hangs 1 below its parent with radius 0.6. The trucks and the path car in the
		// courses use this too.
		WheelCollider w = Add<WheelCollider>(Obj("Wheel", m, x, -1, z));
		w.radius = 0.6f;
		return w;
	}

	static Animation Track(GameObject m, string name, float z) {
		GameObject t = Obj(name, m, 0, -1, z);
		Add<AudioSource>(t).clip = new AudioClip("track", 0f);
		Animation anim = Add<Animation>(t);
		// The track's walk clip is an empty clip named "walk".
		anim.AddClip(new AnimationClip(), "walk");
		return anim;
	}

	static GameObject Arm(GameObject parent, string name, PART part, float x, float y, params Keyframe[] keys) {
		GameObject arm = Obj(name, parent, x, y, 0);
		arm.layer = 9;
		Add<AudioSource>(arm).clip = new AudioClip("limit", 0.5f);
		AnimationCurve curve = new AnimationCurve(keys);
		// Sets the start angle to the curve's value at time 0 before the clip plays: 5 for the
		// boom, 0 for the lower arm, -20 for the bucket.
		arm.transform.localEulerAngles = new Vector3(0, 0, curve.Evaluate(0));
		AnimationClip clip = new AnimationClip();
		clip.length = 1;
		// The clip has length 1 and drives only the z Euler angle of this object's own transform
		// (empty path).
		clip.SetCurve("", typeof(Transform), "localEulerAngles.z", curve);
		Add<Animation>(arm).AddClip(clip, "Default");
		Add<CExecuteAction>(arm).part = part;
		return arm;
	}

	static void BuildHud(CMainSceneController cmsc) {
		GameObject hud = Obj("RunModeGUI");
		GameObject meter = Obj("Meter", hud);
		Add<GUITexture>(meter);
		CRunModeGUI run = Add<CRunModeGUI>(hud);
		run.mainSceneController = cmsc;
		run.meterBg = meter.GetComponent<GUITexture>();
		run.pointerTexture = Tex("pointer");
		run.title = Obj("Title", hud);
		Add<GUIText>(run.title);
		Add<CShowTitle>(run.title);
		run.titlebg = Obj("TitleBg", hud);
		Add<GUITexture>(run.titlebg);
		run.yibiao = Obj("Score", hud);
		Add<GUIText>(run.yibiao);
		Add<CShowScore>(run.yibiao);
		run.yibiaomass = Obj("Mass", hud);
		Add<GUIText>(run.yibiaomass);
		run.timerLogo = Obj("TimerLogo", hud);
		Add<GUITexture>(run.timerLogo);
		run.timer = Obj("Timer", hud);
		Add<GUIText>(run.timer);
		run.robbitAndTor = Obj("RobbitAndTor", hud);
		Add<GUITexture>(run.robbitAndTor);
		CShowRobbitOrW rw = Add<CShowRobbitOrW>(run.robbitAndTor);
		// The chained assignments give the HUD and the icon script the same three texture objects.
		run.robbitTexture = rw.robbitTexture = Tex("robbit");
		run.robbitGlowTexture = rw.robbitGlowTexture = Tex("robbitGlow");
		run.torrTexture = rw.torrTexture = Tex("tortoise");
		run.operSpeed = Obj("OperSpeed", hud);
		Add<GUITexture>(run.operSpeed);
		run.operSpeedTextures = new Texture[] { Tex("speed1"), Tex("speed2"), Tex("speed3") };

		// the display scripts read the machine when they wake: at the run's start, when the HUD
		// shows its parts
		Add<CShowTimer>(run.timer);
		Add<CShowSpeed>(run.operSpeed).operSpeedTextures = run.operSpeedTextures;
		Add<CShowPoint>(Obj("Pointer", run.titlebg)).pointerTexture = Tex("bodyPointer");
		GameObject load = Obj("Load", run.titlebg);
		Add<GUIText>(load);
		Add<CShowMass>(load);
		// These four hide together. Pointer, Load, HydraSafe, AntiOper and LittleView all sit
		// under TitleBg, so they stay asleep until TitleBg is switched on.
		run.titlebg.active = run.timer.active = run.robbitAndTor.active = run.operSpeed.active = false;

		GameObject hydraSafe = Obj("HydraSafe", run.titlebg);
		Add<GUITexture>(hydraSafe).texture = Tex("hydraSafe");
		Add<CHydraSafe>(hydraSafe);
		GameObject anti = Obj("AntiOper", run.titlebg);
		Add<GUITexture>(anti);
		CAnitOper ao = Add<CAnitOper>(anti);
		ao.antiTexture = Tex("anti");
		ao.operTexture = Tex("oper");
		CLittleView view = Add<CLittleView>(Obj("LittleView", run.titlebg));
		view.renderTexture = Tex("sideView");
	}

	static void BuildWTSF(GameObject box) {
		// The course is a prefab, not a root, so Load does not wake it. It goes to the sign as the
		// object to place.
		GameObject course = Loop.Prefab("WTSFCourse");
		GameObject mound = Obj("Mound", course);
		CDiggedMound cdm = Mound(mound, 5);
		GameObject progress = Obj("Progress", course, 0, 3, 0);
		CMissionProgress cmp = Add<CMissionProgress>(progress);
		cmp.progressTransform = Obj("Bar", progress).transform;
		CWTSFMission mission = Add<CWTSFMission>(WorkPlace(course));
		mission.missionTip = MISSIONTIPS.DIG_DIRT;
		mission.dirtFactor = 1;
		mission.cdm = cdm;
		mission.cmp = cmp;
		// WTSF is at z 0. The other courses sit at z 20 to 120, 20 apart, so their 16-deep signs
		// leave a gap of 4 between them.
		Sign(LEVELSIGN.WTSF, 0, course, MISSIONTIPS.MOVE_TO_WORKSITE, box);
	}

	/// <summary>
	/// A course's sign: its area spans x 10 to 34 about z; the machine respawns at x 14 and the
	/// course stands at x 30.
	/// </summary>
	static CLevelSign Sign(LEVELSIGN level, float z, GameObject course, MISSIONTIPS tip, GameObject box) {
		// The sign is a root trigger: centred at x 22 with width 24, it covers x 10 to 34 and z
		// from -8 to +8 about its z.
		GameObject sign = Trigger(level + "Sign", new Vector3(22, 2, z), new Vector3(24, 20, 16));
		CLevelSign ls = Add<CLevelSign>(sign);
		ls.ls = level;
		ls.levelObjectPrefab = course;
		// Offsets are relative to the centre at height 2, so the course stands at y 0 and the
		// respawn at y 1.5, the machines' start height.
		ls.levelTransform = Obj(level + "Place", sign, 8, -2, 0).transform;
		ls.respawn = Obj(level + "Respawn", sign, -8, -0.5f, 0).transform;
		ls.totalScore = 100;
		ls.missionTip = tip;
		ls.messageBoxPrefab = box;
		return ls;
	}

	/// <summary>A mission's trigger where the machine stands to work, 5 before the course.</summary>
	static GameObject WorkPlace(GameObject course) {
		GameObject m = Trigger("Mission", Vector3.zero, Vector3.one * 4, course);
		// The box is moved, not the object: it spans x -7 to -3 and y 0 to 4 in the course.
		m.GetComponent<BoxCollider>().center = new Vector3(-5, 2, 0);
		return m;
	}

	/// <summary>A mound: an n x n grid of vertices a unit apart, 0.5 high.</summary>
	static CDiggedMound Mound(GameObject go, int n) {
		go.tag = "DiggedMound";
		go.layer = (int)LAYER.DIRT;
		Mesh mesh = new Mesh();
		Vector3[] v = new Vector3[n * n];
		Color[] c = new Color[n * n];
		int[] tri = new int[(n - 1) * (n - 1) * 6];
		for (int i = 0; i < n * n; i++) {
			// With n = 3, x and z are i % 3 - 1 and i / 3 - 1, so the nine vertices run -1 to 1,
			// centred on the object.
			v[i] = new Vector3(i % n - (n - 1) * 0.5f, 0.5f, i / n - (n - 1) * 0.5f);
			c[i] = Color.white;
		}
		for (int i = 0, t = 0; i < (n - 1) * (n - 1); i++) {
			// k is the lower-left corner of quad i. It skips each row's last column: for n = 3, i
			// = 0 gives triangles 0,3,1 and 1,3,4, and i = 3 gives k = 4 with 4,7,5 and 5,7,8.
			// With n = 1 there are no quads.
			int k = i / (n - 1) * n + i % (n - 1);
			int[] q = { k, k + n, k + 1, k + 1, k + n, k + n + 1 };
			q.CopyTo(tri, t);
			t += 6;
		}
		mesh.vertices = v;
		mesh.colors = c;
		mesh.triangles = tri;
		Add<MeshFilter>(go).sharedMesh = mesh;
		// The filter and the collider get the same Mesh object.
		Add<MeshCollider>(go).mesh = mesh;
		return Add<CDiggedMound>(go);
	}
}
