/*
 * Runs a sorting quiz. The player presses Space to show a random picture from one of three
 * categories, then presses a category button, and check compares the pressed category with the
 * drawn one. ButtonFlag, SelectButton and resultImage enforce the order: Space cannot draw a new
 * picture until an answer is given, and each picture accepts only one category press. Once the
 * question counter passes 15, the result panel shows, and more than eight correct answers sets the
 * static GomiGame flag that the hub reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GomidasiManager : MonoBehaviour
{
    //ルール消すボタン
    public GameObject ButtonRule;

    /// <summary>
    /// The same values identify both the pressed button and the drawn category, so check compares
    /// them directly; Random.Range(0,3) yields 0 to 2, matching these three.
    /// </summary>
    public const int FIRE = 0;
    public const int NOFIRE = 1;
    public const int SHIGEN = 2;
    private int ButtonNo;
    private int ans;
    private int quest;

    private bool resultImage;
    private bool ButtonFlag;
    private bool SelectButton;

    /// <summary>
    /// question draws indices 0 to 3, 0 to 1 and 0 to 5 from these arrays, so each must hold at
    /// least that many sprites as assigned in the inspector.
    /// </summary>
    public Sprite[] firePicture = new Sprite[4];
    public Sprite[] noFirePicture = new Sprite[2];
    public Sprite[] shigenPicture = new Sprite[6];

    public int GomiPicture;

    public GameObject Picture;
    public GameObject where;
    public GameObject miss;
    public GameObject great;
    public GameObject excellent;
    public GameObject result;
    public GameObject resultText;
    public GameObject again;
    public GameObject toStage;
    public GameObject renzokuText;

    /// <summary>
    /// Starts at 3, outside 0 to 2, so a category button pressed before the first picture is scored
    /// as a miss.
    /// </summary>
    private int Gomi=3;

    //このPanelにゲームするかどうかの判定用
    public static bool GomiGame;
    /// <summary>
    /// Space does nothing until PushButtonRule clears this.
    /// </summary>
    private bool gameRule = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space) && ButtonFlag == false && resultImage == false && gameRule == false){
            Debug.Log("ans"+ans.ToString());
            // quest counts Space presses; once it exceeds 15, the block below shows the result.
            quest++;
            SelectButton=false;
            Picture.SetActive(true);
            question();
        }

        // Once past the limit, resultImage blocks both Space and question, so the count and score
        // stop changing.
        if(quest > 15){

            //Spaceで次の問題は飛ばせない
            resultImage=true;

            result.SetActive(true);
            resultText.GetComponent <Text>().text = "あなたは15問中" + ans.ToString() +"問正解でした！！";

            // Example: 8 correct shows the retry button; 9 or more shows the stage button and
            // marks the game cleared.
            if(ans <=8){
                again.SetActive(true);
            }else{
                toStage.SetActive(true);
                GomiGame=true;
            }
        }
    }
    //発火性物質ボタン用
    public void PushButtonFire(){
        if(SelectButton == false){
            ButtonNo =FIRE;
            SelectButton = true;
            check();
        }

    }
    //非発火性物質ボタン用
    public void PushButtonNofire(){
        if(SelectButton == false){
            ButtonNo =NOFIRE;
            SelectButton=true;
            check();
        }

    }
    //資源物
    public void PushButtonShigen(){
        if(SelectButton == false){
            ButtonNo =SHIGEN;
            SelectButton=true;
            check();
        }

    }

    //問題を出す
    private void question(){
        if(resultImage == false){
            cleanFont();
            ButtonFlag = true;
            // The category is drawn first and the picture within it second, so each category is
            // equally likely whatever its picture count.
            Gomi = Random.Range(0,3);
            switch (Gomi)
            {
                case FIRE:
                    GomiPicture = Random.Range(0, 4);
                    Picture.GetComponent<Image>().sprite = firePicture[GomiPicture];
                    break;
                case NOFIRE:
                    GomiPicture = Random.Range(0, 2);
                    Picture.GetComponent<Image>().sprite = noFirePicture[GomiPicture];
                    break;
                case SHIGEN:
                    GomiPicture = Random.Range(0, 6);
                    Picture.GetComponent<Image>().sprite = shigenPicture[GomiPicture];
                    break;
                default:
                    break;
            }
        
        }
    }

    private void check(){
        // Once ans reaches 6, correct answers show excellent instead of great; for example, the
        // seventh correct answer shows excellent.
        if(ButtonNo == Gomi){
            if(ans >= 6){
                where.SetActive(false);
                excellent.SetActive(true);
                ans++;
            }else{
                where.SetActive(false);
                great.SetActive(true);
                ans++;
            }
        }else{
            where.SetActive(false);
            miss.SetActive(true);
        }
        // Clearing ButtonFlag here re-enables Space for the next picture, after a right or wrong
        // answer alike.
        ButtonFlag = false;
        Debug.Log(SelectButton);
    }
    /// <summary>
    /// Hides all feedback and restores the prompt before each new picture.
    /// </summary>
    private void cleanFont(){
        miss.SetActive(false);
        great.SetActive(false);
        excellent.SetActive(false);
        where.SetActive(true);
    }
    
    public void PushButtonRule(){
        ButtonRule.SetActive(false);
        gameRule = false;
    }

    public void PushButtonToStage(){
        SceneManager.LoadScene("Game Scene");
    }

    public void PushButtonAgain(){
        SceneManager.LoadScene("Gomi Scene");
    }
}
