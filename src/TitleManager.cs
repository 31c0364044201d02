using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //強制的にクリア状態を解除する
        GomidasiManager.GomiGame =false;
        SliderController.YasaiGame =false;
        NazoManager.NazoGame =false;
        OkaneManager.OkaneGame =false;
        // car is reset too, so the hub shows the engine car again.
        OkaneManager.car = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PushStartButton(){
        SceneManager.LoadScene("Game Scene");
    }
}
