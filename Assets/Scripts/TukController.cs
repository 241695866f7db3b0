/*
 * The kart selection screen shows one of five karts at a time, marks locked ones with a padlock,
 * spends saved money to unlock them and loads the race with the chosen kart. Money and unlock
 * state are read from PlayerPrefs in Start and written back after each purchase or reward. When
 * money is short, a rewarded video can be watched for 100 coins. The ad is a shared static object
 * whose handlers only raise flags, and Update acts on those flags in a later frame. Start
 * registers the handlers and sends the first ad request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class TukController : MonoBehaviour {

    public Text money;
    public Sprite kart1;
    public Sprite kart2;
    public Sprite kart3;
    public Sprite kart4;
    public Sprite kart5;
    public Image kartImage;
    public GameObject unlockEmer;
    public GameObject ventana1;
    public GameObject ventana2;
    public GameObject ventanaVideo;
    public GameObject loading;
    public GameObject candado;

    /// <summary>
    /// Money shown on screen, kept equal to the moneyTotal preference after each change.
    /// </summary>
    private int moneyActual;
    /// <summary>
    /// Index of the kart on screen, from 1 to 5; goIzq and goDer wrap it around at both ends.
    /// </summary>
    private int kartActual;
    /// <summary>
    /// Unlock price, set by gokart before the confirm window opens and then read by doYes.
    /// </summary>
    private int precio;
    /// <summary>
    /// true means locked; kart 1 is never locked, and the others stay locked while their stored
    /// value is the default 0.
    /// </summary>
    private bool kart1block;
    private bool kart2block;
    private bool kart3block;
    private bool kart4block;
    private bool kart5block;
    private bool banner;
    private bool mostrar;
    /// <summary>
    /// Raised by the ad closed handler and cleared by Update, which then requests the next ad and
    /// hides the video window.
    /// </summary>
    private bool cerrado;
    /// <summary>
    /// Raised by the rewarded handler, or by verVideo when no ad is loaded; Update clears it and
    /// adds 100 to the money.
    /// </summary>
    private bool recompensa;
    private bool primeraPartida;
    /// <summary>
    /// Set while a shown video is open and cleared when it closes; while it is set,
    /// MostrarEmergenteVideo shows ventana2 instead of offering another video.
    /// </summary>
    private bool reproducirVideo;

    private string appId;

    // Video ad
    public static string adUnitVideo;
    
    private bool cargado;

    /// <summary>
    /// Static, so the ad object and its request outlive this scene; handlers are added in Start and
    /// taken off when the controller is destroyed.
    /// </summary>
    public static RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Most recent request, replaced on each RequestRewardedVideo call.
    /// </summary>
    public static AdRequest requestv;

    // Use this for initialization
    void Start () {
        moneyActual = PlayerPrefs.GetInt("moneyTotal", 0);
        money.text = PlayerPrefs.GetInt("moneyTotal", 0) + "$";
        kart1block = false;
        // A stored 0, which is also the default, means still locked; doYes stores 1 on purchase.
        if(PlayerPrefs.GetInt("kart2block", 0) == 0) { kart2block = true; }
        else { kart2block = false; }
        if (PlayerPrefs.GetInt("kart3block", 0) == 0) { kart3block = true; }
        else { kart3block = false; }
        if (PlayerPrefs.GetInt("kart4block", 0) == 0) { kart4block = true; }
        else { kart4block = false; }
        if (PlayerPrefs.GetInt("kart5block", 0) == 0) { kart5block = true; }
        else { kart5block = false; }
        // Each visit starts on kart 1, which is never locked.
        kartActual = 1;
        loadkart();
        unlockEmer.SetActive(false);
        ventana1.SetActive(false);
        ventana2.SetActive(false);
        ventanaVideo.SetActive(false);
        primeraPartida = true;
        appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
        adUnitVideo = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        banner = false;
        mostrar = true;
        cargado = false;
        cerrado = false;
        recompensa = false;

        // Get singleton reward based video ad reference.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded_v;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad_v;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened_v;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted_v;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded_v;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed_v;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication_v;

        // The first video starts loading at once, so it has a chance to be ready before the player
        // runs short of money.
        RequestRewardedVideo();
    }

    /// <summary>
    /// Shows the sprite for kartActual, with the padlock only if that kart is locked; a value
    /// outside 1 to 5 changes nothing.
    /// </summary>
    private void loadkart()
    {
        switch (kartActual)
        {
            case 1:
                kartImage.sprite = kart1;
                candado.SetActive(false);
                break;
            case 2:
                kartImage.sprite = kart2;
                if (kart2block) {candado.SetActive(true); }
                else { candado.SetActive(false); }
                break;
            case 3:
                kartImage.sprite = kart3;
                if (kart3block) { candado.SetActive(true); }
                else { candado.SetActive(false); }
                break;
            case 4:
                kartImage.sprite = kart4;
                if (kart4block) { candado.SetActive(true); }
                else { candado.SetActive(false); }
                break;
            case 5:
                kartImage.sprite = kart5;
                if (kart5block) { candado.SetActive(true); }
                else { candado.SetActive(false); }
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // After an ad closes, the next one is requested straight away so verVideo has a fresh ad
        // to show next time, and the video popups are hidden.
        if (cerrado)
        {
            cerrado = false;
            RequestRewardedVideo();
            reproducirVideo = false;
            unlockEmer.SetActive(false);
            ventanaVideo.SetActive(false);
        }

        // The reward adds 100 coins and saves at once, so it survives leaving the scene, then
        // refreshes the label; the closed and rewarded flags are handled separately even when both
        // arrive.
        if (recompensa)
        {
            recompensa = false;
            unlockEmer.SetActive(false);
            ventanaVideo.SetActive(false);

            moneyActual = moneyActual + 100;
            PlayerPrefs.SetInt("moneyTotal", moneyActual);
            PlayerPrefs.Save();
            money.text = moneyActual + "$";
        }

        // Escape first closes any open popup; it leaves the scene only when no popup and no
        // loading screen is showing, so the player cannot back out during the four-second wait in
        // avanzo.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (unlockEmer.activeInHierarchy)
            {
                unlockEmer.SetActive(false);
                ventana1.SetActive(false);
                ventana2.SetActive(false);
                ventanaVideo.SetActive(false);
            }
            else
            {
                if (!loading.activeInHierarchy)
                {
                    goBack();
                }
            }
		}
	}

    /// <summary>
    /// When an ad is loaded it plays and reproducirVideo stays set until it closes. Otherwise
    /// UnityManager.ForcePub is called, a new request is made and recompensa is set, so the next
    /// Update adds the 100 coins.
    /// </summary>
    public void verVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            reproducirVideo = true;
            rewardBasedVideo.Show();
        }
        else
        {
            UnityManager.GetActiveUnityManager.ForcePub();
            RequestRewardedVideo();
            recompensa = true;
        }
    }

    public void goBack()
    {
        UnityManager.GetActiveUnityManager.LoadSceneMute("SelectionMode");
    }

    /// <summary>
    /// Leaving the scene, by goBack or goGo, destroys this controller; removing the handlers here
    /// stops the shared static ad from firing into it.
    /// </summary>
    void OnDestroy()
    {
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded_v;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad_v;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened_v;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted_v;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded_v;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed_v;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication_v;
    }

    /// <summary>
    /// Maps kartActual 1 to 5 onto GlobalVars.cocheElegido 0 to 4, the colour index used in the
    /// race; a locked kart does nothing, and any other value falls back to kart 1.
    /// </summary>
    public void goGo()
    {
        switch (kartActual)
        {
            case 1:
                GlobalVars.cocheElegido = 0;
                loading.SetActive(true);
                StartCoroutine(avanzo());
                break;
            case 2:
                if (!kart2block)
                {
                    GlobalVars.cocheElegido = 1;
                    loading.SetActive(true);
                    StartCoroutine(avanzo());
                }
                break;
            case 3:
                if (!kart3block)
                {
                    GlobalVars.cocheElegido = 2;
                    loading.SetActive(true);
                    StartCoroutine(avanzo());
                }
                break;
            case 4:
                if (!kart4block)
                {
                    GlobalVars.cocheElegido = 3;
                    loading.SetActive(true);
                    StartCoroutine(avanzo());
                }
                break;
            case 5:
                if (!kart5block)
                {
                    GlobalVars.cocheElegido = 4;
                    loading.SetActive(true);
                    StartCoroutine(avanzo());
                }
                break;
            default:
                GlobalVars.cocheElegido = 0;
                loading.SetActive(true);
                StartCoroutine(avanzo());
                break;
        }
    }

    /// <summary>
    /// Keeps the loading panel up for four seconds before loading the Game scene.
    /// </summary>
    IEnumerator avanzo()
    {
        yield return new WaitForSeconds(4);
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Moving left from kart 1 wraps to 5, and goDer wraps from 5 back to 1; both redraw through
    /// loadkart.
    /// </summary>
    public void goIzq()
    {
        if (kartActual > 1)
        {
            kartActual--;
        }
        else
        {
            kartActual = 5;
        }
        loadkart();
    }

    public void goDer()
    {
        if (kartActual < 5)
        {
            kartActual++;
        }
        else
        {
            kartActual = 1;
        }
        loadkart();
    }

    /// <summary>
    /// Opens the confirm window only for a locked kart, with every kart priced at 1000; kart 1 and
    /// unlocked karts do nothing.
    /// </summary>
    public void gokart()
    {
        switch (kartActual)
        {
            case 1:
                break;
            case 2:
                if (kart2block)
                {
                    unlockEmer.SetActive(true);
                    ventana1.SetActive(true);
                    ventana2.SetActive(false);
                    ventanaVideo.SetActive(false);
                    precio = 1000;
                }
                break;
            case 3:
                if (kart3block)
                {
                    unlockEmer.SetActive(true);
                    ventana1.SetActive(true);
                    ventana2.SetActive(false);
                    ventanaVideo.SetActive(false);
                    precio = 1000;
                }
                break;
            case 4:
                if (kart4block)
                {
                    unlockEmer.SetActive(true);
                    ventana1.SetActive(true);
                    ventana2.SetActive(false);
                    ventanaVideo.SetActive(false);
                    precio = 1000;
                }
                break;
            case 5:
                if (kart5block)
                {
                    unlockEmer.SetActive(true);
                    ventana1.SetActive(true);
                    ventana2.SetActive(false);
                    ventanaVideo.SetActive(false);
                    precio = 1000;
                }
                break;
        }
    }

    /// <summary>
    /// Subtracts precio from the money, refreshes the label and closes the popups. The single Save
    /// also flushes the kart block value the caller set just before. loadkart then hides the
    /// padlock because that block flag is already cleared.
    /// </summary>
    private void pagarTaxi()
    {
        moneyActual = moneyActual - precio;
        PlayerPrefs.SetInt("moneyTotal", moneyActual);
        PlayerPrefs.Save();
        money.text = moneyActual + "$";
        unlockEmer.SetActive(false);
        ventana1.SetActive(false);
        ventana2.SetActive(false);
        loadkart();
    }

    /// <summary>
    /// With enough money the kart is unlocked and paid for: a price of 1000 needs moneyActual of at
    /// least 1000, and exactly 1000 leaves 0. Otherwise the video offer is shown. Kart 1 has no
    /// case, so pressing confirm there does nothing.
    /// </summary>
    public void doYes()
    {
        switch (kartActual)
        {

            case 2:
                if (moneyActual >= precio)
                {
                    kart2block = false;
                    PlayerPrefs.SetInt("kart2block", 1);
                    pagarTaxi();
                }
                else
                {
                    MostrarEmergenteVideo();
                }
                break;
            case 3:
                if (moneyActual >= precio)
                {
                    kart3block = false;
                    PlayerPrefs.SetInt("kart3block", 1);
                    pagarTaxi();
                }
                else
                {
                    MostrarEmergenteVideo();
                }
                break;
            case 4:
                if (moneyActual >= precio)
                {
                    kart4block = false;
                    PlayerPrefs.SetInt("kart4block", 1);
                    pagarTaxi();
                }
                else
                {
                    MostrarEmergenteVideo();
                }
                break;
            case 5:
                if (moneyActual >= precio)
                {
                    kart5block = false;
                    PlayerPrefs.SetInt("kart5block", 1);
                    pagarTaxi();
                }
                else
                {
                    MostrarEmergenteVideo();
                }
                break;
        }
    }

    /// <summary>
    /// While a video is playing, or with no network, ventana2 is shown; otherwise the video window
    /// opens whether or not an ad has loaded, and verVideo handles the not-loaded case.
    /// </summary>
    private void MostrarEmergenteVideo()
    {
        unlockEmer.SetActive(true);
        ventana1.SetActive(false);

        if (!reproducirVideo)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (rewardBasedVideo.IsLoaded())
                {
                    if (!ventanaVideo.activeSelf)
                    {
                        unlockEmer.SetActive(true);
                        ventana1.SetActive(false);
                        ventanaVideo.SetActive(true);
                    }
                }
                else
                {
                    unlockEmer.SetActive(true);
                    ventana1.SetActive(false);
                    ventanaVideo.SetActive(true);
                }
            }
            else
            {
                ventana2.SetActive(true);
            }    
        }
        else
        {
            ventana2.SetActive(true);
        }
    }

    /// <summary>
    /// doNo and doOk close the same popups; ventanaVideo is not changed here.
    /// </summary>
    public void doNo()
    {
        unlockEmer.SetActive(false);
        ventana1.SetActive(false);
        ventana2.SetActive(false);
    }

    public void doOk()
    {
        unlockEmer.SetActive(false);
        ventana1.SetActive(false);
        ventana2.SetActive(false);
    }

    /// <summary>
    /// This is static so it can be called without an instance, but it uses the static
    /// rewardBasedVideo, so Start has to have assigned it first.
    /// </summary>
    public static void RequestRewardedVideo()
    {
        requestv = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(requestv, adUnitVideo);
    }

    //public EVENTOS

    public void HandleRewardBasedVideoLoaded_v(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
        Debug.Log("VideoCargado");
    }

    /// <summary>
    /// Every load failure triggers a new request at once, so repeated failures keep sending
    /// requests.
    /// </summary>
    public void HandleRewardBasedVideoFailedToLoad_v(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
        RequestRewardedVideo();

        Debug.Log("FALLOCARGAR " + args.Message);
    }

    public void HandleRewardBasedVideoOpened_v(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted_v(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// The ad handlers do not touch the UI or PlayerPrefs; they only set flags that Update reads in
    /// a later frame.
    /// </summary>
    public void HandleRewardBasedVideoClosed_v(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
        cerrado = true;
    }

    /// <summary>
    /// The reward type and amount from the ad are only logged; Update always grants 100 coins.
    /// </summary>
    public void HandleRewardBasedVideoRewarded_v(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
        recompensa = true;
    }

    public void HandleRewardBasedVideoLeftApplication_v(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
}
