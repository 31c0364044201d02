/*
 * Gives each falling money object a value based on its layer name in Start. It destroys the object
 * once it falls to y -60 or below, or once the shared timer ends. On touching the player layer,
 * the object adds its value to the static total in OkaneManager and destroys itself.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    /// <summary>
    /// Stays 0 if the layer name matches none of the six cases, so such an object adds nothing when
    /// caught.
    /// </summary>
    public int me;

    //銅コイン
    public const int douCoin = 10000;
    //銀コイン
    public const int silverCoin = 30000;
    //金コイン
    public const int goldCoin = 50000;
    //銅札
    public const int douSatu = 100000;
    //銀札
    public const int silverSatu = 300000;
    //金札
    public const int goldSatu = 500000;

    // Start is called before the first frame update
    void Start()
    {
        switch(LayerMask.LayerToName(gameObject.layer))
        {
        case "douCoin":
            me = douCoin;
            break;
        case "silverCoin":
            me = silverCoin;
            break;
        case "goldCoin":
            me = goldCoin;
            break;
        case "douSatu":
            me = douSatu;
            break;
        case "silverSatu":
            me = silverSatu;
            break;
        case "goldSatu":
            me = goldSatu;
            break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //画面から消えたら、消すやつ
        if(transform.position.y <= -60.0f){
            Destroy(gameObject);
        }
        // The layer check limits this timeout cleanup to the six money layers.
        if(TimeController.isTimeOver){
            switch(LayerMask.LayerToName(gameObject.layer))
        {
        case "douCoin":
        case "silverCoin":
        case "goldCoin":
        case "douSatu":
        case "silverSatu":
        case "goldSatu":
            Destroy(gameObject);
            break;
        }

        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // Destroy takes effect at the end of the frame, so the addition below still runs.
        if(LayerMask.LayerToName(col.gameObject.layer) == "Player"){
            Destroy(gameObject);
            //当たり判定
            OkaneManager.result += me;
        }
    }
}
