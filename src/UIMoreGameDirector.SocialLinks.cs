/*
 * Each public method opens one fixed external profile page through Unity's platform URL handler.
 */
using UnityEngine;

public partial class UIMoreGameDirector : MonoBehaviour
{
	public void TWLINK()
	{
		string url = "https://twitter.com/velriza";
		Application.OpenURL(url);

	}
	public void FBLINK()
	{
		string url = "https://www.facebook.com/Velriza/";
		Application.OpenURL(url);

	}

}
