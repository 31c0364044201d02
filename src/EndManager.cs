using UnityEngine;
using UnityEngine.SceneManagement;

public class EndManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void PushButtonTitle()
    {
        // Loading the title scene runs TitleManager.Start, which clears every cleared-game flag
        // and the car flag.
        SceneManager.LoadScene("Title Scene");
    }
}
