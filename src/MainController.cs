/*
 * Runs the game's screens and play loop, with Update switching on the state field between
 * tutorial, play, paused and result handlers. Awake finds the scene children by name, loads saved
 * settings, builds fixed pools of planets, items, fire stars and wastes, and creates the map
 * generators. During play, distance grows from worldSpeed and the current generator fills the
 * screen with pooled objects obtained through the GetAvailable methods, and every active object
 * gets its _Update call each frame. A wormhole suspends generation for a timed beam effect that
 * Invoke ends. Death leads to GoMenuEnd, which saves user data, reports to Google Play Games and
 * shows a banner ad, and from there the result buttons switch panels or start a new run through
 * GoPlayState.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using DG.Tweening;
using System.Collections.Generic;
using System;

public class MainController : MonoBehaviour {
    /// <summary>
    /// Play area size in world units. TOP and BOTTOM are half of HEIGHT, so 12.8 gives 6.4 and
    /// -6.4, and Awake recomputes them in case HEIGHT was changed before it ran.
    /// </summary>
    public static float WIDTH = 8;
    public static float HEIGHT = 12.8f;
    public static float TOP = HEIGHT/2;
    public static float BOTTOM = -HEIGHT/2;

    /// <summary>
    /// Bounds of the scroll speed. UpdatePlay derives worldSpeed from distance and clamps it to
    /// MAX_WORLD_SPEED.
    /// </summary>
    public const float INIT_WORLD_SPEED = 1.5f;
    public const float MAX_WORLD_SPEED = 4.5f;

    public const float MAX_CONTROL_SPEED = 3.0f;
    /// <summary>
    /// Distance at which speed reaches its cap: 1.5 + 3 * 1500 / 1500 = 4.5. Halfway, at 750 km,
    /// the speed is 3.0.
    /// </summary>
    public const float PLAY_DISTANCE_MAX = 1500;

    /// <summary>
    /// Seconds the magnet lasts. SetMagnet(true) loads this into magnetRemainTime, and UpdatePlay
    /// counts it down.
    /// </summary>
    const int MAGNET_DURATION = 7;
    public const int SHIELD_DURATION = 6;
    public const int SHIELD_DURATION2 = 2;
    public const int SHIP_CHANGE_DURATION = 4;

    /// <summary>
    /// Values of state that Update dispatches on. The field starts at 0, which matches no case, so
    /// Update does nothing until Start calls GoTutorial.
    /// </summary>
    const int STATE_PLAY = 2;
    const int STATE_MENU_END = 3;
    const int STATE_PAUSED = 4;
    const int STATE_TUTORIAL = 5;

    /// <summary>
    /// Order in which UpdateGen picks generators, where 1, 2 and 3 select mapGen1, mapGen2 and
    /// mapGen3. GoPlayState starts a run on mapGen1 with distIndex 0, so the first switch reads
    /// index 1. After index 10 it wraps back to index 0.
    /// </summary>
    private int[] map_id_list = new int[]{1,2,1,2,1,2,1,2,1,2,1};

    /// <summary>
    /// Pool sizes. Once every object of a kind is active, its GetAvailable method returns null.
    /// </summary>
    const int PLANET_COUNT = 10;
    const int ITEM_COUNT = 40;
    const int FIRESTAR_COUNT = 12;
    const int WASTE_COUNT = 20;

    private BannerView bannerView;

    /// <summary>
    /// tapCount and itemCollectedCount are reset at the start of each run. playCount is kept in
    /// PlayerPrefs under "PLAY_COUNT" and decides when ads appear and when the play-count
    /// achievement is reported.
    /// </summary>
    [HideInInspector]
    public int tapCount, itemCollectedCount, playCount;

    /// <summary>
    /// Static and assigned outside this class. Awake reparents it and uses its alpha child only
    /// when it is set, and the wormhole fade is skipped without it.
    /// </summary>
    public static GameObject bgPanel;
    private tk2dSprite bgAlphaSprite;

    private GameObject objPanel;
    private GameObject shipObj;
    private tk2dSpriteAnimator crashAnim;
    private tk2dTextMesh scoreText;

    private GameObject iguiPanel;
    private GameObject pausePanel;
    private GameObject maxSprite;

    private GameObject resultPanel;
    private GameObject resultMainPanel;
    private GameObject resultOptionPanel;
    private GameObject resultCreditPanel;
    private GameObject resultExitPanel;
    private GameObject tutorialPanel;

    private GameObject resultNewScore;

    private GameObject achButton;
    private GameObject gpButton;
    private GameObject leaderButton;
    private GameObject noAdsButton;

    public GameObject tutorialPanelPrefab;

    private ToggleButtonHandler vibrateHandler;
    private ToggleButtonHandler soundHandler;
    private tk2dTextMesh scoreText_r, maxScoreText_r, starText_r;
    private tk2dSprite rankSprite;

    [HideInInspector]
    public AudioManager audioMgr;

    public static AudioSource bgAudioSource ;

    private bool isOption;
    private bool isCredit;

    private bool isVibrateOn;
    private bool isSoundOn;

    private Ship ship;

    [HideInInspector]
    public Planet[] planets;
    [HideInInspector]
    public Item[] items;
    [HideInInspector]
    public FireStar[] firestars;

    [HideInInspector]
    public Waste[] wastes;

    /// <summary>
    /// Beam objects created by OnWormhole, moved by UpdateWormhole and destroyed in EndWormhole.
    /// </summary>
    private List<GameObject> beamList;

    private BgStar[] bgstars;

    [HideInInspector]
    public Blackhole blackhole;
    [HideInInspector]
    public Wormhole wormhole;

    int state;

    public GameObject planetInst;
    public GameObject itemInst;
    public GameObject firestarInst;
    public GameObject wasteInst;
    public GameObject blackholeInst;
    public GameObject wormholeInst;
    public GameObject beamInst;

    private float bgObjSpeedX;
    private float bgObjSpeedY = -1.0f;
    [HideInInspector]
    public float worldSpeed;
    /// <summary>
    /// Run score in km. It advances at twice worldSpeed per second, or ten times worldSpeed while a
    /// wormhole is being passed.
    /// </summary>
    [HideInInspector]
    public float distance;
    /// <summary>
    /// Truncated distance used for the HUD and the results. GoMenuEnd reads it, so OnMenuButton
    /// zeroes it first.
    /// </summary>
    private int distanceInt;
    /// <summary>
    /// Stars gathered this run through AddEnergy. GoMenuEnd hands them to User.UpdatePlayData.
    /// </summary>
    private int newStars;
    [HideInInspector]
    public float playTime;

    int lastDistance;

    /// <summary>
    /// Seconds of magnet left. -1 means off, and IsMagnetMode treats any value of 0 or more as on.
    /// </summary>
    float magnetRemainTime;

    public static MainController Instance;

    /// <summary>
    /// Seconds from entering a wormhole until Invoke calls EndWormhole.
    /// </summary>
    float wormholeDuration = 3.0f;

    bool isTutorialRead;

    private MapGen mapGen;
    private MapGen1 mapGen1;
    private MapGen2 mapGen2;
    private MapGen3 mapGen3;

    int genMode = 1;

    int distIndex = 0;

    public bool isWormholePassing;

    /// <summary>
    /// Downward beam speed in world units per second during a wormhole.
    /// </summary>
    float beamSpeed = -40.0f;

    /// <summary>
    /// Lookups use Transform.Find with exact child names, so a renamed child leaves Find returning
    /// null and the following .gameObject throws. User data must load before the no-ads button
    /// reads IsAdsRemoved, and objPanel must be found before the Init methods parent the pooled
    /// objects to it.
    /// </summary>
    void Awake()
    {
        TOP = HEIGHT / 2;
        BOTTOM = -HEIGHT / 2;

        Instance = this;

        User.Instance.LoadData();

        // Makes Google Play Games the active Social platform, which the Social calls in the
        // leaderboard, achievement and login code rely on.
        if (GameConfig.useGA)
        {
            GooglePlayGames.PlayGamesPlatform.Activate();
        }

        if (bgPanel)
        {
            bgPanel.transform.parent = transform;
            // Overlay whose alpha OnWormhole fades up and EndWormhole fades back down. It stays
            // hidden until then.
            bgAlphaSprite = bgPanel.transform.Find("alphaSprite").gameObject.GetComponent<tk2dSprite>();
            bgAlphaSprite.gameObject.SetActive(false);
        }

        objPanel = transform.Find("OBJ").gameObject;
        shipObj = objPanel.transform.Find("shipSprite").gameObject;
        crashAnim = objPanel.transform.Find("crashSprite").gameObject.GetComponent<tk2dSpriteAnimator>();

        ship = shipObj.GetComponent<Ship>();

        // The blackhole and wormhole fields wrap existing objects directly rather than
        // instantiating them. Each starts inactive, and UpdatePlay only updates it while it is
        // active.
        blackhole = blackholeInst.GetComponent<Blackhole>();
        blackhole.gameObject.SetActive(false);

        wormhole = wormholeInst.GetComponent<Wormhole>();
        wormhole.gameObject.SetActive(false);

        beamList = new List<GameObject>();

        iguiPanel = transform.Find("IGUI").gameObject;
        pausePanel = iguiPanel.transform.Find("PAUSE").gameObject;
        maxSprite = iguiPanel.transform.Find("maxSprite").gameObject;

        scoreText = iguiPanel.transform.Find("scoreValue").gameObject.GetComponent<tk2dTextMesh>();

        resultPanel = transform.Find("RESULT").gameObject;
        gpButton = resultPanel.transform.Find("gpButton").gameObject;
        achButton = resultPanel.transform.Find("achButton").gameObject;
        leaderButton = resultPanel.transform.Find("leaderButton").gameObject;
        noAdsButton = resultPanel.transform.Find("noAdsButton").gameObject;

        resultMainPanel = resultPanel.transform.Find("RESULT_MAIN").gameObject;
        scoreText_r = resultMainPanel.transform.Find("distanceValue").gameObject.GetComponent<tk2dTextMesh>();
        maxScoreText_r = resultMainPanel.transform.Find("maxDistanceValue").gameObject.GetComponent<tk2dTextMesh>();
        starText_r = resultMainPanel.transform.Find("starValue").gameObject.GetComponent<tk2dTextMesh>();
        resultNewScore = resultMainPanel.transform.Find("newScore").gameObject;
        rankSprite = resultMainPanel.transform.Find("rankSprite").gameObject.GetComponent<tk2dSprite>();
        
        resultOptionPanel = resultPanel.transform.Find("OPTION").gameObject;

        vibrateHandler = resultOptionPanel.transform.Find("vibrate_on").gameObject.GetComponent<ToggleButtonHandler>();
        soundHandler = resultOptionPanel.transform.Find("sound_on").gameObject.GetComponent<ToggleButtonHandler>();
        noAdsButton.SetActive(!User.Instance.IsAdsRemoved());
        
        resultCreditPanel = resultPanel.transform.Find("CREDIT").gameObject;
        resultExitPanel = resultPanel.transform.Find("EXIT").gameObject;

        audioMgr = gameObject.GetComponent<AudioManager>();

        // Each pool is built once. Objects are reused by toggling them active, never destroyed.
        InitPlanets();
        InitItems();
        InitFireStars();
        InitWastes();

        // A default of 1 means vibration and sound are on for a first launch.
        isVibrateOn = PlayerPrefs.GetInt("VIBRATE", 1) == 1;
        isSoundOn = PlayerPrefs.GetInt("SOUND", 1) == 1;
        playCount = PlayerPrefs.GetInt("PLAY_COUNT", 0);
        // Muting works through the global listener volume, so it silences every AudioSource, not
        // only the music.
        AudioListener.volume = isSoundOn ? 1 : 0;

        lastDistance = 0;

        // The generators live for the whole session, and GoPlayState calls Init on all three
        // before each run.
        mapGen1 = new MapGen1();
        mapGen2 = new MapGen2();
        mapGen3 = new MapGen3();

        // DOTween starts without recycling tweens, in safe mode, and logs errors only.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
    }

    void UpdateEnergy()
    {
    }

    /// <summary>
    /// The pool setup here and in the next three methods is the same: instantiate the prefab,
    /// parent it under objPanel, deactivate it and store it. An inactive object counts as free to
    /// the GetAvailable methods.
    /// </summary>
    void InitWastes()
    {
        wastes = new Waste[WASTE_COUNT];
        for (int i = 0; i < WASTE_COUNT; i++)
        {
            GameObject go = Instantiate(wasteInst) as GameObject;
            go.transform.parent = objPanel.transform;
            Waste wst = go.GetComponent<Waste>();
            wst.gameObject.SetActive(false);
            wastes[i] = wst;
        }
    }

    void InitPlanets()
    {
        planets = new Planet[PLANET_COUNT];
        for (int i=0; i<PLANET_COUNT; i++)
        {
            GameObject go = Instantiate(planetInst) as GameObject;
            go.transform.parent = objPanel.transform;
            Planet plan = go.GetComponent<Planet>();
            plan.gameObject.SetActive(false);
            planets[i] = plan;
        }
    }

    void InitFireStars()
    {
        firestars = new FireStar[FIRESTAR_COUNT];
        for (int i=0; i<FIRESTAR_COUNT; i++)
        {
            GameObject go = Instantiate(firestarInst) as GameObject;
            go.transform.parent = objPanel.transform;
            FireStar fst = go.GetComponent<FireStar>();
            fst.gameObject.SetActive(false);
            firestars[i] = fst;
        }
    }

    void InitItems()
    {
        items = new Item[ITEM_COUNT];
        for (int i=0; i<ITEM_COUNT; i++)
        {
            GameObject go = Instantiate(itemInst) as GameObject;
            go.transform.parent = objPanel.transform;
            // Items start at the top edge, so a freshly activated item begins above the play area
            // unless the code that spawns it moves it.
            go.transform.localPosition = new Vector3(0, TOP, 0);
            Item item = go.GetComponent<Item>();
            item.gameObject.SetActive(false);
            items[i] = item;
        }
    }

    void InitBgStars()
    {

    }

    void Start()
    {
        GoTutorial();
    }

    void Update()
    {
        switch (state)
        {
            case STATE_TUTORIAL:
                UpdateTutorial();
                break;
            
            case STATE_PLAY:
                UpdatePlay();
                break;

            case STATE_MENU_END:
                UpdateMenuEnd();
                break;

            case STATE_PAUSED:
                UpdatePaused();
                break;

            
        }

        // gc runs on every 30th frame, for example frames 30, 60 and 90.
        if (Time.frameCount % 30 == 0)
        {
            gc();
        }

    }

    /// <summary>
    /// Instantiates the tutorial overlay and hides the HUD, results and ship. The ship becomes
    /// visible only when CloseTutorial runs.
    /// </summary>
    void GoTutorial()
    {
        state = STATE_TUTORIAL;
        LoadTutorial();

        objPanel.SetActive(true);
        iguiPanel.SetActive(false);
        resultPanel.SetActive(false);
        maxSprite.SetActive(false);
        pausePanel.SetActive(false);
        ship.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets everything for a new run. Deactivating every pooled object frees the whole pool for
    /// the generators, and the speed, distance, magnet and wormhole flags go back to their starting
    /// values.
    /// </summary>
    void GoPlayState()
    {
        state = STATE_PLAY;
        objPanel.SetActive(true);
        iguiPanel.SetActive(true);
        resultPanel.SetActive(false);
        maxSprite.SetActive(false);
        pausePanel.SetActive(false);

        ship.InitPlay();
        crashAnim.gameObject.SetActive(false);
        crashAnim.Stop();
        foreach (Planet planet in planets)
        {
            planet.gameObject.SetActive(false);
        }
        foreach (FireStar firestar in firestars)
        {
            firestar.gameObject.SetActive(false);
        }
        foreach (Item item in items)
        {
            item.gameObject.SetActive(false);
        }
        foreach (Waste wst in wastes)
        {
            wst.gameObject.SetActive(false);
        }

        blackhole.gameObject.SetActive(false);
        wormhole.gameObject.SetActive(false);

        distance = 0.0f;
        playTime = 0.0f;
        newStars = 0;
        isWormholePassing = false;
        // -1 marks the magnet as off, so the countdown in UpdatePlay stays idle.
        magnetRemainTime = -1;
        worldSpeed = INIT_WORLD_SPEED;
        scoreText.text = string.Format("{0}km", (int)distance);

        genMode = 1;
        mapGen1.Init();
        mapGen2.Init();
        mapGen3.Init();
        // Every run begins with mapGen1, whatever generator the previous run ended on.
        mapGen = mapGen1;
        mapGen.Start();

        tapCount = 0;
        itemCollectedCount = 0;

        distIndex = 0;

        // The banner shown on the results screen is hidden during play.
        HideAds();

        gc();
    }

    /// <summary>
    /// When the current generator reports it is done, advances distIndex through map_id_list, picks
    /// and starts the matching generator, then calls Generate on every frame, including the frame
    /// of a switch. For example, distIndex 10 becomes 11, which is not below the list's length of
    /// 11, so it wraps to 0 and genMode becomes 1.
    /// </summary>
    void UpdateGen()
    {
        if (mapGen.IsDone())
        {
            distIndex++;
            if (distIndex >= map_id_list.Length)
            {
                distIndex = 0;
            }

            genMode = map_id_list[distIndex];

            // A genMode outside 1 to 3 keeps the previous generator and simply restarts it.
            if (genMode == 1)
            {
                mapGen = mapGen1;
            }
            else if (genMode == 2)
            {
                mapGen = mapGen2;
            }
            else if (genMode == 3)
            {
                mapGen = mapGen3;
            }
            Util.d("genmode " + genMode);
            mapGen.Start();
        }

        mapGen.Generate();
    }

    void CloseTutorial()
    {
        Destroy(tutorialPanel);
        ship.gameObject.SetActive(true);
    }

    /// <summary>
    /// The first tap starts the run. GoPlayState runs before CloseTutorial, so the ship is reset
    /// through InitPlay before it is shown.
    /// </summary>
    void UpdateTutorial()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GoPlayState();
            CloseTutorial();
        }
    }

    /// <summary>
    /// Escape pauses and skips the rest of the frame. The ship updates first. While it is dead,
    /// distance, speed and generation stop and the game waits for the death animation before
    /// showing results. The pooled objects still update below in both cases.
    /// </summary>
    void UpdatePlay()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoPaused();
            return;
        }

        ship._Update();

        if (ship.IsDead())
        {
            if (ship.IsDeadAnimEnd())
            {
                GoMenuEnd(false);
            }
        }
        else
        {
            if (!isWormholePassing)
            {
                // At the starting worldSpeed of 1.5 this adds 3 km per second, and 15 km per
                // second inside a wormhole.
                distance += Time.deltaTime * worldSpeed * 2;
            }
            else
            {
                distance += Time.deltaTime * worldSpeed  * 10;
            }

            // Places the best-distance marker at the ship's y plus the km still left to reach the
            // best. For example, a best of 100, a distance of 95 and a ship y of -4 put the marker
            // at 1, inside the screen. It is shown only once the best is at least 10.
            int max_dist = User.Instance.GetMaxDistance();
            if (max_dist >= 10)
            {
                float remain = max_dist - distance;
                float max_mark = ship.gameObject.transform.localPosition.y + remain;
                if (max_mark < TOP && max_mark > BOTTOM)
                {
                    maxSprite.transform.localPosition = new Vector3(0, max_mark, 0);
                    maxSprite.SetActive(true);
                }
                else
                {
                    maxSprite.SetActive(false);
                }
            }
            else
            {
                maxSprite.SetActive(false);
            }

            distanceInt = (int)distance;

            scoreText.text = string.Format("{0}km", distanceInt);

            playTime += Time.deltaTime;

            // A value of -1 fails the check, so the countdown runs only while the magnet is on.
            // Crossing 0 calls SetMagnet(false), which sets it back to -1.
            if (magnetRemainTime > 0)
            {
                magnetRemainTime -= Time.deltaTime;
                if (magnetRemainTime <= 0)
                {
                    SetMagnet(false);
                }
            }

            // A wormhole replaces map generation until EndWormhole clears the flag.
            if (isWormholePassing)
            {
                UpdateWormhole();
            }
            else
            {
                UpdateGen();
            }

            // Speed follows distance rather than time. At 300 km it is 1.5 + 3 * 300 / 1500 = 2.1,
            // and from 1500 km on it stays at 4.5.
            if (worldSpeed > MAX_WORLD_SPEED)
            {
                worldSpeed = MAX_WORLD_SPEED;
            }
            else
            {
                worldSpeed = INIT_WORLD_SPEED + 3 * distance / PLAY_DISTANCE_MAX;
                if (worldSpeed > MAX_WORLD_SPEED)
                {
                    worldSpeed = MAX_WORLD_SPEED;
                }
            }
        }

        foreach (Planet planet in planets)
        {
            if (planet.gameObject.activeSelf)
            {
                planet._Update();
            }
        }

        if (blackhole.gameObject.activeSelf)
        {
            blackhole._Update();
        }

        if (wormhole.gameObject.activeSelf)
        {
            wormhole._Update();
        }

        foreach (FireStar firestar in firestars)
        {
            if (firestar.gameObject.activeSelf)
            {
                firestar._Update();
            }
        }

        foreach (Item item in items)
        {
            if (item.gameObject.activeSelf)
            {
                item._Update();
            }
        }

        foreach (Waste wst in wastes)
        {
            if (wst.gameObject.activeSelf)
            {
                wst._Update();
            }
        }

        UpdateBgObjs();

    }


    void UpdateBgObjs()
    {
    }

    /// <summary>
    /// Changing the state stops UpdatePlay from running. The music is paused only when sound is on,
    /// matching the resume paths that call Play under the same check.
    /// </summary>
    void GoPaused()
    {
        state = STATE_PAUSED;
        if (isSoundOn)
        {
            bgAudioSource.Pause();
        }
        pausePanel.SetActive(true);
        ship.Pause(true);
    }

    void UpdatePaused()
    {
    }

    /// <summary>
    /// fromPause is true when the run is abandoned from the pause menu. That skips the play count,
    /// score reports, rank event and result logging, but the user data is still updated and saved.
    /// </summary>
    void GoMenuEnd(bool fromPause)
    {
        state = STATE_MENU_END;
        objPanel.SetActive(false);
        iguiPanel.SetActive(false);
        resultPanel.SetActive(true);

        isOption = false;
        isCredit = false;

        resultMainPanel.SetActive(true);
        resultOptionPanel.SetActive(false);
        resultCreditPanel.SetActive(false);

        resultExitPanel.SetActive(false);

        if (tutorialPanel)
        {
            Destroy(tutorialPanel);
        }

        achButton.SetActive(false);
        leaderButton.SetActive(false);

        crashAnim.gameObject.SetActive(false);
        crashAnim.Stop();

        lastDistance = distanceInt;
        scoreText_r.text = string.Format("{0}km", distanceInt);

        // The rank is read before and after UpdatePlayData so a rank-up can be detected, and the
        // data is saved only after the update.
        int prevRank = User.Instance.GetRank();
        User.Instance.UpdatePlayData(newStars);
        int nowRank = User.Instance.GetRank();
        User.Instance.SaveData();

        int mx = User.Instance.GetMaxDistance();
        // The new-score badge appears when this run's distance equals the stored maximum after the
        // update, and never for 0 km.
        if (distanceInt == mx && distanceInt > 0)
        {
            resultNewScore.SetActive(true);
        }
        else
        {
            resultNewScore.SetActive(false);
        }

        maxScoreText_r.text = string.Format("{0}km", mx);
        starText_r.text = string.Format("{0}", User.Instance.GetStarCount());


        // The sprite name comes from the rank, so rank 3 selects "rank_03".
        rankSprite.SetSprite(string.Format("rank_0{0}", User.Instance.GetRank()));

        Debug.Log("max distance " + mx);

        if (!fromPause)
        {
            playCount++;
            PlayerPrefs.SetInt("PLAY_COUNT", playCount);
        }

        // Scores and achievements are reported only for finished runs while signed in. Each
        // DistAchievement call unlocks one threshold, so a 1200 km run reports 1000, 500, 300 and
        // 100.
        if (!fromPause && GameConfig.useGA && Authenticated)
        {
            Social.ReportScore(distanceInt, "LEADERBOARD_ID", delegate(bool success) { });

            DistAchievement(3000, "ACHIEVEMENT_ID_DIST_3000");
            DistAchievement(2500, "ACHIEVEMENT_ID_DIST_2500");
            DistAchievement(2000, "ACHIEVEMENT_ID_DIST_2000");
            DistAchievement(1500, "ACHIEVEMENT_ID_DIST_1500");
            DistAchievement(1000, "ACHIEVEMENT_ID_DIST_1000");
            DistAchievement(500, "ACHIEVEMENT_ID_DIST_500");
            DistAchievement(300, "ACHIEVEMENT_ID_DIST_300");
            DistAchievement(100, "ACHIEVEMENT_ID_DIST_100");

            if (playCount >= 20)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_PLAY_COUNT", 100, delegate(bool success) { });
            }

            if (prevRank != nowRank && nowRank > 0)
            {
                // ACH_RANKS is indexed by the new rank, so it needs an entry for every rank that
                // GetRank can return.
                Social.ReportProgress(GameConfig.ACH_RANKS[nowRank], 100, delegate(bool success) { });
            }
        }

        if (!fromPause && prevRank != nowRank && nowRank > 0)
        {
            Util.LogEvent(string.Format("rankup {0}", nowRank));
        }

        if (!fromPause && AndroidHub.Instance)
        {
            AndroidHub.Instance.LogEvent_Result(distanceInt.ToString(), newStars.ToString());
        }

        if (!User.Instance.IsAdsRemoved())
        {
            ShowAds();
        }

        gc();
    }

    /// <summary>
    /// On the results screen, Escape leaves the options panel if it is open, and otherwise shows
    /// the exit confirmation.
    /// </summary>
    void UpdateMenuEnd()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isOption)
            {
                OnOptionBackButton();
                return;
            }

            Util.d("escape...");
            resultExitPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Linear scan that returns the first inactive pooled item, or null when all ITEM_COUNT items
    /// are in use, so callers must handle null. The three methods below follow the same rule for
    /// their pools.
    /// </summary>
    public Item GetAvailableItem()
    {
        foreach (Item item in items)
        {
            if (item.gameObject.activeSelf == false)
            {
                return item;
            }
        }
        return null;
    }

    public Planet GetAvailablePlanet()
    {
        foreach (Planet planet in planets)
        {
            if (planet.gameObject.activeSelf == false)
            {
                return planet;
            }
        }
        return null;
    }

    public FireStar GetAvailableFireStar()
    {
        foreach (FireStar firestar in firestars)
        {
            if (firestar.gameObject.activeSelf == false)
            {
                return firestar;
            }
        }
        return null;
    }

    public Waste GetAvailableWaste()
    {
        foreach (Waste wst in wastes)
        {
            if (wst.gameObject.activeSelf == false)
            {
                return wst;
            }
        }
        return null;
    }

    /// <summary>
    /// Ignored once the ship is dead, so the death animation always leads to the results.
    /// </summary>
    public void OnPauseButton()
    {
        if (ship.IsDead())
        {
            return;
        }
        
        GoPaused();
    }

    /// <summary>
    /// Returns to play without resetting anything, so the run continues from where GoPaused left
    /// it.
    /// </summary>
    public void OnResumeButton()
    {
        state = STATE_PLAY;
        if (isSoundOn)
        {
            bgAudioSource.Play();
        }
        pausePanel.SetActive(false);
        ship.Pause(false);
    }

    /// <summary>
    /// Zeroes the distance first, so GoMenuEnd records 0 km for the abandoned run. The ship is
    /// unpaused and the music resumed before the results appear.
    /// </summary>
    public void OnMenuButton()
    {
        distance = 0.0f;
        distanceInt = 0;
        ship.Pause(false);
        if (isSoundOn)
        {
            bgAudioSource.Play();
        }
        GoMenuEnd(true);
    }

    public void OnPlayButton()
    {
        GoPlayState();
    }

    /// <summary>
    /// Syncs the toggle visuals with the current settings each time the options panel opens.
    /// </summary>
    public void OnOptionButton()
    {
        isOption = true;

        resultMainPanel.SetActive(false);
        resultOptionPanel.SetActive(true);
        resultCreditPanel.SetActive(false);

        vibrateHandler.SetValue(isVibrateOn);
        soundHandler.SetValue(isSoundOn);
    }

    public void OnExitYesButton()
    {
        Util.d("OnExitYesButton");
        Application.Quit();
    }

    public void OnExitNoButton()
    {
        resultExitPanel.SetActive(false);
    }

    /// <summary>
    /// Guarded so that a second wormhole contact is ignored. It clears every pooled object, with
    /// items going through their Deactivate method, spawns 20 beams across the full width and twice
    /// the screen height, fades the overlay to opaque black in 0.5 s, and schedules EndWormhole.
    /// </summary>
    public void OnWormhole()
    {
        if (isWormholePassing)
        {
            return;
        }
        isWormholePassing = true;

        foreach (Planet planet in planets)
        {
            planet.gameObject.SetActive(false);
        }
        foreach (FireStar firestar in firestars)
        {
            firestar.gameObject.SetActive(false);
        }
        foreach (Item item in items)
        {
            item.Deactivate();
        }
        foreach (Waste wst in wastes)
        {
            wst.gameObject.SetActive(false);
        }

        blackhole.gameObject.SetActive(false);
        wormhole.gameObject.SetActive(false);

        for (int i = 0; i < 20; i++)
        {
            GameObject go = Instantiate(beamInst) as GameObject;

            // The integer overload of Random.Range excludes its upper bound, so sprite indexes run
            // from 0 to 4.
            go.GetComponent<tk2dSprite>().SetSprite(string.Format("wormhole_fx_0{0}",UnityEngine.Random.Range(0,5)));

            go.transform.parent = objPanel.transform;

            float bx = UnityEngine.Random.Range(-WIDTH * 0.5f, WIDTH * 0.5f);
            float by = UnityEngine.Random.Range(-HEIGHT * 1.0f, HEIGHT * 1.0f);
            go.transform.localPosition = new Vector3(bx, by, 0);
            beamList.Add(go);
        }

        if (bgAlphaSprite)
        {
            bgAlphaSprite.gameObject.SetActive(true);
            bgAlphaSprite.color = new Color(0, 0, 0, 0);

            DOTween.To(() => bgAlphaSprite.color, x => bgAlphaSprite.color = x, new Color(0,0,0,1), .5f);
        }

        ship.ShakeStart();

        Invoke("EndWormhole", wormholeDuration);
    }
    /// <summary>
    /// Moves beams down at beamSpeed and wraps any beam below -HEIGHT to +HEIGHT. For example, a
    /// beam at -12.9 jumps to 12.8 and then moves 40 * deltaTime further down.
    /// </summary>
    void UpdateWormhole()
    {
        foreach (GameObject go in beamList)
        {
            float beamY = go.transform.position.y;
            if (beamY < -HEIGHT * 1.0f)
            {
                beamY = HEIGHT * 1.0f;
            }

            beamY += Time.deltaTime * beamSpeed;
            go.transform.position = new Vector3(go.transform.position.x, beamY, go.transform.position.z);
        }
    }

    /// <summary>
    /// Destroys the beams and fades the overlay back to transparent, hiding it only when the tween
    /// completes. Generation resumes on the next UpdatePlay frame.
    /// </summary>
    void EndWormhole()
    {
        isWormholePassing = false;
        foreach (GameObject go in beamList)
        {
            Destroy(go);
        }
        beamList.Clear();

        if (bgAlphaSprite)
        {
            DOTween.To(() => bgAlphaSprite.color, x => bgAlphaSprite.color = x, new Color(0, 0, 0, 0), .5f).OnComplete(hideBgAlpha);
        }
        
        ship.ShakeEnd();
    }

    void hideBgAlpha()
    {
        bgAlphaSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignored if the ship is already dead or is changing ship. The crash animation plays at the
    /// ship's position only when it is not already showing, and CrashAnimCompleted hides it again.
    /// </summary>
    public void OnShipDead(int code)
    {
        if (ship.IsDead())
        {
            return;
        }

        if (ship.IsShipChange())
        {
            return;
        }

        PlaySound(AudioManager.Instance.collide);

        ship.SetDead(code);
        Vibrate();

        SetShield(false);
        SetMagnet(false);

        if (!crashAnim.gameObject.activeSelf)
        {
            crashAnim.gameObject.SetActive(true);

            crashAnim.gameObject.transform.position = ship.gameObject.transform.position;

            crashAnim.AnimationCompleted = CrashAnimCompleted;
            crashAnim.PlayFrom(0);
        }
    }

    /// <summary>
    /// The toggle is saved at once under "VIBRATE", and Vibrate reads it.
    /// </summary>
    public void OnVibrateButton()
    {
        isVibrateOn = !isVibrateOn;
        PlayerPrefs.SetInt("VIBRATE", isVibrateOn ? 1 : 0);
        vibrateHandler.SetValue(isVibrateOn);

        Debug.Log("OnVibrateButton" + isVibrateOn);
    }

    /// <summary>
    /// Saved under "SOUND". Along with muting the listener, it starts or stops the background
    /// music.
    /// </summary>
    public void OnSoundButton()
    {
        isSoundOn = !isSoundOn;
        PlayerPrefs.SetInt("SOUND", isSoundOn ? 1 : 0);
        soundHandler.SetValue(isSoundOn);
        AudioListener.volume = isSoundOn ? 1 : 0;

        if (isSoundOn)
        {
            bgAudioSource.Play();
        }
        else
        {
            bgAudioSource.Stop();
        }
    }

    /// <summary>
    /// Returns to the main result panel and clears the flag that UpdateMenuEnd checks for Escape.
    /// </summary>
    public void OnOptionBackButton()
    {
        isOption = false;

        resultMainPanel.SetActive(true);
        resultOptionPanel.SetActive(false);
    }
    
    public void OnHomeButton()
    {
        isOption = false;
    }

    public void OnCreditButton()
    {
        isOption = false;
        isCredit = true;

        resultMainPanel.SetActive(false);
        resultOptionPanel.SetActive(false);
        resultCreditPanel.SetActive(true);
    }

    /// <summary>
    /// Returns to the options panel, so Escape then leads back to the main panel.
    /// </summary>
    public void OnCreditBackButton()
    {
        isOption = true;
        isCredit = false;

        resultMainPanel.SetActive(false);
        resultOptionPanel.SetActive(true);
        resultCreditPanel.SetActive(false);
    }

    /// <summary>
    /// Parents the tutorial overlay under this object, keeping its x and y and setting z to 0.
    /// </summary>
    void LoadTutorial()
    {
        tutorialPanel = Instantiate(tutorialPanelPrefab) as GameObject;
        tutorialPanel.transform.parent = gameObject.transform;
        tutorialPanel.transform.localPosition = new Vector3(tutorialPanel.transform.localPosition.x, tutorialPanel.transform.localPosition.y, 0);
    }


    /// <summary>
    /// The cast requires Social.Active to be the Play Games platform, which the useGA and
    /// Authenticated check is meant to ensure.
    /// </summary>
    public void OnLeaderboardButton()
    {
        if (GameConfig.useGA && Authenticated)
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID");
        }
    }
    public void OnAchievementButton()
    {
        if (GameConfig.useGA && Authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// When signed in, toggles the visibility of the achievement and leaderboard buttons. Otherwise
    /// it hides the login button while Authenticate runs and shows it again on success or failure,
    /// storing "GP" = 1 in PlayerPrefs on success.
    /// </summary>
    public void OnGoogleLoginButton()
    {
        Debug.Log("OnGoogleLoginButton " + Authenticated);
        if (Authenticated)
        {
            achButton.SetActive(!achButton.activeSelf);
            leaderButton.SetActive(!leaderButton.activeSelf);
        }
        else
        {
            gpButton.SetActive(false);
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("login success");
                    achButton.SetActive(!achButton.activeSelf);
                    leaderButton.SetActive(!leaderButton.activeSelf);
                    PlayerPrefs.SetInt("GP", 1);
                }
                else
                {
                    Debug.Log("login fail");
                }
                gpButton.SetActive(true);
            });
        }
    }

    /// <summary>
    /// Logs the link event before opening the page in the system browser.
    /// </summary>
    public void OnIAG()
    {
        Util.LogEvent(string.Format("url {0}", "http://developer.example"));
        Application.OpenURL("http://developer.example");
    }

    public void OnCrevice()
    {
        Util.LogEvent(string.Format("url {0}", "https://play.google.com/store/apps/details?id=com.belmetix.crevicehero"));
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.belmetix.crevicehero");
    }

    public void OnFbButton()
    {
        Application.OpenURL("https://www.facebook.com/pages/example-page");
    }

    public bool IsVibrateOn()
    {
        return isVibrateOn;
    }

    /// <summary>
    /// Every vibration passes through here so that the saved setting is respected.
    /// </summary>
    public void Vibrate()
    {
        if (isVibrateOn)
        {
            Handheld.Vibrate();
        }
    }

    /// <summary>
    /// Releases the banner and saves user data when the application exits.
    /// </summary>
    public void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");
        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        User.Instance.SaveData();

        if (AndroidHub.Instance)
        {
            AndroidHub.Instance.Release();
        }
    }

    /// <summary>
    /// Unity calls this when the app goes to the background and when it returns. Only an active run
    /// is paused, and because the state is no longer play after that, the call on return does
    /// nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause " + pauseStatus);
        if (state == STATE_PLAY)
        {
            GoPaused();
        }
    }

    /// <summary>
    /// Stars are kept per run and added to the user's totals only in GoMenuEnd.
    /// </summary>
    public void AddEnergy(int added)
    {
        newStars += added;
    }

    /// <summary>
    /// The shield is tracked by the ship, using the same rule as the magnet: a remaining time of 0
    /// or more counts as on.
    /// </summary>
    public bool IsShieldMode()
    {
        return ship.shieldRemainTime >= 0;
    }

    public bool IsMagnetMode()
    {
        return magnetRemainTime >= 0;
    }

    public void SetShield(bool enabled)
    {
        ship.SetShield(enabled ? Ship.SHIELD_ON : Ship.SHIELD_OFF);
    }

    public void SetMagnet(bool enabled)
    {
        ship.SetMagnet(enabled);

        if (enabled)
        {
            magnetRemainTime = MAGNET_DURATION;
        }
        else
        {
            magnetRemainTime = -1;
        }
    }

    /// <summary>
    /// The integer overload of Random.Range excludes 7, so the new ship id is between 2 and 6.
    /// </summary>
    public void ChangeShip()
    {
        ship.ChangeShip(UnityEngine.Random.Range(2, 7));
    }

    public bool IsNewShip()
    {
        return ship.isNewShip;
    }

    /// <summary>
    /// Reads the sign-in state of whatever Social platform is active.
    /// </summary>
    public static bool Authenticated
    {
        // Check if user is authenticated or not
        get
        {
            return UnityEngine.Social.Active.localUser.authenticated;
        }
    }

    public void gc()
    {
    }


    /// <summary>
    /// No banner appears while playCount is 3 or less. Because GoMenuEnd increments playCount
    /// before calling this, the fourth finished run is the first to show one. The banner is created
    /// once at the top of the screen, and later calls reuse it, requesting a new ad and showing it.
    /// </summary>
    private void ShowAds()
    {
        if (playCount <= 3) return;

        if (bannerView == null)
        {
            // Create a 320x50 banner at the top of the screen.
            bannerView = new BannerView("BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);

            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            
            // Load the banner with the request.
            bannerView.LoadAd(request);
            // The load handlers are attached only when the banner is created, so they are not
            // added twice on later calls.
            bannerView.AdLoaded += HandleAdLoaded;
            bannerView.AdFailedToLoad += HandleAdFailedToLoad;
            Console.Instance.Log("ShowAds");
        }
        else
        {

            AdRequest request = new AdRequest.Builder().Build();

            // Load the banner with the request.
            bannerView.LoadAd(request);
            bannerView.Show();
        }
    }

    private void HideAds()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    private void HandleAdLoaded(object sender, EventArgs args)
    {
        Console.Instance.Log("HandleAdLoaded");
    }

    private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }
    void HandleAdOpened()
    {
        Console.Instance.Log("HandleAdOpened");
    }

    /// <summary>
    /// Plays one-shot effects only while sound is on. The background music is controlled separately
    /// through bgAudioSource.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        if (isSoundOn)
        {
            audio.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Set as the crash animator's completion callback in OnShipDead. It hides the crash sprite so
    /// the next death can replay it.
    /// </summary>
    private void CrashAnimCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        crashAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Saves the purchase state and hides the no-ads button after a purchase. ShowAds checks the
    /// same flag through GoMenuEnd.
    /// </summary>
    public void SetNoAds(bool noAdsBuy)
    {
        Debug.Log("!!!!!!!!!!!!!!SetNoAds!!!!!!!!!!!!!");
        User.Instance.SetAdsRemoved(noAdsBuy);
        noAdsButton.SetActive(!noAdsBuy);
    }

    public void OnRemoveAds()
    {
        Debug.Log("OnRemoveAds");
        if (AndroidHub.Instance)
        {
            AndroidHub.Instance.TryBuy("ts_item_no_ads");
        }
    }

    /// <summary>
    /// Reports 100 percent progress, which unlocks the achievement, when the run reached the given
    /// distance. For example, 450 km passes 300 but not 500.
    /// </summary>
    public void DistAchievement(int dist, String key)
    {
        if (distanceInt >= dist)
        {
            Social.ReportProgress(key, 100, delegate(bool success) { });
        }
    }
}
