/*
 * Holds the program's fixed interface texts as public static strings, grouped by screen:
 * configuration, quit and main-menu prompts, mission results, level names and entry prompts,
 * machine specification labels, test and result screens, score tips and camera labels. None of the
 * fields is readonly or const, so any code may reassign one at runtime, and every later reader,
 * GetLevelStringName included, then sees the new text. GetLevelStringName is the only method here;
 * it maps a LEVELSIGN value to one of the level name fields.
 */
using UnityEngine;
/// <summary>
/// Fixed Chinese interface strings and lookups; other classes compare against these, so changing a
/// text changes behaviour.
/// </summary>
public class CResource
{
    /// <summary>
    /// Entries with {0} are format strings that need a number filled in before display.
    /// </summary>
    public static string[] strMissionTips = 
    { 
        "移动挖掘机至板车的正后方",
        "将挖掘机前轮放置在板车上",
        "将挖掘机的后轮放置在板车上",
        "调整挖掘机为行驶姿态",
        "将挖掘机移下板车",
        "调整挖掘机为停车状态",
        "行使至上坡位置",
        "调整挖掘机为上坡姿态",
        "调整挖掘机为下坡姿态",
        "使用破碎锤拆除前方建筑",
        "移动挖掘机至施工位置",
        "从指定位置挖{0}方土",
        "装满{0}车土"
    };

    /// <summary>
    /// Same text as the ID_STRING_MISSION_TARGET fields, indexed 0 to 5.
    /// </summary>
    public static string[] missionNo = new string[] {"目标一：", "目标二：", "目标三：", "目标四：", "目标五：", "目标六："};

    // config
    public static string ID_STRING_CONFIG_SAVE = "应用";
    /// <summary>
    /// The six quality labels from FASTEST to FANTASTIC are declared in that order. They are plain
    /// texts and carry no numeric level of their own.
    /// </summary>
    public static string ID_STRING_CONFIG_WINDOW = "CONFIG";
    public static string ID_STRING_CONFIG_RESOLUTION = "屏幕";
    public static string ID_STRING_CONFIG_IMPACT = "效果";
    public static string ID_STRING_CONFIG_OPERATION = "操作";
    public static string ID_STRING_CONFIG_FASTEST = "最快";
    public static string ID_STRING_CONFIG_FAST = "快";
    public static string ID_STRING_CONFIG_SIMPLE = "简单";
    public static string ID_STRING_CONFIG_GOOD = "好";
    public static string ID_STRING_CONFIG_BEAUTIFUL = "较好";
    public static string ID_STRING_CONFIG_FANTASTIC = "最好";


    // quit
    public static string ID_STRING_MAINMENU = "确定要返回主菜单？";
    public static string ID_STRING_QUIT = "确定要退出本系统？";
    public static string ID_STRING_SELECT = "选择";
    /// <summary>
    /// CQuitLevel compares the clicked button text with OK and CANCEL, so these must match the
    /// message box labels.
    /// </summary>
    public static string ID_STRING_OK = "确定";
    public static string ID_STRING_CANCEL = "取消";
    
    // mainmenu
    public static string ID_STRING_START = "开始";
    public static string ID_STRING_CONFIG = "配置";
    public static string ID_STRING_MANUAL = "说明";

    // mainmenu-start
    public static string ID_STRING_THEROY = "确定要进入理论学习？";
    public static string ID_STRING_TEST = "确定要进入考试场？";
    public static string ID_STRING_EXECISE = "确定要进入训练场？";

    // mission result
    public static string ID_STRING_MISSION_TARGET1 = "目标一：";
    public static string ID_STRING_MISSION_TARGET2 = "目标二：";
    public static string ID_STRING_MISSION_TARGET3 = "目标三：";
    public static string ID_STRING_MISSION_TARGET4 = "目标四：";
    public static string ID_STRING_MISSION_TARGET5 = "目标五：";
    public static string ID_STRING_MISSION_TARGET6 = "目标六：";
    /// <summary>
    /// The result labels end in a full-width colon, so a value can follow directly, as in 任务得分：85.
    /// </summary>
    public static string ID_STRING_MISSION_NAME = "任务名称：";
    public static string ID_STRING_MISSION_OVER = "任务状态：";
    public static string ID_STRING_MISSION_SUCCESS = "成功";
    public static string ID_STRING_MISSION_FAILURE = "失败";
    public static string ID_STRING_MISSION_TIME = "任务所用时间：";
    public static string ID_STRING_MISSION_SCORE = "任务得分：";

    // localized strings
    public static string ID_STRING_KDZ_NAME = "空动作";
	public static string ID_STRING_WTSF_NAME = "挖土甩方";
    public static string ID_STRING_WTSF = "进入挖土甩方场地?";
    public static string ID_STRING_WTZC_NAME = "挖土装车";
    public static string ID_STRING_WTZC = "进入挖土装车场地";
    public static string ID_STRING_WGSP_NAME = "挖沟刷坡";
    public static string ID_STRING_WGSP = "进入挖沟刷坡场地";
    public static string ID_STRING_WGTOODEEP = "您挖沟挖深了！";
    public static string ID_STRING_PMZP_NAME = "平面找平";
    public static string ID_STRING_PMZP = "进入平面找平场地！";
    /// <summary>
    /// PMZPTOODEEP and TOODEEP hold the same text but are distinct fields, so changing one does not
    /// change the other.
    /// </summary>
    public static string ID_STRING_PMZPTOODEEP = "铲斗入土过深！";
    public static string ID_STRING_PMZP_PING = "将前方区域整平";
    public static string ID_STRING_SXP_NAME = "上下坡";
    public static string ID_STRING_SXP = "进入上下坡场地！";
    public static string ID_STRING_MOREHIGH = "铲斗距离地面过高，请降低动臂！";
    public static string ID_STRING_OPEN_CHANDOU = "您需要打开铲斗！";
    public static string ID_STRING_CLOSE_CHANDOU = "您需要收回铲斗！";
    public static string ID_STRING_OPEN_ZHONGBU = "您需要打开中臂！";
    public static string ID_STRING_CLOSE_ZHONGBU = "您需要收回中臂！";
    public static string ID_STRING_OPEN_DABI = "您需要抬高动臂！";
    public static string ID_STRING_CLOSE_DABI = "您需要降低动臂！";
    public static string ID_STRING_ROTATION_MACHINE = "旋转车身使之正对目标！";
    public static string ID_STRING_ROTATION_BODY_FORWARD = "回转车身至正前方！";
    public static string ID_STRING_ROTATION_BODY_BACKWARD = "回转车身至正后方！";
    public static string ID_STRING_BANNER_ROTATION = "当前状态禁止旋转车身！";
    public static string ID_STRING_RIGHT_STATUE = "正确的姿态！";
    public static string ID_STRING_SXB_NAME = "上下板";
    public static string ID_STRING_SXB = "进入上下板场地";
    public static string ID_STRING_SXB_MOVE = "移动挖掘机到板车的正后方";
    public static string ID_STRING_SXB_MOVEFORWARD = "向前移动挖掘机";
    public static string ID_STRING_SXB_MOVEBACKWARD = "向后移动挖掘机";
    public static string ID_STRING_PSC_NAME = "破碎锤";
    public static string ID_STRING_PSC = "进入破碎锤场地";
    public static string ID_STRING_PSC_VERTICAL = "破碎锤应与施工面垂直";
    public static string ID_STRING_VIDEO = "观看施工视频？";
    public static string ID_STRING_DIRTFULL = "挖斗已满！";
    public static string ID_STRING_VIDEOPLAYER = "打开视频播放器?";
    public static string ID_STRING_SELECTVIDEO = "从下面的列表中选择一个视频！";
    public static string ID_STRING_LOAD = "正在读取视频数据...";
    public static string ID_STRING_PLAYING = "正在播放视频...";
    public static string ID_STRING_VIDEO_QUIT = "确定要退出视频教学？";
    
    /// <summary>
    /// Specification labels without a trailing colon, unlike the mission result labels.
    /// </summary>
    public static string ID_STRING_SELECTION_TIP = "选择机型";
    public static string ID_STRING_MACHINE_TYPE = "机型";
    public static string ID_STRING_MACHINE_MASS = "整机工作重量";
    public static string ID_STRING_MACHINE_POWER = "发动机功率";
    public static string ID_STRING_MACHINE_CAPACITY = "铲斗容量";
    public static string ID_STRING_MACHINE_SPEED = "行走速度（高/低）";
    public static string ID_STRING_MACHINE_MAXRADIUS = "最大挖掘半径";
    public static string ID_STRING_MACHINE_MAXDEEP = "最大挖掘深度";
    public static string ID_STRING_MACHINE_MAXHEIGHT = "最大挖掘高度";
    public static string ID_STRING_MACHINE_MAXUNINSTALLHEIGHT = "最大卸载高度";
    public static string ID_STRING_MACHINE_TRANSPORTLWH = "运输总长/宽/高";
    /// <summary>
    /// Relative file path of the configuration.
    /// </summary>
    public static string ID_STRING_CONFIG_FILE = "conf/conf.xml";
    public static string ID_STRING_TIP_FRONTGUIDEWHEEL = "已切换到前导向轮";
    public static string ID_STRING_TIP_BACKGUIDEWHEEL = "已切换到后导向轮";

    //考试试题文件目录
    public static string ID_STRING_TEST_PATH = "/test/";
    public static string ID_STRING_TEST_TIP = "开始理论考试？";
    /// <summary>
    /// {0} is the total count and {1} the current number, so 5 of 20 reads 第05题（共有20道考题）.
    /// </summary>
    public static string ID_STRING_TEST_TOTAL = "第{1:D2}题（共有{0:D2}道考题）";
    /// <summary>
    /// Hours, minutes and seconds, each padded to two digits, such as 01:05:09.
    /// </summary>
    public static string ID_STRING_TEST_TIME = "{0:D2}:{1:D2}:{2:D2}";
    public static string ID_STRING_TEST_QUIT = "确定要退出考试？";
    public static string ID_STRING_TEST_SELECTION = "请选择您的答案：";
    public static string ID_STRING_TEST_STUDENTNO = "学  号：";
    public static string ID_STRING_TEST_PASS = "密  码：";
    public static string ID_STRING_TEST_TESTING = "考试中...";
    public static string ID_STRING_TEST_RESTIME  = "剩余时间：";
    /// <summary>
    /// D2 pads the question number to at least two digits, so 7 gives 第07题, while 123 stays 第123题
    /// because D2 never truncates. The D format needs an integral argument; passing a float makes
    /// string.Format throw a FormatException.
    /// </summary>
    public static string ID_STRING_TEST_LIST = "第{0:D2}题";

    //考试结果
    public static string ID_STRING_RESULT_TITLE = "考试结束";
    /// <summary>
    /// RESULT_SCORE and RESULT_TIME end in an ASCII colon, while the test login labels above end in
    /// a full-width one.
    /// </summary>
    public static string ID_STRING_RESULT_SCORE = "成  绩:";
    public static string ID_STRING_RESULT_TIME = "考试时间:";
    public static string ID_STRING_RESULT_PRINT = "打印";
    public static string ID_STRING_RESULT_QUIT = "退出";

    //冒泡分值提示
    public static string ID_STRING_COLLIDER = "机身碰撞到其他物体！";
    public static string ID_STRING_WRONG_PLACE = "你将砂土倒在了错误的地方！";
    public static string ID_STRING_TOODEEP = "铲斗入土过深！";

    //视角状态
    public static string ID_STRING_OUTSIDECAMERA = "外部视角";
    public static string ID_STRING_DIRVERCAMERA = "内部视角";


    public static string ID_STRING_RIGHT = "正确";
    public static string ID_STRING_WRONG = "错误";

    public static string ID_STRING_BETATIME = "试用时间内关闭！";
    public static string ID_STRING_QUIT_LEVEL = "确定要退出当前课题？";

    /// <summary>
    /// Returns the display name of a level, or null for any level without a case.
    /// </summary>
    public static string GetLevelStringName( LEVELSIGN ls )
    {
        // The method returns the current value of the matching field, so reassigning
        // ID_STRING_SXB_NAME changes what LEVELSIGN.SXB returns. An integer cast to LEVELSIGN that
        // matches none of the eight cases also falls through to the null below.
        switch ( ls )
        {
            case LEVELSIGN.KDZ:
                return ID_STRING_KDZ_NAME;
            case LEVELSIGN.WTSF:
                return ID_STRING_WTSF_NAME;
            case LEVELSIGN.WTZC:
                return ID_STRING_WTZC_NAME;
            case LEVELSIGN.WGSP:
                return ID_STRING_WGSP_NAME;
            case LEVELSIGN.PMZP:
                return ID_STRING_PMZP_NAME;
            case LEVELSIGN.SXP:
                return ID_STRING_SXP_NAME;
            case LEVELSIGN.SXB:
                return ID_STRING_SXB_NAME;
            case LEVELSIGN.PSC:
                return ID_STRING_PSC_NAME;
        }

        return null;
    }
}
