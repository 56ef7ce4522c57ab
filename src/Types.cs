// 提示样式
public enum TIPSTYLE { NORMAL, WARNING, ERROR }

// 行走与回转的高速/低速
public enum WALKANDROTATION { MAX, MIN }

// 控制者
public enum CONTROLLER { USER, COMPUTER, BANNER }

// 课题
public enum LEVELSIGN { KDZ, WTSF, WTZC, WGSP, PMZP, SXP, SXB, PSC }

// 任务提示，CResource.strMissionTips 的下标
public enum MISSIONTIPS {
	/// <summary>
	/// The order of these members sets their values, 0 to 12. Inserting or moving one shifts the
	/// value of every later member, and so the tip each one picks.
	/// </summary>
	MOVE_BEHIND_TRAILER,
	FRONT_WHEELS_ON_TRAILER,
	BACK_WHEELS_ON_TRAILER,
	DRIVING_POSE,
	MOVE_OFF_TRAILER,
	PARKING_POSE,
	DRIVE_TO_SLOPE,
	UPHILL_POSE,
	DOWNHILL_POSE,
	BREAK_BUILDING,
	MOVE_TO_WORKSITE,
	DIG_DIRT,
	LOAD_TRUCKS
}

// 层号，与 gameObject.layer 比较
public enum LAYER { DIRT = 10, CAR = 12 }

// 游戏状态：选择机型，运行
public enum GAMESTATE { INIT, RUN }

public delegate void MessageHandle(string message);

// 视频文件及其缩略图
public struct CVideo {
	public string videoPath;
	public string videoTexturePath;
}
