/*
 * Sets up and runs an offline bot match in Unity: Awake picks the mode from the loaded level name
 * and hooks the static UIMenuDirector events, Start places the first bots, and Update destroys
 * blood effects, respawns bots up to a cap and stops the match once PlayerLogic's PeopleNum drops
 * below zero. The bot prefab is chosen by randomEnemyBot, which writes the enemyBot field, so it
 * must run right before each enemy Instantiate. PauseState is shared with JoyStickController,
 * which stops moving the player while it is set, and OnDestroy writes the kill records to
 * PlayerPrefs.
 */
using System;
using UnityEngine;
#pragma warning disable 168

public class Game : MonoBehaviour
{
	public enum Mode {Kill = 0, Team, LocalOnline, SinglePlayer, CNR};
	
	/// <summary>
	/// Static handle to the running match. It is set in Awake and cleared in OnDestroy only if it
	/// still points at this object, so a newer instance from a reloaded level is never cleared.
	/// </summary>
	public static Game mInstance;
	
	public Transform enemyBot1;
	public Transform enemyBot2;
	public Transform enemyBot3;
	public Transform enemyBot4;
	
	/// <summary>
	/// Set by randomEnemyBot to one of enemyBot1 to enemyBot4 and read by every enemy Instantiate
	/// call.
	/// </summary>
	public Transform enemyBot;
	public Transform friendBot;
	
	public Mode gameMode;
	/// <summary>
	/// Counted for the current round only; OnDestroy adds it to the stored records.
	/// </summary>
	public int IKillEnemyNum = 0;
	
	public int WeKillEnemyNumInTeamMode = 0;
	public int EnemyKillWeNumInTeamMode = 0;
	
	/// <summary>
	/// Awake resets this to 6, so the inspector value is not used: Kill mode keeps up to 6 enemies,
	/// Team mode up to 9 enemies and 6 friends.
	/// </summary>
	public int enemyBotNum = 5;
	
	private GameObject goPause;
	private GameObject goJoyStick;
	
	public bool PauseState;
	
	/// <summary>
	/// One flag per spawn point 1 to 8; spawnRandomNum sets them in order and clears them all once
	/// every one is set.
	/// </summary>
	private bool[] bRandomFlag = new bool[8];
	
	void OnDestroy()
	{
		// Keeps the best single-round kill count and a running total. For example, with a stored
		// best of 7, a total of 20 and 9 kills, the best becomes 9 and the total 29.
		if(gameMode == Mode.Kill)
		{
			if(PlayerPrefs.GetInt("KillModeSingleRoundKilling", 0) < IKillEnemyNum)
			{
				PlayerPrefs.SetInt("KillModeSingleRoundKilling",IKillEnemyNum);
			}
			
			PlayerPrefs.SetInt("KillModeTotalKilling",PlayerPrefs.GetInt("KillModeTotalKilling", 0) + IKillEnemyNum);
		}
		
		if(gameMode == Mode.Team)
		{
			if(PlayerPrefs.GetInt("TeamModeSingleRoundKilling", 0) < IKillEnemyNum)
			{
				PlayerPrefs.SetInt("TeamModeSingleRoundKilling",IKillEnemyNum);
			}
			
			PlayerPrefs.SetInt("TeamModeTotalKilling",PlayerPrefs.GetInt("TeamModeTotalKilling", 0) + IKillEnemyNum);
		}
		
		if(mInstance == this)
		{
			mInstance = null;
		}
	}
	
	void Awake()
	{
		mInstance = this;
		
		goPause = GameObject.Find("IsPause");
		goJoyStick = GameObject.Find("VCAnalogJoystick");
		
	    goPause.GetComponent<Renderer>().enabled = true;
		PauseState = false;
		
		// Happens before Start and Update read the cap.
		enemyBotNum = 6;
		
		// A level name that matches none of these checks leaves gameMode as serialized.
		if (Application.loadedLevelName == "FreeRun") 
		{
			gameMode = Mode.Kill;
		} 
		
		if (Application.loadedLevelName == "FreeRun2") 
		{
			gameMode = Mode.Team;
		}
		
		if (Application.loadedLevelName == "FreeRun3" ||
		    Application.loadedLevelName == "FreeRun4" ||
		    Application.loadedLevelName == "FreeRun5" ||
		    Application.loadedLevelName == "FreeRun6" ||
		    Application.loadedLevelName == "FreeRun7" ||
		    Application.loadedLevelName == "FreeRun8" ||
		    Application.loadedLevelName == "FreeRun9" ||
		    Application.loadedLevelName == "FreeRun10" ||
		    Application.loadedLevelName == "FreeRun3_1" ||
		    Application.loadedLevelName == "FreeRun4_1" ||
		    Application.loadedLevelName == "FreeRun5_1" ||
		    Application.loadedLevelName == "FreeRun6_1" ||
		    Application.loadedLevelName == "FreeRun7_1" ||
		    Application.loadedLevelName == "FreeRun8_1" ||
		    Application.loadedLevelName == "FreeRun9_1" ||
		    Application.loadedLevelName == "FreeRun10_1")
		{
			gameMode = Mode.LocalOnline;
		}
		
		// These are static events, so OnDisable must remove the same handlers or they would keep
		// calling this object after a restart reloads the level.
		UIMenuDirector.OnModSelect += OnModSelect;
	    UIMenuDirector.OnGamePaused += OnGamePaused;
	    UIMenuDirector.OnGameResume += OnGameResume;
	    UIMenuDirector.OnGameRestart += OnGameRestart;
	    UIMenuDirector.OnGameMenu += OnGameMenu;
		UIMenuDirector.OnSendMsg += OnSendMsg;
		
		for(int i = 0;i < 8;i++)
		{
			bRandomFlag[i] = false;		
		}
	}
	// Use this for initialization
	void Start () 
	{
		Vector3 vEnemyPosition = Vector3.zero;
		
		//kill mode
		if(gameMode == Mode.Kill)
		{
			randomEnemyBot();
			
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition1").transform.position;
			Instantiate(enemyBot,vEnemyPosition,Quaternion.identity);
			
			randomEnemyBot();
			
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition2").transform.position;
			Instantiate(enemyBot,vEnemyPosition,Quaternion.identity);
		}
		//team mode
		else if(gameMode == Mode.Team)
		{
			//Enemy Bot
			randomEnemyBot();
			
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition5").transform.position;
			Instantiate(enemyBot,vEnemyPosition,Quaternion.identity);
			
			randomEnemyBot();
			
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition6").transform.position;
			Instantiate(enemyBot,vEnemyPosition,Quaternion.identity);
			
			randomEnemyBot();
			
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition7").transform.position;
			Instantiate(enemyBot,vEnemyPosition,Quaternion.identity);
			
			randomEnemyBot();
			
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition8").transform.position;
			Instantiate(enemyBot,vEnemyPosition,Quaternion.identity);
			
			//Friend Bot
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition1").transform.position;
			Instantiate(friendBot,vEnemyPosition,Quaternion.identity);
			
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition2").transform.position;
			Instantiate(friendBot,vEnemyPosition,Quaternion.identity);
			
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition3").transform.position;
			Instantiate(friendBot,vEnemyPosition,Quaternion.identity);
			
			vEnemyPosition = GameObject.Find("EnemyPositionBloodMap/EnemyPosition4").transform.position;
			Instantiate(friendBot,vEnemyPosition,Quaternion.identity);
		}
		else if(gameMode == Mode.LocalOnline)
		{
		}
	}
	
	void randomEnemyBot()
	{
		// The int overload excludes the upper bound, so this yields 1 to 4.
		int iEnemyBot = UnityEngine.Random.Range(1,5);
		
		switch(iEnemyBot)
		{
		case 1:
			enemyBot = enemyBot1;
			break;
		case 2:
			enemyBot = enemyBot2;
			break;
		case 3:
			enemyBot = enemyBot3;
			break;
		case 4:
			enemyBot = enemyBot4;
			break;
		default:
			enemyBot = enemyBot1;
			break;
		}	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(gameMode == Mode.LocalOnline)
		{
			return;
		}
		
	    GameObject[] items = GameObject.FindGameObjectsWithTag("BloodTag");
		// Every 30 frames, each blood effect found is scheduled for destruction 2 seconds later.
		if (Time.frameCount % 30 == 0)
	    {
	        foreach (GameObject item in items)
	        {
	            Destroy(item, 2.0f);
	        }
	    }
		
		// Below zero the match ends: the count is clamped to 0, the pause renderer is hidden and
		// PauseState freezes player input. The return skips all respawning.
		if(PlayerLogic.mInstance.PeopleNum < 0)
		{
			PlayerLogic.mInstance.PeopleNum = 0;
			
			goPause.GetComponent<Renderer>().enabled = false;
			
			mInstance.PauseState = true;
			
			if(gameMode == Mode.Team)
			{
				if(WeKillEnemyNumInTeamMode - EnemyKillWeNumInTeamMode > 0)
				{
					
				}
			}
					
			return;
		}
		
		//generate enemy only in kill mode;
		if((Time.frameCount % 50 == 0)&&(gameMode == Mode.Kill))
		{
			GameObject[] bEnemyOrFriend = GameObject.FindGameObjectsWithTag("EnemyTag");
			int aNum = bEnemyOrFriend.Length;
						
			if(aNum < enemyBotNum)
			{
				generateEnemy();
			}
		}
		
		//generate bot in team mode
		if((Time.frameCount % 10 == 0)&&(gameMode == Mode.Team))
		{
			GameObject[] bEnemyOrFriend = GameObject.FindGameObjectsWithTag("EnemyTag");
			int aNum = bEnemyOrFriend.Length;
			
			// The cap is (int)(6 * 1.5) = 9 enemies. Friends are capped at 6, and each side gains
			// at most one bot every 10 frames.
			if(aNum < (int)(enemyBotNum * 1.5))
			{
				generateEnemyInTeam();
			}
			
			bEnemyOrFriend = GameObject.FindGameObjectsWithTag("FriendTag");
			aNum = bEnemyOrFriend.Length;
			
			if(aNum < enemyBotNum)
			{
				generateFriend();
			}
		}
	}
	
	/// <summary>
	/// Friends respawn at a random one of points 1 to 4, the team-mode friendly side.
	/// </summary>
	void generateFriend()
	{
		Vector3 vatPosition1 = Vector3.zero;
		
		int b = UnityEngine.Random.Range(1,5);
			
		switch(b)
		{
		case 1:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition1").transform.position;
			break;
		case 2:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition2").transform.position;
			break;
		case 3:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition3").transform.position;
			break;
		case 4:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition4").transform.position;
			break;
		default:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition1").transform.position;
			break;
		}	
		Instantiate(friendBot,vatPosition1,Quaternion.identity);
	}
	
	/// <summary>
	/// Enemies respawn at a random one of points 5 to 8. An exception from Instantiate is caught
	/// here and nothing is spawned.
	/// </summary>
	void generateEnemyInTeam()
	{
		Vector3 vatPosition1 = Vector3.zero;
		
		int b = UnityEngine.Random.Range(1,5);
		
		switch(b)
		{
		case 1:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition5").transform.position;
			break;
		case 2:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition6").transform.position;
			break;
		case 3:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition7").transform.position;
			break;
		case 4:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition8").transform.position;
			break;
		default:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition5").transform.position;
			break;
		}
		
		randomEnemyBot();
		try
		{
			Instantiate(enemyBot,vatPosition1,Quaternion.identity);
		}
		catch(Exception ex)
		{
			
		}
	}
	
	/// <summary>
	/// Hands out slots 0 to 7 in order, not at random. After all eight are used, every flag is
	/// cleared and 0 is returned, so the sequence runs 0..7, 0, 1, and so on.
	/// </summary>
	int spawnRandomNum()
	{
		int i = 0;
		for(i = 0;i <8;i++)
		{
			if(!bRandomFlag[i])
			{
				bRandomFlag[i] = true;
				return i;
			}
		}
		
		for(i = 0;i < 8;i++)
		{
			bRandomFlag[i] = false;
		}
		
		bRandomFlag[0] = true;
		
		return 0;
	}
	
	void generateEnemy()
	{
		Vector3 vatPosition1 = Vector3.zero;
		
		// Adding 1 turns the slot 0 to 7 into spawn points 1 to 8, so successive Kill-mode enemies
		// rotate through all eight points.
		switch(spawnRandomNum()+1)
		{
		case 1:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition1").transform.position;
			break;
		case 2:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition2").transform.position;
			break;
		case 3:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition3").transform.position;
			break;
		case 4:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition4").transform.position;
			break;
		case 5:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition5").transform.position;
			break;
		case 6:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition6").transform.position;
			break;
		case 7:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition7").transform.position;
			break;
		case 8:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition8").transform.position;
			break;
		default:
			vatPosition1 = GameObject.Find("EnemyPositionBloodMap/EnemyPosition1").transform.position;
			break;
		}

		randomEnemyBot();
		Instantiate(enemyBot,vatPosition1,Quaternion.identity);
	}
	
	void OnDisable()
    {
        UIMenuDirector.OnModSelect -= OnModSelect;
        UIMenuDirector.OnGamePaused -= OnGamePaused;
		UIMenuDirector.OnGameResume -= OnGameResume;
		UIMenuDirector.OnGameRestart -= OnGameRestart;
		UIMenuDirector.OnGameMenu -= OnGameMenu;
		UIMenuDirector.OnSendMsg -= OnSendMsg;
    }

    void OnModSelect(UIMenuDirector.SceneModTag sTag)
    {
        // Tags not listed leave gameMode unchanged.
        switch (sTag)
        {
            case UIMenuDirector.SceneModTag.SceneModTag_1:
				gameMode = Mode.Kill;
                break;
            case UIMenuDirector.SceneModTag.SceneModTag_2:
				gameMode = Mode.Team;
                break;
            case UIMenuDirector.SceneModTag.SceneModTag_4:
				gameMode = Mode.LocalOnline;
                break;
			case UIMenuDirector.SceneModTag.SceneModTag_5:
				gameMode = Mode.SinglePlayer;
				break;
			case UIMenuDirector.SceneModTag.SceneModTag_6:
				gameMode = Mode.CNR;
				break;
		}
    }
	
	/// <summary>
	/// The pause renderer is visible while playing and hidden while paused; OnGameResume reverses
	/// both changes.
	/// </summary>
	void OnGamePaused()
	{
		goPause.GetComponent<Renderer>().enabled = false;
		PauseState = true;
	}
	
	void OnGameResume()
	{
		goPause.GetComponent<Renderer>().enabled = true;
		PauseState = false;
	}
	
	void OnGameRestart()
	{
		// Reloading the current level runs the whole setup again. OnDestroy saves this round's
		// kills first.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void OnGameMenu()
	{
		
	}
	
	void OnSendMsg(string sendmsg)
	{
		// Sends the chat line as "nickname : message" to all players.
		CNRMultiplayerManager.mInstance.BroadcastMessageOnline(CNRMultiplayerManager.mInstance.GetMyNickName() + " : " + sendmsg);
	}
}
