using UnityEngine;

public class Player : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //左右操作
        Vector2 direction = new Vector2(Input.GetAxisRaw("Horizontal"), 0.0f).normalized;

        //移動
        Move(direction);
    }
    /// <summary>
    /// Moves 25 units per second horizontally, clamped to -60..60, the same span money spawns in.
    /// </summary>
    private void Move(Vector3 moveDirection){
        //自身の位置座標を変数にいれる
        Vector3 pos = transform.position;

        //自身の位置座標を変更する用の変数
        int moveSpeed = 25;

        pos += moveDirection * moveSpeed * Time.deltaTime;
        //カメラ映ってる距離
        pos.x = Mathf.Clamp(pos.x,-60.0f,60.0f);

        //変更後に自身を動かす
        transform.position = pos;
    }
}
