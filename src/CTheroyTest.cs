/*
 * Runs a timed theory quiz. Start reads the time limit, question count and question pool from an
 * XML file, draws the requested number of distinct questions at random and starts a once-a-second
 * countdown. OnGUI shows a question list, the current question's image (loaded by a coroutine
 * whenever the index changes), the timer and an answer toolbar; COneShotInput hand and lower-arm
 * gestures change the answer and the question. The Quit button opens a message box, and choosing
 * OK there scores the answers, spawns the result object with the time used and the static student
 * number, and destroys the quiz.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Type 0 is a right/wrong question, and type 1 has choices A to D. studentsAnswer starts at -1 and
/// is compared with answer when scoring.
/// </summary>
struct CQuestion
{
    public string textureName;
    public int    type;
    public int   score;
    public int    answer;
    public int    studentsAnswer;
}

[RequireComponent(typeof(GUILayer))]
[RequireComponent(typeof(Camera))]
public class CTheroyTest : MonoBehaviour 
{
    public GameObject testerResultPrefab;
    private GameObject instTesterResult;
    
    private List<CQuestion> questionsList = new List<CQuestion>();
    
    /// <summary>
    /// Limit in seconds as read from the XML; time counts down from it and amount is how many
    /// questions are drawn.
    /// </summary>
    int totalTime;
    int time;
    int amount;
    
    CQuestion[] testQuesions;
    int currentQuestionIndex = 0;
    Texture      currentTexture;
    /// <summary>
    /// Starts true so the first OnGUI call loads the first question's image.
    /// </summary>
    bool needReload = true;
    
    int selected = 0;
        
    public Texture startTexture;
    public Texture endTexture;
    
    public GUIStyle labelStyle;
    public Rect      contentRect;
    public Vector2   contentOffset;
    
    public GUIStyle  selectionStyle;
    public GUIStyle  timerStyle;
    
    public GUIStyle  bgStyle;
    
    string[] questionTitleList;
    
    Vector2 scrollPosition;
    public Rect listArea;
    
    public GUIStyle  listStyle;
    
    public GameObject messageboxPrefab;
    public GameObject instMessagebox;
    
    public AudioClip selectQuestionSE;
    public AudioClip selectAnswerSE;
    public AudioClip lastOneMinuteSE;

    private Rect tipRect;
    public Texture tipTexture;
    
    // Use this for initialization
	void Start () 
    {
        // The countdown uses InvokeRepeating, which runs on scaled time, so the time scale is set
        // to 1.
        Time.timeScale = 1;
        string xmlPath = Application.dataPath + CResource.ID_STRING_TEST_PATH +"TheroyTest.xml";
        if (ReadAllQuestion(xmlPath))
        {
            testQuesions = new CQuestion[amount];
            questionTitleList = new string[amount];
    
            System.Random random = new System.Random();
            // Each pick is removed from the pool, so no question repeats; amount must not exceed
            // the number of questions read.
            for (int i=0;i<amount;i++)
            {
                questionTitleList[i] = string.Format(CResource.ID_STRING_TEST_LIST,(i+1));
                int index = random.Next(questionsList.Count);
                testQuesions[i] = questionsList[index];
                questionsList.RemoveAt(index);
            }
            
            // time drops by one each second, starting now.
            InvokeRepeating("DecreaseTime",0.0f,1.0f);
        }
        else 
        {
            Debug.Log("Read the test xml failed!");
            // No questions: an empty list, and no picture to load.
            questionTitleList = new string[0];
            needReload = false;
        }
	}
	
	void OnGUI()
    {
        Rect bgRect = new Rect(0, 0, Screen.width, Screen.height);
        GUI.Label(bgRect,CResource.ID_STRING_TEST_TESTING,bgStyle);            
        
        // The list stretches down to 50 pixels above the bottom of the screen.
        listArea.height = Screen.height - listArea.y - 50;
        
        GUILayout.BeginArea(listArea); 
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(listArea.width),GUILayout.Height(listArea.height));
        int listIndex = currentQuestionIndex;
        currentQuestionIndex = GUILayout.SelectionGrid(currentQuestionIndex, questionTitleList, 1, listStyle);  
        if (currentQuestionIndex != listIndex)
        {
            needReload = true;
        }
        // Each row is taken as 29 pixels high, so selecting index 3 scrolls to y 87 and keeps the
        // row in view.
        scrollPosition.y = currentQuestionIndex * 29;
        GUILayout.EndScrollView();
        GUILayout.EndArea();
                      
        GUILayout.Space(20);
        
        Rect contentRect = new Rect(contentOffset.x,contentOffset.y, Screen.width-20 , Screen.height-20);
        GUILayout.BeginArea(contentRect); 
        
        
        if (needReload)
        {
            // After a failed read needReload is false, so testQuesions is not touched here.
            string path = "file://"+Application.dataPath+CResource.ID_STRING_TEST_PATH+testQuesions[currentQuestionIndex].textureName;
            currentTexture = null;
            StartCoroutine(LoadTexture(path));
        }
        else if (currentTexture)
        {
            string[] selectionTexts = null;
        
            // Any other type leaves selectionTexts null.
            switch (testQuesions[currentQuestionIndex].type)
            {
                case 0:selectionTexts = new string[2]{CResource.ID_STRING_RIGHT,CResource.ID_STRING_WRONG};break;
                case 1:selectionTexts = new string[4]{"A","B","C","D"};break;
            }
            
            // Below ten minutes the timer alternates each second, red on even seconds and black on
            // odd.
            if (time < 60*10)
            {
                if (time%2 == 0)
                {
                    this.timerStyle.normal.textColor = Color.red;
                }
                else 
                {
                    this.timerStyle.normal.textColor = Color.black;
                }
            }
            
            GUILayout.BeginHorizontal();
            GUILayout.Label(string.Format(CResource.ID_STRING_TEST_TOTAL,amount,currentQuestionIndex+1),labelStyle);
            GUILayout.FlexibleSpace();
            GUILayout.Label(CResource.ID_STRING_TEST_RESTIME,labelStyle);
            // Splits seconds into hours, minutes and seconds; 3725 shows 1, 2, 5.
            GUILayout.Label(string.Format(CResource.ID_STRING_TEST_TIME,time/3600,(time/60)%60,time%60),timerStyle);
            GUILayout.Space(50);
            GUILayout.EndHorizontal();
            
            GUILayout.Space(20);
            
            GUILayout.BeginHorizontal();
            GUILayout.Space(20);
            GUILayout.Label(currentTexture,GUILayout.Width(Screen.width - contentOffset.x - 20));
            
            
           
            GUILayout.Space(20);
            GUILayout.EndHorizontal();
            
            int selectionHeight = 120;
            Rect selectionRect = new Rect(0,Screen.height-selectionHeight,Screen.width-contentOffset.x,selectionHeight);
            GUILayout.BeginArea(selectionRect);
            GUILayout.BeginHorizontal();
            Color c = GUI.color;
            GUI.color = Color.black;
            GUILayout.Label(CResource.ID_STRING_TEST_SELECTION,labelStyle);
            GUI.color = c;
            // With -1 no button is highlighted; a click stores the chosen index.
            testQuesions[currentQuestionIndex].studentsAnswer = GUILayout.Toolbar(testQuesions[currentQuestionIndex].studentsAnswer,
                                                                                  selectionTexts,selectionStyle,GUILayout.Width(500));
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
            
                   
            // Answer gestures are ignored while a message box is open.
            if (instMessagebox == null)
            {
                int arm = COneShotInput.GetHandArm();
                if (arm!=0)
                {
                    PlayAudio(selectAnswerSE);
                    testQuesions[currentQuestionIndex].studentsAnswer+=arm;
                    // Keeps the answer among the shown choices; from -1, a step of +1 gives 0 and
                    // a step of -1 is clamped to 0, and a right/wrong question tops out at 1.
                    testQuesions[currentQuestionIndex].studentsAnswer = Mathf.Clamp(testQuesions[currentQuestionIndex].studentsAnswer,0,selectionTexts.Length-1);
                    arm = 0;
                }
            }
                   
            int step = COneShotInput.GetLowerArm();
            if (instMessagebox == null && step!=0)
            {
                PlayAudio(selectQuestionSE);
                int preIndex = currentQuestionIndex;
                currentQuestionIndex+=step;
                // Stepping past either end stays on the first or last question.
                currentQuestionIndex = Mathf.Clamp(currentQuestionIndex,0 , testQuesions.Length-1);
                // A new image is requested whenever the current question changes.
                if (currentQuestionIndex != preIndex)
                {
                    needReload = true;
                }
            }   
            

            // "Quit" is a button from Unity's Input Manager.
            if (instMessagebox == null && Input.GetButtonDown("Quit") && messageboxPrefab && instMessagebox == null)
            {
                instMessagebox = GameObject.Instantiate(messageboxPrefab) as GameObject;
                CMessageBox messageBoxController = instMessagebox.GetComponent(typeof(CMessageBox)) as CMessageBox;
                messageBoxController.message = CResource.ID_STRING_TEST_QUIT;
                // HandleMessage receives the choice made in the box.
                messageBoxController.Handle += HandleMessage;
            }
        }
        
        GUILayout.EndArea();
        
        if (tipTexture)
        {
            
            tipRect.x = (Screen.width - tipTexture.width)*0.5f;
            tipRect.y = Screen.height - tipTexture.height-10;
            tipRect.width = tipTexture.width;
            tipRect.height = tipTexture.height;
            GUI.DrawTexture(tipRect,tipTexture);
        }
    }
    
    /// <summary>
    /// On OK the score is the sum of the scores of questions whose studentsAnswer equals answer,
    /// and the time passed on is totalTime minus what remains; for example, 1800 with 600 left
    /// gives 1200. On either choice the message box is destroyed.
    /// </summary>
    void HandleMessage(string message)
    {
        Time.timeScale = 1;
        if (message.Equals(CResource.ID_STRING_OK))
        {
            instTesterResult = GameObject.Instantiate(testerResultPrefab) as GameObject;
            CTestResulter resulterController = instTesterResult.GetComponent(typeof(CTestResulter)) as CTestResulter;
            resulterController.time = totalTime - time;
            resulterController.studentNo = CTesterStarter.studentNO;
            int score = 0;
            foreach (CQuestion question in testQuesions)
            {
                if (question.studentsAnswer == question.answer)
                {
                    score+=question.score;   
                }
            }
            resulterController.lastScore = score;
            Destroy(gameObject);
        }
        if (message.Equals(CResource.ID_STRING_CANCEL))
        {
            
        }
        Destroy(instMessagebox);
    }
    
    /// <summary>
    /// needReload is cleared before the first yield so later OnGUI calls do not start more
    /// downloads. On error the texture stays null and the panel stays hidden until the question
    /// changes.
    /// </summary>
    IEnumerator LoadTexture(string path)
    {
        needReload = false;
        currentTexture = null;
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            currentTexture = www.texture;
        }
        // Frees the download's resources once its texture has been kept.
        www.Dispose();
    }
    
    void DecreaseTime()
    {
        time--;
    }
    
    void PlayAudio(AudioClip ac)
    {
        if (audio && ac)
        {
            audio.PlayOneShot(ac);
        }
    }
    
    /// <summary>
    /// Expects a root element with a TestRuler child holding time and amount attributes, and
    /// Question children with texture, type, score and answer attributes. Any load, lookup or parse
    /// failure returns false. Questions parsed before a failure stay in the list.
    /// </summary>
    bool ReadAllQuestion(string xmlPath)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external resources referenced by the file are not fetched.
        doc.XmlResolver = null;
        try
        {
            doc.Load(xmlPath);
        }
        catch
        {
            return false;
        }
        
        try
        {
            // Get the information about the test.
            XmlNode docRoot = doc.DocumentElement;
            XmlNode testRuler = docRoot.SelectSingleNode("TestRuler");
            time = int.Parse(testRuler.Attributes["time"].Value);
            totalTime = time;
            amount = int.Parse(testRuler.Attributes["amount"].Value);
        }
        catch
        {
            
            return false;
        }
        
        try
        {
            XmlNode docRoot = doc.DocumentElement;
            XmlNodeList questionNodeList = docRoot.SelectNodes("Question");
            foreach (XmlNode questionNode in questionNodeList)
            {
                CQuestion question = new CQuestion();
                question.textureName = questionNode.Attributes["texture"].Value;
                question.type = int.Parse(questionNode.Attributes["type"].Value);
                question.score = int.Parse(questionNode.Attributes["score"].Value);
                question.answer = int.Parse(questionNode.Attributes["answer"].Value);
                question.studentsAnswer = -1;
                questionsList.Add(question);
            }
        }
        catch
        {
            return false;
        }
        return true;
    }
}
