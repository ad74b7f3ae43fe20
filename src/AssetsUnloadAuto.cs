using UnityEngine;
//排除释放的资源，切换场景前可以手动释放
public class AssetsUnloadAuto : MonoBehaviour
{

    public static void UnloadAssetsMyself() 
    {
        //1.首先提取真正的无用资源（与编辑器申明无关）
        Resources.UnloadUnusedAssets();

        //2.释放声音资源(iOS平台无声音，暂时没问题)
        Object[] audioObj = Resources.FindObjectsOfTypeAll(typeof(AudioClip));
        foreach (Object o in audioObj)
        {
            Resources.UnloadAsset(o);
        }
    }

    void Awake() {
    }

    void OnDestroy()
    {
        
    }

	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update () {
	  
	}
}
