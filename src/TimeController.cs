using UnityEngine;

public class TimeController : MonoBehaviour
{
    public float gameTime;
    //ゲームの状態をみるためのフラグ
    public static bool isTimeOver;
    //画面表示するための時間
    public float displayTime;
    //カウント
    private float times;
    //カウントアップ　orカウントダウンのための変数
    public bool isCountDown = true;
    // Start is called before the first frame update
    void Start()
    {
        if(isCountDown){
            displayTime =gameTime;
        }
        //ゲーム開始
        isTimeOver=false;
    }

    // Update is called once per frame
    void Update()
    {
        // Time only runs after the money game's rule panel is closed. isTimeOver is reset in Start
        // on each load.
        if(isTimeOver == false && OkaneManager.gameRule ==false){
            //時間を現す
            times += Time.deltaTime;
            //カウントダウンorカウントアップ
            if(isCountDown){
                // With gameTime 30 and 12 s elapsed, this shows 18. It clamps at 0.
                displayTime = gameTime - times;
            if(displayTime <= 0.0f){
                displayTime = 0.0f;
                //ゲーム終了
                isTimeOver = true;
            }//if
            }else{  //else
                displayTime=times;
                if(displayTime >= gameTime){
                    displayTime = gameTime;
                    //ゲーム終了
                    isTimeOver = true;
                }
            }
        Debug.Log(displayTime);
        }
        
    }
}
