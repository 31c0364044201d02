/*
 * Drives the hub scene. It pages a wide wall panel left and right between four views and loads one
 * of four minigame scenes from its buttons. Each frame it reads static completion flags that the
 * minigame managers set. A finished minigame hides its own button, and any finished minigame or a
 * dismissed rule panel hides the rule button. When all four flags are true it loads the ending
 * scene, and the money game's car flag swaps which car object is shown. The flags are static, so
 * their values carry across the scene loads between the hub and the minigames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject ButtonRule;
    /// <summary>
    /// Start resets this, so the rule button shows again each time the hub loads; only
    /// PushButtonRule sets it to true.
    /// </summary>
    private bool rule =false;


    /// <summary>
    /// Wall numbers 1 to 4 select the panel offsets in DisplayWall; PushButtonRight and
    /// PopButtonLeft wrap within this range, so adding a wall also means moving the wrap bounds.
    /// </summary>
    public const int WALL_RIVING=1;
    public const int WALL_KICHEN=2;
    public const int WALL_SENMEN=3;
    public const int WALL_SOTO=4;
    public GameObject panelWalls;
    private int wallNo;

    /// <summary>
    /// Game numbers pick the scene to load in Game; gameNo holds one only for the call that
    /// follows.
    /// </summary>
    public const int GAME_GOMI=1;
    public const int GAME_YASAI=2;
    public const int GAME_NAZO=3;
    public const int GAME_KANE=4;
    private int gameNo;

    public GameObject ButtonGomi;
    public GameObject ButtonYasai;
    public GameObject ButtonNazo;
    public GameObject ButtonOkane;

    //引き継ぎの車をいれる
    public GameObject DenkiCar;
    public GameObject EngineCar;







    // Start is called before the first frame update
    void Start()
    {
        wallNo = WALL_RIVING;
        rule = false;
    }

    // Update is called once per frame
    void Update()
    {
        // This is checked every frame rather than once, so the buttons hide as soon as a flag
        // becomes true.
        if(GomidasiManager.GomiGame==true || NazoManager.NazoGame == true || SliderController.YasaiGame == true || OkaneManager.OkaneGame == true || rule==true){
            ButtonRule.SetActive(false);
        }

        if(GomidasiManager.GomiGame == true){
            ButtonGomi.SetActive(false);
        }
        if(NazoManager.NazoGame == true){
            ButtonNazo.SetActive(false);
        }
        if(SliderController.YasaiGame == true){
            ButtonYasai.SetActive(false);
        }
        if(OkaneManager.OkaneGame == true){
            ButtonOkane.SetActive(false);
        }


        //クリア処理
        if(GomidasiManager.GomiGame == true && NazoManager.NazoGame == true && SliderController.YasaiGame == true && OkaneManager.OkaneGame == true){
            // All four minigames must be cleared; if any flag is still false the player stays in
            // the hub.
            SceneManager.LoadScene("End Scene"); 
        }

        //ゲームをおえてたら登場する
        if(OkaneManager.car == true){
            // The money game sets car when the car purchase succeeds; nothing in this class clears
            // it, so the swap lasts until the title scene resets the flag.
            DenkiCar.SetActive(true);
            EngineCar.SetActive(false);
        }
    }

    public void PushButtonGomi(){
        gameNo=GAME_GOMI;
        Game();
    }

    public void PopButtonTasai(){
        gameNo = GAME_YASAI;
        Game();
    }

    public void PushButtonNazo(){
        gameNo = GAME_NAZO;
        Game();
    }

    public void PushButtonKane(){
        gameNo = GAME_KANE;
        Game();
    }

    /// <summary>
    /// A number outside the four cases falls to default and loads nothing.
    /// </summary>
    private void Game(){
        switch (gameNo)
        {
            case GAME_GOMI:
                SceneManager.LoadScene("Gomi Scene");
            break;

            case GAME_YASAI:
                SceneManager.LoadScene("Yasai Scene");
            break;

            case GAME_NAZO:
                SceneManager.LoadScene("Nazo Scene");
            break;

            case GAME_KANE:
                SceneManager.LoadScene("Okane Scene");
            break;
        
            default:
            break;
        }

    }


    public void PushButtonRight(){
        // Example: from WALL_SOTO (4), Right gives 5, which wraps to WALL_RIVING (1); Left from 1
        // gives 0, which wraps to 4.
        wallNo++;
        if(wallNo > WALL_SOTO){
            wallNo = WALL_RIVING;
        }
        DisplayWall();
    }
    
    public void PopButtonLeft(){
        wallNo --;
        if(wallNo< WALL_RIVING){
            wallNo = WALL_SOTO;
        }
        DisplayWall();
    }
    private void DisplayWall(){
        switch (wallNo)
        {
            case WALL_RIVING:
            // Each wall is a 1000-unit slice of one panel, and the panel shifts by -1000 per wall
            // after the first; for example, WALL_SENMEN (3) moves it to -2000.
            panelWalls.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            break;

            case WALL_KICHEN:
            panelWalls.transform.localPosition = new Vector3(-1000.0f, 0.0f, 0.0f);
            break;

            case WALL_SENMEN:
            panelWalls.transform.localPosition = new Vector3(-2000.0f, 0.0f, 0.0f);
            break;

            case WALL_SOTO:
            panelWalls.transform.localPosition = new Vector3(-3000.0f, 0.0f, 0.0f);
            break;
        
            default:
            break;
        }
    }

    public void PushButtonRule(){
        ButtonRule.SetActive(false);
        rule = true;
    }
}
