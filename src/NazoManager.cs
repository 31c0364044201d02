/*
 * Runs a room escape puzzle on one wide panel whose local position selects one of four walls.
 * Clicks reveal or hide objects and show text through a single message box. Setting the three
 * signal buttons to one colour combination opens a curtain, and the bath buttons adjust a
 * temperature read back from a text field. Submitting the matching number shows the goal and sets
 * the static NazoGame flag read by the hub. Only SubmitPW sets that flag; the other puzzles change
 * what is visible in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NazoManager : MonoBehaviour
{
    //ルール消すボタン
    public GameObject buttonRule;

    /// <summary>
    /// PushButtonSita cycles only walls 1 and 2; walls 3 and 4 are reached only through
    /// PushButtonDoor and PushButtonSemen.
    /// </summary>
    public GameObject panelWalls;
    public const int WALL_SENMEN =1;
    public const int WALL_PAS =2;
    public const int WALL_HURO =3;
    public const int WALL_SENMENDAI =4;
    private int wallNo;

    //信号
    public GameObject[] buttonReg = new GameObject[3];
    /// <summary>
    /// Indexed by the COLOR constants 0 to 4, so it needs five sprites in that order.
    /// </summary>
    public Sprite[] buttonPicture = new Sprite[5];
    
    /// <summary>
    /// Holds each signal button's current colour; Start sets red, purple and yellow, which do not
    /// match the opening combination.
    /// </summary>
    private int[] buttonColor = new int[3];
    public GameObject buttonMessage;
    public GameObject buttonMessageText;

    public GameObject ButtonWater;
    public GameObject Katen;
    public GameObject KatenPas;

    public int senzai;

    public const int COLOR_RED = 0;
    public const int COLOR_PUPLE = 1;
    public const int COLOR_BLUE = 2;
    public const int COLOR_YELLOW = 3;
    public const int COLOR_GRAY = 4;

    public Sprite ledPicture;
    public Sprite redPicture;
    /// <summary>
    /// Set when the curtain opens, so the combination triggers only the first time.
    /// </summary>
    private bool doesHavePas;
    [SerializeField]
    private GameObject inputField;
    public int checkPW;
    /// <summary>
    /// SubmitPW compares the parsed input with this value.
    /// </summary>
    public const int PAS = 3107;

    public GameObject door;



    public GameObject KikaiB;

    public GameObject huroYu;


    /// <summary>
    /// Starts at 35, but each up or down press replaces it with the number parsed from the
    /// displayed text, plus or minus one.
    /// </summary>
    private int Ondo=35;
    public GameObject buttonMessageOndo;
    private int Now;
    private string NowString;


    public GameObject Goal;

    //このPanelにゲームするかどうかの判定用
    public static bool NazoGame;

    // Start is called before the first frame update
    void Start()
    {
        wallNo = WALL_SENMEN;
        doesHavePas=false;
        buttonColor[0] =COLOR_RED;
        buttonColor[1] =COLOR_PUPLE;
        buttonColor[2] =COLOR_YELLOW;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void PushButtonRule(){
        buttonRule.SetActive(false);
    }
    //洗剤裏のスイッチを押された時
    public void PushButtonSenzai(){
        // An odd press count shows the key message and the door, and an even count shows the hint;
        // the first press reveals the door.
        senzai++;
        if(senzai % 2 ==1){//戻すスイッチを押された時
            DisplayMessage ("自然由来の洗剤にすれば環境保全に取り組めそうだ　風呂場のカギを手に入れた");
            door.SetActive(true);
        }else{
            DisplayMessage ("洗剤の裏に「42で２６タメ6」と書いてある");
        }
    }
    //戸棚の前
    public void PushButtonSemen(){
        wallNo=WALL_SENMENDAI;
        DisplayWall();
    }
     public void PushButtonKaten(){
        KatenPas.SetActive(true);
    }

    public void PushButtonKatenPas(){
        KatenPas.SetActive(false);
    }
  
    //信号ボタンを３つ分
    public void PushButtonReg1(){
        ChangeButtonColor(0);
    }
     public void PushButtonReg2(){
        ChangeButtonColor(1);
    }
     public void PushButtonReg3(){
        ChangeButtonColor(2);
    }

    private void ChangeButtonColor(int buttonNo){
        // Cycles 0 to 4 and back: from COLOR_GRAY (4), one press gives 5, which resets to
        // COLOR_RED (0).
        buttonColor[buttonNo] ++;
        Debug.Log(buttonColor[buttonNo]);
        if(buttonColor[buttonNo] >COLOR_GRAY){
            buttonColor[buttonNo] = COLOR_RED;
        }
        buttonReg[buttonNo].GetComponent <Image>().sprite = buttonPicture[buttonColor[buttonNo]];
        // Example: from the starting colours, button 1 needs two presses (red to blue), button 2
        // needs two (purple to yellow), and button 3 needs one (yellow to gray).
        if(buttonColor[0] == COLOR_BLUE && buttonColor[1] == COLOR_YELLOW && buttonColor[2] == COLOR_GRAY && doesHavePas==false){
            DisplayMessage ("カーテンが開いた");
            Katen.SetActive(false);
            doesHavePas = true;
        }
    }

    //お風呂
    public void PushButtonDoor(){
        wallNo= WALL_HURO;
        DisplayWall();
        CleanButton();
    }
    public void SubmitPW(){
        // If the text is not a number, TryParse sets checkPW to 0, which does not match.
        int.TryParse(inputField.GetComponent <InputField>().text, out checkPW);
        if(checkPW == PAS){
            Goal.SetActive(true);
            NazoGame=true;
        }
    }

    //クリアしました。TREASUREを獲得した
    public void PushButtonGoal(){
        SceneManager.LoadScene("Game Scene");
    }


    //PASをみるために動かしたやつ
    public void PushButtonWater(){
        ButtonWater.SetActive(false);
    }
     public void PushButtonKikai(){
        KikaiB.SetActive(true);
    }

    public void PushButtonKikaiB(){
        KikaiB.SetActive(false);
    }

    public void PushButtonOidaki(){
        DisplayMessage ("お風呂を沸かさなくちゃ");
    }

    
    public void PushButtonHuroZido(){//42度だったらOK
        // Only exactly 42 passes.
        if(Ondo == 42){
           DisplayMessage ("お風呂をためた");
            huroYu.SetActive(true);     
        }else{ 
            DisplayMessage ("風呂の温度が違うようだ"); 
        }
    }

    public void PushButtonOndoUp(){
            // The displayed text holds the value, and unparsable text becomes 0 before the step;
            // for example, 41 becomes 42, and Ondo becomes 42.
            int.TryParse(buttonMessageOndo.GetComponent <Text>().text, out Now);
            Now++;
            NowString = Now.ToString();
            buttonMessageOndo.GetComponent<Text>().text = NowString;
            Ondo = Now;
           
           
    }

    public void PushButtonOndoDown(){
        int.TryParse(buttonMessageOndo.GetComponent <Text>().text, out Now);
            Now--;
            NowString = Now.ToString();
            buttonMessageOndo.GetComponent<Text>().text = NowString;
            Ondo = Now;
           
    }


    public void PushButtonMassage(){
        buttonMessage.SetActive(false);
    }
    private void DisplayMessage(string mes){
        buttonMessage.SetActive(true);
        buttonMessageText.GetComponent <Text>().text=mes;
    }
    public void PushButtonSita(){
        // From WALL_HURO or WALL_SENMENDAI, one increment exceeds WALL_PAS and wraps to
        // WALL_SENMEN.
        wallNo++;
        if(wallNo > WALL_PAS){
            wallNo = WALL_SENMEN;
        }
        DisplayWall();
        CleanButton();
    }
    /// <summary>
    /// Closes the machine view and the message box on a wall change, so they do not stay open over
    /// the new wall.
    /// </summary>
    private void CleanButton(){
        KikaiB.SetActive(false);
        buttonMessage.SetActive(false);
    }
    private void DisplayWall(){
        // Same 1000-unit slices as a row of walls; for example, WALL_SENMENDAI (4) moves the panel
        // to -3000.
        switch (wallNo)
        {
            case WALL_SENMEN:
            panelWalls.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            break;

            case WALL_PAS:
            panelWalls.transform.localPosition = new Vector3(-1000.0f, 0.0f, 0.0f);
            break;

            case WALL_HURO:
            panelWalls.transform.localPosition = new Vector3(-2000.0f, 0.0f, 0.0f);
            break;

            case WALL_SENMENDAI:
            panelWalls.transform.localPosition = new Vector3(-3000.0f, 0.0f, 0.0f);
            break;
        
            default:
            break;
        }
    }
   
}
