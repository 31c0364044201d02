/*
 * Runs a timing game on a slider. While released, Update moves the value by 2 each frame between 0
 * and 100, and Space toggles between released and held. While held, the value is scored every
 * frame, but Cnt lets only the first scoring frame add points. Every three holds end a round and
 * show the next button, which blocks Space through NeBu until PushButtonNext swaps the character.
 * After three rounds, Result shows the score and, on a pass, sets the static YasaiGame flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SliderController : MonoBehaviour
{
    public GameObject RuleButton;
    public GameObject NextButton;

    //呼吸をするキャラ
    public GameObject ningin;
    //呼吸交換するキャラ
    public GameObject daikon;
    public GameObject tamanegi;

    //ボタン押した時の計算に使う
    public int Cnt;
    //問題が変わった時の用
    public int nextCnt;

    [SerializeField]
    private Slider slider;
    //スタート・ストップ
    private bool isChecked;
    //MAXになった
    private bool maxValue;
    //ネブタ用
    private bool NeBu;

    public GameObject excellent;
    public GameObject great;
    public GameObject miss;
    public GameObject where;

    //3問ずつ
    public int gameCnt;
    /// <summary>
    /// Counts finished rounds of three holds; three rounds give nine scored holds, and 10 points
    /// each gives the 90 maximum named in the result.
    /// </summary>
    public int gameAllCnt;
    public int greatCnt;
    public int excellentCnt;

    public GameObject result;
    public GameObject resultText;
    public GameObject clear;
    public GameObject notClear;
    public GameObject ButtonAgain;

    //スコア
    private int score;

    //このPanelにゲームするかどうかの判定用
    public static bool YasaiGame;
    /// <summary>
    /// Space is ignored until PushButtonRule clears this.
    /// </summary>
    private bool gameRule = true;



    // Start is called before the first frame update
    void Start()
    {
        slider.value = 0;
        maxValue = false;
        isChecked = false;

        ningin.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        //スタート
        if(Input.GetKeyDown(KeyCode.Space) && isChecked ==false  && gameRule == false && NeBu ==false){
            isChecked = true;
        //ストップ
        }else if(Input.GetKeyDown(KeyCode.Space) && isChecked ==true  && gameRule == false && NeBu ==false){
            isChecked=false;
            Cnt =0;
            // Example: the third release makes gameCnt 3, which shows the next button and counts a
            // round; at the third round Result runs, and gameCnt returns to 0.
            gameCnt++;
            //3回計算終わったら、問題切り替える
            if(gameCnt == 3){
                Next();
                //全体のカウント
                gameAllCnt++;
                if(gameAllCnt == 3){
                    Result();
                }
                gameCnt =0;
            }//if
            CleanFont();
        }//else




        if(isChecked ==true){
            // The excellent band, 73 to 78, is tested first because it lies inside the great band,
            // 70 to 80.
            if(slider.value >=73 && slider.value <= 78){
                    where.SetActive(false);
                    excellent.SetActive(true);
                    if(Cnt ==0){
                        score +=10;
                        Cnt ++;
                    }//if
                    // These counters grow on every held frame inside the band, so they count
                    // frames, not holds.
                    excellentCnt ++;
            }else if(slider.value >=70 && slider.value <= 80){
                    where.SetActive(false);
                    great.SetActive(true);
                    if(Cnt ==0){
                        score +=5;
                        Cnt++;
                    }//if
                    greatCnt ++;
            }else{
                 where.SetActive(false);
                miss.SetActive(true); 
                }//else
        }else{
                //100に到達したらマイナスへ
                if(slider.value == 100.0f){
                    // Steps of 2 from 0 land exactly on 100 and 0, so these exact comparisons flip
                    // the direction; for example, 98 rises to 100 and then falls to 98.
                    maxValue = true;
                //0に到達したらプラスへ
                }else if(slider.value == 0.0f){
                    maxValue = false;
                }
                
                if(maxValue == true){
                    slider.value -=2;
                }else{
                    slider.value +=2;
                }//else


        }//else
    }

    private void CleanFont(){
        excellent.SetActive(false);
        great.SetActive(false);
        miss.SetActive(false);
        where.SetActive(true);
    }
    private void Result(){
        result.SetActive(true);
        resultText.GetComponent<Text>().text = "あなたは90点満点中..." + score.ToString()+ "点でした！";
        // Example: six excellents score 60 and pass; four score 40 and fail, because the test is
        // strictly above 40.
        if(score >40){
            clear.SetActive(true);
            YasaiGame = true;
        }else{
            notClear.SetActive(true);
            ButtonAgain.SetActive(true);
        }
    }

    //リザルト画面からゲーム画面に戻る用
    public void PushButtonResult(){
        SceneManager.LoadScene("Game Scene");
    }

    public void PushButtonRule(){
        RuleButton.SetActive(false);
        gameRule = false;
    }
    //吹き出しが消えて、問題文が登場する

    public void PushButtonNext(){
        NextButton.SetActive(false);
        NeBu = false;
        // nextCnt 1 shows the second character and 2 the third; later presses change nothing.
        nextCnt++;
        if(nextCnt ==1){
            daikon.SetActive(true);
            ningin.SetActive(false);
        }else if(nextCnt ==2){
            tamanegi.SetActive(true);
            ningin.SetActive(false);
            daikon.SetActive(false);
        }

    }
    private void Next(){
        NextButton.SetActive(true);
        // NeBu blocks Space, so the slider keeps moving but cannot be stopped until
        // PushButtonNext.
        NeBu = true;
    }

    public void PushButtonAgain(){
        SceneManager.LoadScene("Yasai Scene");
    }
}
