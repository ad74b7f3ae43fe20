/*
 * Keeps a character turned toward the object tagged Player and draws an HP bar with its name above
 * its head, using immediate-mode GUI. Start works out the height offset once from the collider
 * bounds; OnGUI then projects that point to the screen every frame and sizes the red bar by HP /
 * TotalHP. A mouse press lowers HP by 5.
 */
using UnityEngine;
#pragma warning disable 168
#pragma warning disable 169
#pragma warning disable 414

public class NPC : MonoBehaviour
{
	//Positions
    private Camera camera;

    private GameObject hero;
    private float npcHeight;

    public Texture2D blood_red; 
    public Texture2D blood_black; 

    public int HP = 100;
    public int TotalHP = 100;

    public string name;

    void Start()
    {
    	//"Player" is the tag name
        hero = GameObject.FindGameObjectWithTag("Player");

        camera = Camera.main;

        float boundsY = GetComponent<Collider>().bounds.size.y;
        float localScaleY = transform.localScale.y;

        // Collider bounds are multiplied again by the Y scale; the result is the vertical offset
        // for the bar.
        npcHeight = boundsY * localScaleY;
    }

    void Update()
    {
    	//face the player
    	transform.LookAt(hero.transform);
    }

    void OnGUI()
    {
		//* position above the head
        Vector3 worldPosition = new Vector3(transform.position.x, transform.position.y + npcHeight, transform.position.z); 
       
        //* transform our 3d world's position into screen position
        Vector2 position = camera.WorldToScreenPoint(worldPosition); 
       
        // WorldToScreenPoint puts the origin at the bottom left, while GUI puts it at the top
        // left, so y is flipped.
        position = new Vector2(position.x, Screen.height - position.y); 
       
        //* get the size of our texture
        Vector2 size = GUI.skin.label.CalcSize(new GUIContent(blood_red)); 
       
        // Multiplying before dividing keeps the integer math from rounding to 0. A 100-pixel
        // texture at 45 of 100 HP gives a 45-pixel red bar.
        int bloodSize = blood_red.width * HP / TotalHP;
       
        //* create the black HP Bar
        GUI.DrawTexture(new Rect(position.x - size.x/2, position.y - size.y, size.x, size.y), blood_black);
       
        //* create the red one imside of it
        GUI.DrawTexture(new Rect(position.x - size.x/2, position.y - size.y, bloodSize, size.y), blood_red);
       
        //* draw the name above
        Vector2 namePos = GUI.skin.label.CalcSize(new GUIContent(name)); 

		//* draw in yellow color
        GUI.color = Color.yellow;
		
		//* draw in the current position
        GUI.Label(new Rect(position.x - namePos.x/2, position.y - namePos.y - size.y, namePos.x, namePos.y), name);
    }
	
	void OnMouseDrag()
	{
		
	}
	
	void OnMouseDown()
	{
		Debug.Log("鼠标按下时");
		
		// From 100, twenty presses bring HP to exactly 0, and after that it stays there.
		if(HP >0)
		{
			HP -= 5;
		}
	}
	
	void OnMouseUp()
	{
		
	}
	
	void OnMouseEnter()
	{
		
	}
	
	void OnMouseExit()
	{
		
	}
	
	void OnMouseOver()
	{
	}
}
