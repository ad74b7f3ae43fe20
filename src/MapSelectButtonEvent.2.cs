using UnityEngine;

/// <summary>
/// Put one on each NGUI button. buttonName is set in the inspector and picks what OnClick does.
/// </summary>
public class MapSelectButtonEvent : MonoBehaviour
{
	/// <summary>
	/// Unity stores this as its integer value, so inserting or reordering members changes what
	/// buttons that are already set up do. Nil (0) matches no case and does nothing.
	/// </summary>
	public enum ButtonName
	{
		Nil = 0,

		// Main.
		FreeRun3,
		FreeRun4,
		Guide,
		GuideBack,
		GuidePre,
		GuideNext,
		ChoiceBack,
		LocalChoice,
		WorldWideChoice,
		LocalBack,
		WorldWideBack,

		// WorldWide.
		WWJoin,
		WWCreate,
		WWRoomListBack,
		WWRoomCreateBack,
		WWMapPre,
		WWMapNext,
		WWMaxNumAdd,
		WWMaxNumSub,
		WWStart,

		// Local and WorldWide.
		LWFMapPre,
		LWFMapNext,
		LWFStart,
		WWMaxTimeAdd,
		WWMaxTimeSub,
	}

	// 버튼 텍스쳐 Array.
	public Texture2D[] mGuideTexture;

	// 버튼 이름.
	public ButtonName buttonName;

	/// <summary>
	/// NGUI sends this on click. Unity still delivers messages to disabled components, which is why
	/// enabled is checked first.
	/// </summary>
	private void OnClick()
	{
		// 비활성화 되었다면 리턴.
		if (!enabled) return;

		// Every case needs its named scene object or director instance to exist. A missing object
		// from GameObject.Find, or a null mInstance, throws NullReferenceException.
		switch (buttonName)
		{
			case ButtonName.FreeRun3:
			{
				GameObject. Find("LoadingLabel").GetComponent<UILabel>().text = "Loading...";
				Application.LoadLevel("FreeRun3");
				break;
			}

			case ButtonName.FreeRun4:
			{
				GameObject.Find("LoadingLabel").GetComponent<UILabel>().text = "Loading...";
				Application.LoadLevel("FreeRun4");
				break;
			}

			case ButtonName.Guide:
			{
				// Guide and GuideBack mirror each other: the shown panel gets z -1 and the hidden
				// one z 1. Change both cases together.
				GameObject.Find("Panel(Guide)").GetComponent<UIPanel>().enabled = true;
				GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled = false;

				GameObject.Find("Panel(Guide)").transform.position =
					new Vector3(
						GameObject.Find("Panel(Guide)").transform.position.x,
						GameObject.Find("Panel(Guide)").transform.position.y,
						-1.0f);
				GameObject.Find("Panel(Select)").transform.position =
					new Vector3(
						GameObject.Find("Panel(Select)").transform.position.x,
						GameObject.Find("Panel(Select)").transform.position.y,
						1.0f);
				break;
			}

			case ButtonName.GuideBack:
			{
				GameObject.Find("Panel(Guide)").GetComponent<UIPanel>().enabled = false;
				GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled = true;

				GameObject.Find("Panel(Guide)").transform.position =
					new Vector3(
						GameObject.Find("Panel(Guide)").transform.position.x,
						GameObject.Find("Panel(Guide)").transform.position.y,
						1.0f);
				GameObject.Find("Panel(Select)").transform.position =
					new Vector3(
						GameObject.Find("Panel(Select)").transform.position.x,
						GameObject.Find("Panel(Select)").transform.position.y,
						-1.0f);

				break;
			}

			case ButtonName.ChoiceBack:
			{
				MultiplayerSelectDirector.mInstance.ChoiceBack();
				break;
			}

			case ButtonName.GuidePre:
			{
				// The page number comes from the current texture's name, from the part after the
				// first underscore, so a name ending "_2" gives 2. A name with no underscore
				// throws IndexOutOfRangeException, and a non-number throws FormatException.
				string textureName = GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name;
				int numSuffix = int.Parse(textureName.Split(new char[] { '_' })[1]);

				// There are only two pages, so going back from page 1 wraps to page 2.
				if (numSuffix == 1)
				{
					numSuffix = 2;
				}
				else
				{
					numSuffix -= 1;
				}

				// Page n is mGuideTexture[n - 1], so the array needs at least two textures, each
				// named with its own page number.
				GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture =
					mGuideTexture[numSuffix - 1];
				// Tells NGUI to redraw the widget with the new texture.
				GameObject.Find("GuideTexture").GetComponent<UITexture>().MarkAsChanged();
				break;
			}

			case ButtonName.GuideNext:
			{
				string textureName = GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name;
				int numSuffix = int.Parse(textureName.Split(new char[] { '_' })[1]);

				// Going forward from page 2 wraps back to page 1.
				if (numSuffix == 2)
				{
					numSuffix = 1;
				}
				else
				{
					numSuffix += 1;
				}

				GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture =
					mGuideTexture[numSuffix - 1];
				GameObject.Find("GuideTexture").GetComponent<UITexture>().MarkAsChanged();
				break;
			}

			case ButtonName.LocalChoice:
				{
					MultiplayerSelectDirector.mInstance.ToSubScene(MSD_SubScene.Local);
					break;
				}

			case ButtonName.WorldWideChoice:
				{
					MultiplayerSelectDirector.mInstance.ToSubScene(MSD_SubScene.WorldWide);
					break;
				}

			case ButtonName.LocalBack:
				{
					MultiplayerSelectDirector.mInstance.LocalBack();
					break;
				}

			case ButtonName.WorldWideBack:
				{
					MultiplayerSelectDirector.mInstance.WorldwideBack();
					break;
				}

			case ButtonName.WWJoin:
				{
					break;
				}

			case ButtonName.WWRoomListBack:
				{
					break;
				}

			case ButtonName.WWRoomCreateBack:
				{
					MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
					break;
				}

			case ButtonName.WWMapPre:
				{
					MultiplayerSelectDirector.mInstance.ToWWPreMap();
					break;
				}
			case ButtonName.WWMapNext:
				{
					MultiplayerSelectDirector.mInstance.ToWWNextMap();
					break;
				}

			case ButtonName.WWMaxNumAdd:
				{
					MultiplayerSelectDirector.mInstance.WWMaxPlayersAdd();
					break;
				}

			case ButtonName.WWMaxNumSub:
				{
					MultiplayerSelectDirector.mInstance.WWMaxPlayersSub();
					break;
				}

			case ButtonName.WWMaxTimeAdd:
				{
					MultiplayerSelectDirector.mInstance.WWMaxTimeAdd();
					break;
				}

			case ButtonName.WWMaxTimeSub:
				{
					MultiplayerSelectDirector.mInstance.WWMaxTimeSub();
					break;
				}

			case ButtonName.WWStart:
				{
					MultiplayerSelectDirector.mInstance.WWCreateRoomNStart();
					break;
				}

			case ButtonName.WWCreate:
				{
					MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomCreate);
					break;
				}

			case ButtonName.LWFMapPre:
				{
					MultiplayerSelectDirector.mInstance.ToLWFPreMap();
					break;
				}

			case ButtonName.LWFMapNext:
				{
					MultiplayerSelectDirector.mInstance.ToLWFNextMap();
					break;
				}

			case ButtonName.LWFStart:
				{
					MultiplayerSelectDirector.mInstance.LWFStart();
					break;
				}
		}
	}

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
