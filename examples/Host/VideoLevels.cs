/*
 * Builds scenes by creating game objects and filling their components' public fields directly: the
 * video gallery level, the main scene's trigger zones, and its moving props. BuildPrompts takes
 * one message-box object from its caller and gives that same object to every trigger it makes.
 * BuildGallery gets its own message box from MessageBox(). Door creates each gate leaf with its
 * CDoor disabled and hands it to the gate's CDoorCollider.
 */
using UnityEngine;

/// <summary>
/// The video gallery, and the main scene's prompts, video, sound and effects.
/// </summary>
public static partial class Levels {
	static void BuildGallery() {
		GameObject gallery = Obj("VideoGallery");
		Add<AudioSource>(gallery);
		CVideoPlayerGUI vp = Add<CVideoPlayerGUI>(gallery);
		vp.bgTexture = Tex("galleryBg");
		vp.titleTexture = Tex("galleryTitle");
		vp.videoDir = "/video/";
		// Rect takes x, y, width and height, so the video area is 640 by 480 and sits 20 from the
		// top and left edges.
		vp.videoRelativeRect = new Rect(20, 20, 640, 480);
		vp.messageBoxPrefab = MessageBox();
		vp.mouseMove = new AudioClip("mouseMove", 0.2f);
		vp.mouseClick = Click();
	}

	/// <summary>Triggers behind the second machine (x -10 and -20) and before it (x 8 and 16).</summary>
	static void BuildPrompts(GameObject box) {
		CVideoPlayerTrigger gallery = Add<CVideoPlayerTrigger>(Trigger("VideoGallery", new Vector3(-10, 2, -30), Vector3.one * 4));
		gallery.messageboxPrefab = box;
		gallery.nextLevel = VideoGallery;

		// Made with Loop.Prefab, so this camera stays out of the scene, and its Camera and
		// CVideoGUI get no calls until Instantiate copies it in.
		GameObject videoCamera = Loop.Prefab("VideoCamera");
		Add<Camera>(videoCamera);
		Add<CVideoGUI>(videoCamera);
		CVideoTrigger video = Add<CVideoTrigger>(Trigger("Video", new Vector3(-20, 2, -30), Vector3.one * 4));
		// The file sits in the same folder that the gallery reads through videoDir.
		video.filePath = "/video/lesson1.ogv";
		video.videoCamera = videoCamera;
		video.messageboxPrefab = box;

		CDoorCollider door = Add<CDoorCollider>(Trigger("Gate", new Vector3(8, 2, -30), Vector3.one * 4));
		door.item = CDoorCollider.ITEM.EXECISE;
		door.messageBoxPrefab = box;
		// The leaves sit at z -33 and -27, three either side of the gate trigger's z -30. Their
		// opposite turn signs give torques in opposite directions about the y axis.
		door.leftDoor = Door("LeftDoor", -33, 1);
		door.rightDoor = Door("RightDoor", -27, -1);
		Add<CCollideLoadLevel>(Trigger("ExerciseArea", new Vector3(16, 2, -30), Vector3.one * 4)).levelName = "Practice";
	}


	static CDoor Door(string name, float z, float turn) {
		GameObject d = Obj(name);
		d.transform.position = new Vector3(10, 2, z);
		Add<Rigidbody>(d).isKinematic = true;
		CDoor door = Add<CDoor>(d);
		door.torque = new Vector3(0, turn, 0);
		// Disabled here, so the door's Update does not run until something enables it.
		door.enabled = false;
		return door;
	}

	/// <summary>The scene's effects, beside the start.</summary>
	static void BuildEffects() {
		Add<CPingPong>(Obj("Beacon")).speed = 1;
		CRotation flag = Add<CRotation>(Obj("Flag"));
		flag.direction = Vector3.up * 30;
		flag.speed = 1;
		GameObject water = Obj("Water");
		Add<MeshRenderer>(water);
		CUVOffset uv = Add<CUVOffset>(water);
		uv.tiling = new Vector2(4, 4);
		uv.offsetSpeed = new Vector2(0.1f, 0);
		Add<CUpAndDown>(Obj("Cup")).velcity = new Vector3(0, 0.2f, 0);
		GameObject enter = Obj("EnterPoint");
		Add<MeshRenderer>(enter);
		Add<CEnterPoint>(enter).rotSpeed = 90;
		GameObject hook = Obj("Hook");
		hook.transform.position = new Vector3(0, 20, 40);
		Add<Rigidbody>(hook).angularDrag = 1;
		Add<CSwing>(hook);
		GameObject spot = Obj("Spot");
		Add<Projector>(spot);
		Add<CIntervalToggle>(spot).intervalTime = 0.5f;
		GameObject top = Obj("TopCamera");
		Add<Camera>(top);
		Add<CRenderIntervals>(top);
	}
}
