using UnityEngine;

//名字血条跟随

public class BloodScript : MonoBehaviour
{
    public string name;
    public int HP = 100;
    private UnityEngine.Camera camera;

    GameObject hero;
    //角色高度
    private float npcHeight;
    //绿色血条
    public Texture2D blood_red;
    //黑色血条
    public Texture2D blood_black;
    //血量最大值
    public int TotalHP = 100;
    //2d坐标点
    public float rec_x = 50;
    public float rec_y = 70;
    //调整血量显示
    public float xishu = 0.8f;

    // Use this for initialization
    void Start()
    {
        hero = GameObject.FindGameObjectWithTag("Player");
        camera = Camera.main;
    }


    // Update is called once per frame
    void Update()
    {
        HP = PlayerLogic.mInstance.blood;
    }
    void OnGUI()
    {

        // 对象的坐标转换为摄像机画面的坐标。
        Vector3 tmpv3 = new Vector3(this.transform.position.x, this.transform.position.y + npcHeight, this.transform.position.z);
        Vector2 pos = (Vector2)camera.WorldToScreenPoint(tmpv3);
        //这里是更换了Y轴为-y轴，因为GUI.Label显示的时候，使用的是屏幕坐标x轴为正西，y轴为正南，我们的3D画面是正东和正北，所以Y轴的坐标需要更换为负数
        pos = new Vector2(pos.x, Screen.height - pos.y);

        //获取到绿色血条的实际宽和高
        Vector2 texture = GUI.skin.label.CalcSize(new GUIContent(blood_red));
        //得到的长度是实际长度乘上调节系数（0.8即是80%）
        float w = blood_red.width * HP / TotalHP * xishu;

        //画背景的黑色框
        GUI.DrawTexture(new Rect(rec_x, rec_y, (texture.x) * xishu, texture.y), blood_black);
        //画绿色血条
        GUI.DrawTexture(new Rect(rec_x, rec_y, w, texture.y), blood_red);
        //画角色名称
        Vector2 nameNum = GUI.skin.label.CalcSize(new GUIContent(name));           //角色名称和血条相关联

        //设置文字的颜色，黄色字体
        GUI.color = Color.yellow;
        GUI.Label(new Rect(pos.x - (nameNum.x) / 2, pos.y - nameNum.y - texture.y, nameNum.x, nameNum.y), name);
    }

    // Sent when the user's mouse drags this collider
    void OnMouseDrag()
    {

    }



    // Sent when the user's mouse goes down on this collider.
    void OnMouseDown()
    {
        Debug.Log("鼠标按下时");
        if (HP > 0)
        {
            HP -= 5;
        }
    }



    // Sent when the user's mouse goes up on this collider.
    void OnMouseUp()
    {

    }

    // Sent when the mouse comes over the collider
    void OnMouseEnter()
    {

    }

    // Sent when the mouse no longer over the collider.
    void OnMouseExit()
    {

    }

    // Sent on each frame while the mouse hovers over the collider
    void OnMouseOver()
    {

    }
}
