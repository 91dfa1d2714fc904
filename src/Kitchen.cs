using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class Kitchen : MonoBehaviour {
    /// <summary>
    /// Persisted as JSON under the PlayerPrefs key "STG". JsonUtility maps by field name, so
    /// renaming ap or ft stops old saves from restoring that value.
    /// </summary>
    [System.Serializable]
    public class Save
    {
        public long ap;
        public bool ft;
    }


    [Header("Изображения")]
    public Image IMG_Pizza;
    public Image IMG_Bg_rays;
    public Image IMG_SaveIcon;
    public Image IMG_Combo_sign;

    [Header("Аниматоры")]
    public Animator ANIM_Pizza;
    public Animator ANIM_Combo_sign;
    public Animator ANIM_WelcomeMessege;
    public Animator ANIM_Rays;
    public Animator ANIM_Save;
    public Animator ANIM_Exit;
    public Animator ANIM_Error;

    [Header("Текстовые")]
    public Text TEXT_AP;
    public Text TEXT_ComboSign;
    public Text TEXT_WM_HEADER;
    public Text TEXT_WM;
    public Text TEXT_WM_BUTTON;
    public Text TEXT_WM_MUSIC;
    public Text TEXT_EXIT_MSG;
    public Text TEXT_EXIT_BUTTON_YES;
    public Text TEXT_EXIT_BUTTON_NO;
    public Text TEXT_ERROR_MSG;
    public Text TEXT_ERROR_BUTTON;
    public Text TEXT_TOP_COUNTER;

    public int Combo_click;
    [Header("Счетчик Комбо")]
    public float Timer_combo = 5;
    /// <summary>
    /// Seconds until the next autosave; AutoSaveTimer resets it to 20 after each save.
    /// </summary>
    public float Timer_save = 20;
    public int ppc = 1;

    [Header("Аудио")]
    public AudioSource AUDIO_Click_sound;


    [Header("Игровые объекты")]
    public GameObject GO_ComboSign;

    [Header("Ачивки для GPG")]
    const string Achivment1 = GPG.achievement_good_start;
    const string Achivment2 = GPG.achievement_50_000_to_go;
    const string Achivment3 = GPG.achievement_500_000;
    const string Achivment4 = GPG.achievement_1_000_000;
    const string Achivment5 = GPG.achievement_a_billion;

    [Header("Доска лидеров")]
    const string LeaderBoard = GPG.leaderboard_best_pizza_clickers;

    Save SAVE_the_Game = new Save();

    void Start()
    {
        // Activate must run before Authenticate so that the Social calls go to Google Play Games.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Авторизирован");
            }
            else
            {
                // A failed sign-in only shows the error panel; nothing else here depends on it.
                ANIM_Error.SetBool("show", true);

            }
        });
    }

    void Update()
    {
        Timer_combo -= Time.deltaTime;
        Timer_save -= Time.deltaTime;
        TEXT_AP.text = "" + Variables.ap;
        AutoSaveTimer();
        DropCombo();
        // Rotation speeds are in degrees per second, since each is scaled by Time.deltaTime.
        IMG_Pizza.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 5f * Time.deltaTime));
        IMG_SaveIcon.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, -300f * Time.deltaTime));
        IMG_Bg_rays.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, -10f * Time.deltaTime));

        // Russian, Belarusian and Ukrainian systems get the Russian texts; every other language
        // gets English. The labels are rewritten every frame, so texts that Variables fills in
        // later still appear.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian
            || Application.systemLanguage == SystemLanguage.Ukrainian)
        {
            TEXT_WM_HEADER.text = Variables.wt_header_rus;
            TEXT_WM.text = Variables.wt_rus;
            TEXT_WM_BUTTON.text = Variables.button_wt_rus;
            TEXT_WM_MUSIC.text = Variables.wt_music_rus;
            TEXT_ERROR_MSG.text = Variables.error_mesg_rus;
            TEXT_ERROR_BUTTON.text = Variables.button_wt_rus;
            TEXT_EXIT_MSG.text = Variables.exit_rus;
            TEXT_EXIT_BUTTON_YES.text = Variables.buttons_yes_rus;
            TEXT_EXIT_BUTTON_NO.text = Variables.buttons_no_rus;

        }
        else
        {
            TEXT_WM_HEADER.text = Variables.wt_header_eng;
            TEXT_WM.text = Variables.wt_eng;
            TEXT_WM_BUTTON.text = Variables.button_wt_eng;
            TEXT_WM_MUSIC.text = Variables.wt_music_eng;
            TEXT_ERROR_MSG.text = Variables.error_mesg_eng;
            TEXT_ERROR_BUTTON.text = Variables.button_wt_eng;
            TEXT_EXIT_MSG.text = Variables.exit_eng;
            TEXT_EXIT_BUTTON_YES.text = Variables.buttons_yes_eng;
            TEXT_EXIT_BUTTON_NO.text = Variables.buttons_no_eng;
        }


        // The flag is cleared right after showing, so the welcome panel opens once. The cleared
        // value is then saved, which keeps the panel closed on later launches.
        if (Variables.FirstTime == true)
        {
            ANIM_WelcomeMessege.SetBool("Show?", true);
            Variables.FirstTime = false;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
           ANIM_Exit.SetBool("show", true);
        }

    }

    public void OpenInfo()
    {
        ANIM_WelcomeMessege.SetBool("Show?", true);
    }

    public void OnClickPizza()
    {
        // Points are added with the multiplier from the previous click, before Combotimer updates
        // it. The 21st click still earns 1, and from the 22nd click on each earns 2.
        Variables.ap += Variables.apm;
        ANIM_Pizza.SetTrigger("IsPressed?");
        ANIM_Combo_sign.SetInteger("IsCombo", 1);
        Combo_click += 1;
        Combotimer();
        AUDIO_Click_sound.Play();
        GO_ComboSign.SetActive(true);
        // Thresholds are checked on every click, so each reached achievement is reported again
        // each time; progress 100 marks it complete.
        if(Variables.ap >= 1000)
        {
            GetAchievment(Achivment1);
        }
        if (Variables.ap >= 50000)
        {
            GetAchievment(Achivment2);
        }
        if (Variables.ap >= 500000)
        {
            GetAchievment(Achivment3);
        }
        if (Variables.ap >= 1000000)
        {
            GetAchievment(Achivment4);
        }
        if (Variables.ap >= 1000000000)
        {
            GetAchievment(Achivment5);
        }
    }

    public void ExitFromApp()
    {
        Application.Quit();
        OnApplicationQuit();
        ReportYourScroe();
        

    }
    public void HideExitMessege()
    {
        ANIM_Exit.SetBool("show", false);
        ReportYourScroe();
    }

    /// <summary>
    /// Writes the save every 20 seconds and then submits the score. The key "STG" is shared with
    /// Awake and with the quit and pause handlers.
    /// </summary>
    public void AutoSaveTimer()
    {
        if (Timer_save <= 0)
        {
            SAVE_the_Game.ap = Variables.ap;
            SAVE_the_Game.ft = Variables.FirstTime;
            PlayerPrefs.SetString("STG", JsonUtility.ToJson(SAVE_the_Game));
            ANIM_Save.SetTrigger("Saved");
            Debug.Log("Сохранил игру по таймеру. Пицц: " + SAVE_the_Game.ap + "; Первый запуск: " + SAVE_the_Game.ft);
            Timer_save = 20;
            ReportYourScroe();
        }
    }

    public void OnApplicationQuit()
    {
        SAVE_the_Game.ap = Variables.ap;
        SAVE_the_Game.ft = Variables.FirstTime;
        PlayerPrefs.SetString("STG", JsonUtility.ToJson(SAVE_the_Game));
    }

    /// <summary>
    /// Saves on both pause and resume, since the pause flag is not checked.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        SAVE_the_Game.ap = Variables.ap;
        SAVE_the_Game.ft = Variables.FirstTime;
        PlayerPrefs.SetString("STG", JsonUtility.ToJson(SAVE_the_Game));
    }

    public void Awake()
    {   
        if (PlayerPrefs.HasKey("STG"))
        {
            // Without a save the defaults stay: zero points and the first-run flag set.
            SAVE_the_Game = JsonUtility.FromJson<Save>(PlayerPrefs.GetString("STG"));
            Variables.ap = SAVE_the_Game.ap;
            Variables.FirstTime = SAVE_the_Game.ft;
        }
        // Runs the frame logic once so the labels hold their language texts before the first frame
        // is drawn.
        Update();
    }

    public void HideErrorMessege()
    {
        ANIM_Error.SetBool("show", false);
    }

    public void ReportYourScroe()
    {
        if(Variables.ap >= SAVE_the_Game.ap)
        {
            Social.ReportScore(Variables.ap, LeaderBoard, (bool success) =>
            {
                if (success)
                {
                    print("Успешно обновлена статистика");
                }
                else { ANIM_Error.SetBool("show", true); }
            });
        }
    }

    public void ShowAchievments()
    {
        // Signs in again before opening the overlay, which gives another chance after a failed
        // sign-in at launch.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                ANIM_Error.SetBool("show", true);
            }
        });

    }

    public void ShowLeaderBoard()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                ANIM_Error.SetBool("show", true);
            }
        });
    }



    /// <summary>
    /// Reports full progress for the id; the callback only logs, and nothing is retried.
    /// </summary>
    private void GetAchievment(string id)
    {
        Social.ReportProgress(id, 100d, (bool success) =>
        {
            if (success)
            {
                print("Достижение получено");
            }
            else { print("Достижение не получено, нет авторизации"); }
        });
    }

    /// <summary>
    /// Sets the multiplier from the click count. With i = 0 the bands are 1-20 x1, 21-50 x2, 51-90
    /// x3, 91-140 x4 and 141-10000 x5. A count outside every band leaves the multiplier and label
    /// as they were.
    /// </summary>
    private void Combotimer(int i = 0)
    {
        
            if (Combo_click >= i + 1 && Combo_click <= i + 20)
            {
                ANIM_Combo_sign.SetInteger("IsCombo", 1);
                TEXT_ComboSign.text = "x1";
                Timer_combo = 3;
                Variables.apm = 1;
            }
            else if (Combo_click >= i + 21 && Combo_click <= i + 50)
            {
                ANIM_Combo_sign.SetInteger("IsCombo", 1);
                TEXT_ComboSign.text = "x2";
                Timer_combo = 3;
                Variables.apm = 2;
            }
            else if (Combo_click >= i + 51 && Combo_click <= i + 90)
            {
                ANIM_Combo_sign.SetInteger("IsCombo", 1);
                TEXT_ComboSign.text = "x3";
                Timer_combo = 3;
                Variables.apm = 3;
            }
            else if (Combo_click >= i + 91 && Combo_click <= i + 140)
            {
                ANIM_Combo_sign.SetInteger("IsCombo", 1);
                TEXT_ComboSign.text = "x4";
                Timer_combo = 3;
                Variables.apm = 4;
            }
            else if (Combo_click >= i + 141 && Combo_click <= i + 10000)
            {
                ANIM_Combo_sign.SetInteger("IsCombo", 1);
                ANIM_Rays.SetBool("IsIt5?", true);
                TEXT_ComboSign.text = "x5";
                Timer_combo = 3;
                Variables.apm = 5;
            }
        

    }

    /// <summary>
    /// Each tier branch resets the timer to 1, so the final check cannot also fire in the same
    /// frame. For example, idling at 150 clicks gives x4 after 3 s, x3 a second later, then x2,
    /// then x1.
    /// </summary>
    private void DropCombo(int i = 0)
    {
        if (Timer_combo < 0 && Combo_click >= 141)
        {
            TEXT_ComboSign.text = "x4";
            Timer_combo = 1;
            // 92, 52 and 22 each land one band lower in Combotimer's table, so the next click
            // keeps the reduced tier.
            Combo_click = 92;
            Variables.apm = 4;
           ANIM_Combo_sign.SetInteger("IsCombo", 1);
            ANIM_Rays.SetBool("IsIt5?", false);

        }
        else if (Timer_combo < 0 && Combo_click >= 91)
        {
            TEXT_ComboSign.text = "x3";
            Timer_combo = 1;
            Combo_click = 52;
            Variables.apm = 3;
            ANIM_Combo_sign.SetInteger("IsCombo", 1);
        }
        else if (Timer_combo < 0 && Combo_click >= 51)
        {
            TEXT_ComboSign.text = "x2";
            Timer_combo = 1;
            Combo_click = 22;
            Variables.apm = 2;
            ANIM_Combo_sign.SetInteger("IsCombo", 1);

        }
        // Counts from 21 to 50 match no branch above, so x2 drops straight to x1 and the count
        // restarts from zero.
        if (Timer_combo < 0)
        {
            TEXT_ComboSign.text = "x1";
            Timer_combo = 2;
            Combo_click = 0;
            Variables.apm = 1;
            ANIM_Combo_sign.SetInteger("IsCombo", 0);
            
        }
    }

    public void OkieDokieHide()
    {
        ANIM_WelcomeMessege.SetBool("Show?", false);
    }
}
