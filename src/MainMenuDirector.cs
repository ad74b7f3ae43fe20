/*
 * Decides what the main menu shows on entry: a privacy-terms prompt when needed, then either the
 * rating pop-up or the main panel. Awake publishes the instance the button scripts use and updates
 * stored user flags. Start fetches the online privacy version and compares it with the stored
 * version and toggle. It then shows the terms panel or calls StartToHandle. A ten-second delayed
 * StartToHandle also runs, and isInit lets only one call act.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class MainMenuDirector : MonoBehaviour
{
    public static MainMenuDirector mInstance;

    public GameObject MainMenuPanel;
    public GameObject RatingPopPanel;
    public GameObject RecommendPopPanel;
    public GameObject TermsPopPanel;
    public GameObject AcceptLabel;
    public ChartBoostManager showApp = null;

    public UICheckbox acceptCheckbox;
    public UIImageButton acceptBtn;

    public GameObject privacyDataPanel;
    public GameObject gameDataPanel;

    private bool isGDRPToggleOn = false;

    private bool needPopGDPRCanvas = false;

    /// <summary>
    /// Set only when the fetched version differs from the stored one; GDPROkBtnPressed saves it
    /// only if it is non-empty.
    /// </summary>
    private string gdprVersion = string.Empty;

    /// <summary>
    /// True once StartToHandle has run or while the terms panel is up; GDPROkBtnPressed clears it
    /// so its own follow-up call can act.
    /// </summary>
    private bool isInit = false;

    private void Awake()
    {
        mInstance = this;
        InitNewUserData();
    }

    // Use this for initialization
    private void Start()
    {
        NeedPopGDPRCanvas();
        // Fallback in case the version check has not called StartToHandle within ten seconds.
        this.Invoke("StartToHandle", 10.0f);
    }

    private void OnDisable()
    {
        mInstance = null;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void GDPROkBtnPressed()
    {
        isInit = false;
        if (!string.IsNullOrEmpty(gdprVersion))
        {
            Debug.Log("gdprVersion = " + gdprVersion);
            UserDataController.SetGDPRVersion(gdprVersion);
        }

        TermsPopPanel.SetActive(false);
        StartToHandle();
    }

    private void GetGamePrivacyVersion(System.Action<string> callback)
    {
        StartCoroutine(InternalGetGamePrivacyVersion(callback));
    }

    private IEnumerator InternalGetGamePrivacyVersion(System.Action<string> callback)
    {
        // Hitting a webserver to check the version
        WWW www = new WWW("http://www.velriza.com/config/games_privacy_version.txt");

        yield return www;

        // A failed request, an empty body, a parse error or a missing SG key all reach the
        // callback as null.
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
        {
            string gameVersion = null;
            try
            {
                var dict = LitJson.JsonMapper.ToObject<Dictionary<string, string>>(www.text);

                dict.TryGetValue("SG", out gameVersion);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }

            if (callback != null)
            {
                callback(gameVersion);

            }
        }
        else
        {
            Debug.LogError(www.error);

            if (callback != null)
            {
                callback(null);
            }
        }

    }

    private void NeedPopGDPRCanvas()
    {
        this.GetGamePrivacyVersion(
            delegate (string version)
            {
                // With no version online there is no prompt. A matching version prompts only when
                // the stored toggle is off, and a new version always prompts and is kept for
                // saving.
                if (string.IsNullOrEmpty(version))
                {
                    needPopGDPRCanvas = false;
                }
                else
                {
                    Debug.Log(version + "       " + UserDataController.GetGDPRVersion());
                    if (version == UserDataController.GetGDPRVersion())
                    {
                        if (UserDataController.GetGDPRToggleStatus() == true)
                        {
                            needPopGDPRCanvas = false;
                        }
                        else
                        {
                            needPopGDPRCanvas = true;
                        }
                    }
                    else
                    {
                        gdprVersion = version;
                        needPopGDPRCanvas = true;
                    }
                }

                if (needPopGDPRCanvas)
                {
                    // isInit blocks the delayed StartToHandle while the terms are shown; the
                    // checkbox handler re-enables the accept button.
                    isInit = true;
                    acceptBtn.isEnabled = false;
                    TermsPopPanel.SetActive(true);
                }
                else
                {
                    StartToHandle();
                }
            });
    }

    private void StartToHandle()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;

        mInstance.RecommendPopPanel.SetActive(false);

        // Integer Random.Range excludes its upper bound, so 1..4 gives a one-in-four chance; the
        // pop-up also needs at least ten logins and no recorded rating.
        if (UnityEngine.Random.Range(1, 5) == 1 && UserDataController.GetLoginCount() >= 10 && !UserDataController.HasRatedInAppstore())
        {
            mInstance.MainMenuPanel.SetActive(false);
            mInstance.RatingPopPanel.SetActive(true);
        }
        else
        {
            mInstance.MainMenuPanel.SetActive(true);
            mInstance.RatingPopPanel.SetActive(false);
        }
    }

    #region InitNewUserData

    /// <summary>
    /// A first launch clears the old-user flag, and a returning old user gets SetAdMob(false); the
    /// app is then marked as used.
    /// </summary>
    private void InitNewUserData()
    {
        if (UserDataController.IsFirstUseApp() == true)
        {
            UserDataController.SetOldUser(false);
        }
        else
        {
            if (UserDataController.GetOldUser() == true)
            {
                UserDataController.SetAdMob(false);
            }
        }

        UserDataController.SetIsFirstUseApp();
    }

    #endregion InitNewUserData 
}
