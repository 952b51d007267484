/*
 * Drives the menus and the five-round game loop. CurrentState switches panels, selectWorldButton
 * picks drag-and-drop or draw-line play, and selectLevelButton picks a category and starts a round
 * in whichever game is active. The LevelCounter property fills the progress bar and hearts and
 * starts the gift sequence at five rounds. Going home or on to the next game first shows an
 * interstitial; the actual step runs in HandleClickAction when the ad-closed event fires, steered
 * by adFromWhere. Unlocked stickers persist in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class GameManagerScript : MonoBehaviour
{


    //Game Manager Panel
    public GameObject[] panelArray;

    public int gameState = 0;
    /// <summary>
    /// Category index that GameDrawScript uses to choose a Resources folder, 0 to 3.
    /// </summary>
    public int levelState = 0;

    bool isDragNDrop;
    bool isDrawLine;

    public GameObject dragDrop;
    public GameObject drawLine;

    public GameObject dragDropPanelUI;
    public GameObject drawLinePanelUI;


    /// <summary>
    /// Set in Awake so other scripts can reach this instance.
    /// </summary>
    public static GameManagerScript GM;

    public int worldState; //0 for drag and drop and 1 for drawline game

    [Header("Stickers")]
    public Image[] img_stickers;
    public Color clr_stcikerOff, clr_stcikerOn;

    public Image pb_filler;
    public Image[] pb_points;
    public Sprite[] sprite_hearts;

    int _counter = 0;

    public Animator anim;

    public GameObject help;

    bool isGiftOpen;
    public Image img_sticker;
    public GameObject Btn_next;

    int selected_lvl;

    private void Awake()
    {
        GM = this;
    }


    /// <summary>
    /// Tells HandleClickAction what to do once an interstitial closes; the initial value matches
    /// neither case, so an ad closed at that point only hides the HUD.
    /// </summary>
    public string adFromWhere = "NuN";
    void Start()
    {
        VT_GoogleAds.Instance.Init();

        gameState = 0;
        CurrentState(gameState);

        isDragNDrop = true;
        isDrawLine = false;

        // Restores sticker colours from the PlayerPrefs keys written by ChangeStickerSprite.
        for (int i = 0; i < img_stickers.Length; i++)
        {
            if (PlayerPrefs.GetInt("Stickers_" + i, 0) == 1)
            {
                img_stickers[i].color = clr_stcikerOn;
            }
        }
    }

    public void OnEnable()
    {
        // Subscribed while enabled and removed in OnDisable, so a disabled manager does not react
        // to closed ads.
        VT_GoogleAds.OnAdClosed += HandleClickAction;
    }

    public void OnDisable()
    {
        VT_GoogleAds.OnAdClosed -= HandleClickAction;
    }

    private void Update()
    {

        //Back Buttton
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back key only acts from panel 1, where it returns home.
            switch (gameState)
            {
                case 0:
                    break;

                case 1:
                    Button_BackHome();
                    break;

                case 2:
                    break;
            }
        }

    }

  
   

    /// <summary>
    /// Hides every panel unless isPreviousActive is true, then shows panel id, which lets panels 4
    /// and 5 open on top of the current one.
    /// </summary>
    public void CurrentState(int id, bool isPreviousActive = false)
    {
        if (!isPreviousActive)
        {
            for (int i = 0; i < panelArray.Length; i++)
            {
                panelArray[i].SetActive(false);
            }
        }

        panelArray[id].SetActive(true);
    }




    /// <summary>
    /// Game buttons
    /// </summary>
    public void Button_Play()
    {
        AudioManager.current.ButtonSound();
        gameState = 1;
        CurrentState(gameState);
    }

    public void Button_Setting()
    {
        gameState = 3;
        CurrentState(gameState);
    }

    public void Button_OpengiftPanel()
    {
        CurrentState(5, true);
    }

    public void selectWorldButton(int world)
    {

        AudioManager.current.ButtonSound();
        worldState = world;

        // Values other than 0 and 1 change worldState but leave the flags and panels as they were.
        if (world == 0)
        {
            isDragNDrop = true;
            isDrawLine = false;
            dragDropPanelUI.SetActive(true);
            drawLinePanelUI.SetActive(false);
        }
        if (world == 1)
        {
            isDragNDrop = false;
            isDrawLine = true;
            dragDropPanelUI.SetActive(false);
            drawLinePanelUI.SetActive(true);
        }
    }

    public void selectLevelButton(int level)
    {
        selected_lvl=level;
        AudioManager.current.ButtonSound();
        levelState = level;

        // worldState decides which game runs, whatever the flags held before.
        if (worldState == 0)
        {
            //setting UI
            isDragNDrop = true;
            isDrawLine = false;
            dragDrop.SetActive(true);
            drawLine.SetActive(false);
        }
        if (worldState == 1)
        {
            //setting UI
            isDragNDrop = false;
            isDrawLine = true;
            dragDrop.SetActive(false);
            drawLine.SetActive(true);
        }

        //setting Game Play
        // The first of the five rounds loads both worlds' pools; the rounds that follow draw from
        // what is left in them.
        if (LevelCounter == 0)
        {
            GameScript.current.isFirstTime = true;
            GameDrawScript.current.isFirstLoad = true;
        }
        gameState = 2;
        CurrentState(gameState);


        // The flags are always set as a pair, so exactly one game starts.
        if (isDragNDrop)
        {
            GameScript.current.GameStart();
        }
        if (isDrawLine)
        {
            GameDrawScript.current.GameStart();
        }
    }

    public void Button_BackHome()
    {
        AudioManager.current.ButtonSound();
        gameState = 0;
        CurrentState(gameState);
    }

    public int LevelCounter
    {
        get
        {
            return _counter;
        }

        set
        {
            // Zero or anything above five clears all hearts and the bar before the new value is
            // stored.
            if (value == 0 || value > 5)
            {
                _counter = 0;
                for (int i = 0; i < pb_points.Length; i++)
                {
                    pb_points[i].sprite = sprite_hearts[0];
                }
                pb_filler.fillAmount = 0;
            }



            _counter = value;

            // For rounds 1 to 5: round 1 lights heart 0 with the bar at 0, and rounds 2 to 5 each
            // add 0.25, so round 5 lights heart 4 with the bar at 1.0.
            if (value > 0)
            {
                if (value > 1)
                    pb_filler.fillAmount = pb_filler.fillAmount + 0.25f;
                pb_points[_counter - 1].sprite = sprite_hearts[1];

            }

            if (value == 5)
            {
                Debug.Log("Level Complete");
                // Five rounds finish the set and start the delayed reward sequence.
                StartCoroutine("WaitForGameOver");
            }
        }
    }

    public void Button_Back()
    {
        AudioManager.current.ButtonSound();

        // Home is not shown yet; HandleClickAction resets the game and returns home when the
        // interstitial closes.
        VT_HUD.Instance.Showhud("Loading..");
        adFromWhere = "HOME";
        VT_GoogleAds.Instance.ShowInterstitial();


    }
    void HandleClickAction()
    {
        VT_HUD.Instance.HideHud();

        // HOME reloads the active game's data and shows panel 0; NEXT restarts the last chosen
        // category.
        if (adFromWhere == "HOME")
        {
            ResetGameData();
            gameState = 0;

            CurrentState(gameState);
        }
        if (adFromWhere == "NEXT")
        {
            selectLevelButton(selected_lvl);

        }
    }
    void ResetGameData()
    {
        //reload current level and game
        if (isDragNDrop)
        {
            GameScript.current.ReLoadDataGame();
        }
        if (isDrawLine)
        {
            GameDrawScript.current.ReLoadDataGame();
        }

        // Going through the setter also clears the hearts and the progress bar.
        LevelCounter = 0;

        drawLine.SetActive(false);
        dragDrop.SetActive(false);
    }

   



    //HelpButon
    public void EnableHelpButton()
    {
        help.SetActive(true);
    }

    public void Button_Help()
    {
        AudioManager.current.ButtonSound();
        if (isDragNDrop)
        {
            GameScript.current.helpButton();
        }
        if (isDrawLine)
        {
            GameDrawScript.current.helpButton();
        }
    }

    public void Button_OpenGift()
    {
        if (!isGiftOpen)
        {
            AudioManager.current.ButtonSound();
            AudioManager.current.Play_GiftWin();
            Debug.Log("OpenGift");
            isGiftOpen = true;
            anim.SetTrigger("isGiftOpenClick");
        }

    }
    IEnumerator WaitForGameOver()
    {
        isGiftOpen = false;
        Btn_next.SetActive(false);
        // Waits 2 seconds, opens panel 4 over the game, then resets both games' data.
        yield return new WaitForSeconds(2f);
        CurrentState(4, true);//opens panel for rewards
        ResetGameData();
        GameDrawScript.current.ReLoadDataGame();
        GameScript.current.ReLoadDataGame();

        anim.SetTrigger("isGiftFound");
    }

    public void ChangeStickerSprite()
    {
        // Picks any sticker at random, possibly one already unlocked, and stores it as unlocked.
        int x = UnityEngine.Random.Range(0, img_stickers.Length);
        img_sticker.sprite = img_stickers[x].sprite;

        PlayerPrefs.SetInt("Stickers_" + x, 1);
        img_stickers[x].color = clr_stcikerOn;
    }

    public void ShowNextButton()
    {
        Btn_next.SetActive(true);
    }

    public void Button_NextGame()
    {
        anim.SetTrigger("isGiftCollected");


        VT_HUD.Instance.Showhud("Loading..");
        // The next game starts in HandleClickAction once the interstitial closes.
        adFromWhere = "NEXT";
        VT_GoogleAds.Instance.ShowInterstitial();
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    public void RateGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zalberen.kids.puzzle.matching.games");
    }
    public void ShareGame()
    {

    }
}
