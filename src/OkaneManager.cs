/*
 * Runs a timed money-catching game and the shop that follows. After the rule panel is dismissed,
 * Update spawns a random money prefab at a random x above the screen every OkaneInterval seconds.
 * Item adds the value of each caught prefab to the static result, and the display shows that total
 * divided by 10000. Once TimeController's static time-over flag turns true, the shop opens; each
 * purchase deducts from result, the car purchase sets the static car flag, and going home sets
 * OkaneGame for the hub.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OkaneManager : MonoBehaviour
{
    public GameObject rule;
    public GameObject buttonMessage;
    public GameObject buttonMessageText;
    public GameObject[] reactions = new GameObject[3];

    public GameObject[] okanes = new GameObject[6];

    //合計金額
    public static int result;
    //合計金額（表示用）
    private int resultT;
    private string resultStr;
    //カウントダウン用に使う
    private float timeCount;
    //ランダムな数字
    public int OkaneNums = 0;
    //コインの生成間隔
    public float OkaneInterval;
    //お金の種類
    public int OkaneSyu;

    //銅コイン
    public const int DOUCOIN = 1;
    //銀コイン
    public const int SILVERCOIN = 2;
    //金コイン
    public const int GOLDCOIN = 3;
    //銅札
    public const int DOUSATU = 4;
    //銀札
    public const int SILVERSATU = 5;
    //金札
    public const int GOLDSATU = 6;

    public GameObject resultText;

    //買い物画面
    public GameObject Kaimono;
    //スクーターの値段
    public const int SOLOR = 1120000;
    //車の値段
    public const int CAR = 3000000;

    //スクーターを買った後の画面
    public GameObject buySolor;
    //車を買った後の画面
    public GameObject buyCar;

    //スクーター買うボタン
    public GameObject buttonSolor;
    //車買うボタン
    public GameObject buttonCar;

    public static bool car;

    /// <summary>
    /// Static so TimeController can hold its clock until the rule panel closes.
    /// </summary>
    public static bool gameRule;

    //このPanelにゲームするかどうかの判定用
    public static bool OkaneGame;

    // Start is called before the first frame update
    void Start()
    {
        timeCount = 0.0f;
        // result is static and keeps its value across scene loads, so it is reset on each entry.
        result = 0;
        Kaimono.SetActive(false);
        car = false;
        gameRule = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(gameRule == false){
            timeCount += Time.deltaTime;


            // Example: with OkaneInterval 1.5, a prefab spawns on the first frame the count
            // reaches 1.5, then the count restarts from zero and drops any overshoot.
            if(timeCount >= OkaneInterval){
                //落とすお金の場所を指定する
                Vector3 randomPos = new Vector3(Random.Range(-60.0f,60.0f), 70.0f, 0.0f);
                // Range(0,6) yields 0 to 5, so okanes needs six prefabs; the DOUCOIN to GOLDSATU
                // constants run 1 to 6 and are not used as indices here.
                OkaneSyu = Random.Range(0,6);
                Instantiate(okanes[OkaneSyu], randomPos, Quaternion.identity);
                
                //カウントダウンの変数を初期化しないと止まらない
                timeCount=0.0f;
            }
        }
        //画面表示の計算後の小さい数字と入れ替える
        resultT = result/10000;

        //スコアをUIに表示させる
        resultStr = resultT.ToString();
        // Integer division drops the remainder; for example, 1,230,000 shows as 123.
        resultText.GetComponent <Text>().text = resultStr;


        //総額200万になったら、fine！
        if(result >= 2000000){
            // The 4,000,000 branch runs after the 2,000,000 one and clears it again, so only
            // reactions[2] stays visible.
            clearReaction();
            reactions[1].SetActive(true);
            //総額400万まで行ったらgreat!
            if(result >= 4000000){
                clearReaction();
                reactions[2].SetActive(true);
            }
        }
        //クリア判定
        if(TimeController.isTimeOver){
            //ボタンを見えるようにする
            Kaimono.SetActive(true);
        }

    }
    private void DisplayMassage(string mes){
        buttonMessage.SetActive(true);
        buttonMessageText.GetComponent <Text>().text=mes;
    }

    public void PushButtonMassage(){
        buttonMessage.SetActive(false);
    }

    private void clearReaction(){
        reactions[0].SetActive(false);
        reactions[1].SetActive(false);
        reactions[2].SetActive(false);
    }

    //スクーター買うボタン
    public void PushButtonBuySolor(){
        // The scooter sells only after the car was bought or while the total is at most CAR.
        // Example: 3,500,000 without the car is refused with a message; 1,500,000 buys it and
        // leaves 380,000.
        if(car == true || result <= CAR){
            if(result - SOLOR >=0){
                buySolor.SetActive(true);
                buttonSolor.SetActive(false);
                result -= SOLOR;
            }else{
                DisplayMassage("お金が足りません！！");
            }
        }else{
            DisplayMassage("これ以上に高い買い物ができるみたいだ");
        }
    }

    //車買うボタン
    public void PushButtonBuyCar(){
        // Exactly CAR is enough; for example, 3,000,000 leaves 0 and sets car, which also unlocks
        // the scooter check.
        if(result - CAR >=0){
            buyCar.SetActive(true);
            buttonCar.SetActive(false);
            result -= CAR;
            car = true;
        }else{
            DisplayMassage("お金が足りません！！");
        }
    }

    //おうちいくボタン
    public void PushButtonHome(){
        SceneManager.LoadScene("Game Scene");
        // OkaneGame is set whether or not anything was bought.
        OkaneGame = true;
    }
    public void PushButtonRule(){
        rule.SetActive(false);
        gameRule = false;
    }
}
