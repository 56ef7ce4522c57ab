/*
 * Keeps the player's score. AddScore is reached directly and by SendMessage from colliders. When
 * the total falls to zero or below, it clamps the score to 0 and calls MissionComplete. Reset
 * starts the score at 100.
 */
using UnityEngine;

public class CPlayerScore : MonoBehaviour
{
    public int totalScore;

    //冒泡提示预制件
    public GameObject flowScorePrefab;

    /// <summary>
    /// 设置分数
    /// </summary>
    public void SetScore( int score )
    {
        totalScore = score;
    }

    /// <summary>
    /// 减分
    /// </summary>
    public void SubScore( int score )
    {
        // Unlike AddScore, this never clamps or ends the mission.
        totalScore -= score;
    }

    /// <summary>
    /// 加分
    /// </summary>
    public void AddScore( int score )
    {
        totalScore += score;

        // For example, a total of 30 with AddScore(-50) gives -20, which is clamped to 0 and ends
        // the mission. AddScore(0) at a total of 0 also ends it.
        if ( totalScore <= 0 )
        {
            totalScore = 0;
            CMainSceneController controller = CMainSceneController.instance;
            controller.MissionComplete();
        }
    }

    /// <summary>
    /// 加分并显示冒泡提示
    /// </summary>
    public void AddScoreWithObject( int score, Vector3 pos, Quaternion rot )
    {
        // A score of zero skips both the popup and AddScore, so it can never trigger the mission
        // end.
        if ( score != 0 )
        {
            //创建冒泡提示
            if ( flowScorePrefab )
            {
                GameObject go = Instantiate( flowScorePrefab, pos, rot ) as GameObject;

                TextMesh textMesh = (TextMesh)go.GetComponent( typeof( TextMesh ) );

                textMesh.text = score.ToString() + "$";
            }

            AddScore( score );
        }
    }

    /// <summary>
    /// 开始初始化
    /// </summary>
    public void Reset()
    {
        totalScore = 100;
    }
}
