/*
 * Steps three character objects and a result object through PushButtonNext. Each press hides the
 * next button, shows the object for the current nextCnt, hides the previous one, and then advances
 * the count; Next shows the button again.
 */
using UnityEngine;
using UnityEngine.UI;

public class YasaiController : MonoBehaviour
{
    public GameObject RuleButton;
    public GameObject NextButton;

    //呼吸をするキャラ
    public GameObject ningin;
    //呼吸交換するキャラ
    public GameObject daikon;
    public GameObject tamanegi;

    //問題が変わった時の用
    public int nextCnt;

    public GameObject Result;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PushButtonRule(){
        RuleButton.SetActive(false);
    }
    //吹き出しが消えて、問題文が登場する

    public void PushButtonNext(){
        NextButton.SetActive(false);
        // Count 0 shows the first character, 1 the second, 2 the third and 3 the result; from 4
        // on, a press only hides the button.
        if(nextCnt == 0){
            ningin.SetActive(true);
        }
        if(nextCnt == 1){
            daikon.SetActive(true);
            ningin.SetActive(false);
        }else if(nextCnt ==2){
            tamanegi.SetActive(true);
            daikon.SetActive(false);
        }else if(nextCnt == 3){
            Result.SetActive(true);
        }

        nextCnt++;


    }
    public void Next(){
        NextButton.SetActive(true);
    }
}
