/*
 * Runs the match loop for both game modes. It holds the singleton, spawns the AI players, creates
 * the human's PlayerController and skin object when a game starts, and steps every Player each
 * frame. Update advances the player, bullets and AI, runs the active mission check and copies
 * simulated positions onto scene objects. It then removes the dead, replacing each AI and routing
 * the human's death to PlayerDie. Classic mode ends on death, while time mode gives 300 seconds
 * with respawns. The mission check is a delegate chosen by SetupMission that clears itself once
 * met.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other scripts cannot use it before this component's Start has run.
    /// </summary>
    public static GameManager instance;

    public Camera myCamera;

    public GameObject playerTransform;

    public Player myPlayer;

    public GameObject aiPrefab;

    /// <summary>
    /// Holds AI and the human together; IsPlayer() tells them apart, and the human is added only
    /// while a game is running.
    /// </summary>
    public List<Player> allPlayers;

    public GameState gameState;

    public SkinManager skinManager;
    public GUImanager guiManager;
    public XpManager xpManager;
    private MissionControl missionController;

    public HourlyBonus hourlyBonus;

    private LeaderboardManager leaderboardManager;

    private nameScript nickNames;



    public GameMode mode;


    /// <summary>
    /// Seconds left in a time-mode game; counted down in Update and read by PlayerDie to decide
    /// between respawn and finish.
    /// </summary>
    private float remainingTime;

    /// <summary>
    /// Per-frame mission check; null when there is no in-game mission or once a mission is met.
    /// </summary>
    private System.Action dailyMission;
    private float scaleTest = 1f;
    private float guiscale = 1f;

    /// <summary>
    /// While true, Update drains the boost offer timer and starts a classic game when it runs out.
    /// </summary>
    private bool runClassicModeTimer;
    private float waitTimeForClassicMode;
	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 60;
        Time.timeScale = 1f;
        scaleTest = 1f;

        // The singleton is set before SpawnAI, and the sibling components are fetched before it,
        // because SpawnAI needs nickNames and skinManager.
        instance = this;
        allPlayers = new List<Player>();
        skinManager = GetComponent<SkinManager>();
        guiManager = GetComponent<GUImanager>();
        xpManager = GetComponent<XpManager>();
        missionController = GetComponent<MissionControl>();
        hourlyBonus = GetComponent<HourlyBonus>();
        leaderboardManager = GetComponent<LeaderboardManager>();
        nickNames = GetComponent<nameScript>();
        // Spawns enemyCount AI players (45 by default); Update replaces each dead AI, so this
        // count stays the same.
        for (int i = 0; i < enemyCount; i++)
        {
            SpawnAI();
        }
	}




    /// <summary>
    /// The game begins after a random delay of 3 to 5 seconds in the StartGame coroutine; the menu
    /// stays up until then.
    /// </summary>
    public void StartTimeGame()
    {
        AnalyticLogManager.RushModeStartCount();
        missionCompletedOnThisGame = false;
        nickNames.setPlayerName();
        mode = GameMode.Time;
        StartCoroutine(StartGame(Random.Range(3f, 5f)));
    }

    /// <summary>
    /// Time-mode setup. AI players already on the field are reset for time mode, only the
    /// extra-mass boosts apply, and no mission is set, so dailyMission becomes null. The clock gets
    /// 300 s, which is five minutes.
    /// </summary>
    IEnumerator StartGame(float time)
    {
       
        yield return new WaitForSeconds(time);
        guiManager.SetMenuUI();
        guiManager.uiInTimeMode.SetActive(true);
        myPlayer = new PlayerController();
        myPlayer.Name = nickNames.getPlayerName();
        myPlayer.MyStart();
        playerTransform = Instantiate(skinManager.selectedSkinPrefab, myPlayer.position, Quaternion.identity);
        myPlayer.skinColor = skinManager.selectedSkinColor;
        myPlayer.go = playerTransform;
        myPlayer.trail = playerTransform.GetComponentInChildren<TrailRenderer>();
        xpManager.ResetValuesForStart();
        foreach (Player player in allPlayers)
        {
            player.ResetForTimeMode();
        }

        // Passing false selects the time-mode boosts, which add extra mass once, instead of the
        // classic double mass and double XP.
        CheckForBoosts(false);
        allPlayers.Add(myPlayer);
        SetupMission(MissionTypes.Null, 0);
        remainingTime = 300f;

        guiManager.CloseRushModeStart();
        gameState = GameState.InGame;
    }

    /// <summary>
    /// The boost offer only appears when an incentivized ad is available and no double mass or
    /// double XP boost is already active. Random.Range(0, 100) returns 0 to 99, so values 31 to 99
    /// (69 in 100) open the offer with its countdown. Every other path starts a classic game at
    /// once.
    /// </summary>
    public void StartClassicGameWithBoostCheck()
    {
        if ( adController.instance.isIncentivizedAvailable() && !BoostControl.instance.IsDoubleMassWithVideo() && !BoostControl.instance.IsDoubleMassWithBoost() && !BoostControl.instance.IsDoubleXPWithVideo() && !BoostControl.instance.IsDoubleXPWithBoost())
        {
            if (Random.Range(0, 100) > 30)
            {
                // Start time of the four-second countdown; Update compares Time.time against it.
                waitTimeForClassicMode = Time.time;
                runClassicModeTimer = true;
                guiManager.startClassicModeTimerImage.fillAmount = 1f;
                guiManager.startClassicWithBoostPanel.SetActive(true);
            }
            else
            {
                StartGame();
            }
        }
        else
        {
            StartGame();
        }


    }

    public void CloseClassicModeBoostTimer()
    {

        runClassicModeTimer = false;
        guiManager.startClassicWithBoostPanel.SetActive(false);
    }


    /// <summary>
    /// Classic-mode start. No delay is applied, boosts are checked before the player joins
    /// allPlayers, and a mission is only armed when MissionControl has a current type.
    /// </summary>
    public void StartGame()
    {
        guiManager.SetMenuUI();
        AnalyticLogManager.ClassicModeStartCount();
        missionCompletedOnThisGame = false;
        nickNames.setPlayerName();
        mode = GameMode.Standart;
        myPlayer = new PlayerController();
        myPlayer.Name = nickNames.getPlayerName();
        myPlayer.MyStart();
        playerTransform = Instantiate<GameObject>(skinManager.selectedSkinPrefab);
        myPlayer.skinColor = skinManager.selectedSkinColor;
        myPlayer.go = playerTransform;
        myPlayer.trail = playerTransform.GetComponentInChildren<TrailRenderer>();
        CheckForBoosts();
        allPlayers.Add(myPlayer);
        guiManager.uiInClassicMode.SetActive(true);
        gameState = GameState.InGame;
        xpManager.ResetValuesForStart();
        if (missionController.currentMissionType != MissionTypes.Null)
        {
            SetupMission(missionController.currentMissionType, missionController.missionTargetValue);
        }
    }

    /// <summary>
    /// In classic mode a video double boost takes precedence over a bought one, and only the video
    /// path marks its one-shot use. In time mode each extra-mass flag is cleared as it is used, so
    /// each applies once. The two can stack to 20 + 50 extra mass.
    /// </summary>
    private void CheckForBoosts(bool forClassicMode = true)
    {
        if (forClassicMode)
        {
            if (BoostControl.instance.IsDoubleMassWithVideo())
            {
                Debug.Log(BoostControl.instance.IsDoubleMassWithVideo());
                myPlayer.SetDoubleMass();
                BoostControl.instance.SetMassOneShot(true);
            }
            else if (BoostControl.instance.IsDoubleMassWithBoost())
            {
                Debug.Log(BoostControl.instance.IsDoubleMassWithBoost());
                myPlayer.SetDoubleMass();
            }

            if (BoostControl.instance.IsDoubleXPWithVideo())
            {
                myPlayer.SetDoubleXP();
                BoostControl.instance.SetXpOneShot(true);
            }
            else if (BoostControl.instance.IsDoubleXPWithBoost())
            {
                myPlayer.SetDoubleXP();
            }
        }
        else
        {
            if (BoostControl.instance.canUseMoreMass1)
            {
                BoostControl.instance.canUseMoreMass1 = false;
                myPlayer.SetMoreMass(20);
            }

            if (BoostControl.instance.canUseMoreMass2)
            {
                BoostControl.instance.canUseMoreMass2 = false;
                myPlayer.SetMoreMass(50);
            }
        }
    }


    /// <summary>
    /// The Player is initialized first, because the skin object is placed at the position MyStart
    /// sets.
    /// </summary>
    void SpawnAI()
    {

        Player AI = new EnemyController();
        AI.MyStart();
        AI.Name = nickNames.getRandomName(false);
        Skin skin = skinManager.GetRandomEnemySkin( );
        GameObject go = Instantiate(skin.go, new Vector3(AI.position.x, AI.position.y), Quaternion.identity);
        AI.skinColor = skin.color;
        AI.go = go;
        AI.trail = go.GetComponentInChildren<TrailRenderer>();
        // Ids come from Random.Range(1, 10000), so they lie in 1 to 9999 and are not checked
        // against ids already in use. EnemyDebugger receives the same id.
        AI.id = Random.Range(1, 10000);
        go.GetComponent<EnemyDebugger>().id = AI.id;
        allPlayers.Add(AI);

    }


    /// <summary>
    /// Linear search over allPlayers; it returns the first match in list order, or null when no
    /// player has that id.
    /// </summary>
    public Player GetPlayerWithID(int id)
    {
        foreach (Player p in allPlayers)
        {
            if (p.id == id)
            {
                return p;
            }
        }
        return null;
    }



    public static int enemyCount = 45;

    // Update is called once per frame
    void Update()
    {

        if (runClassicModeTimer)
        {
            // Drains from 1 to 0 over four seconds. For example, 2 s after the start the fill is
            // (4 - 2) / 4 = 0.5. The fill drops below 0.03 at about 3.88 s, and then the offer
            // closes and a classic game starts.
            guiManager.startClassicModeTimerImage.fillAmount = (4f-(Time.time- waitTimeForClassicMode))/4f;
            if (guiManager.startClassicModeTimerImage.fillAmount < .03f)
            {
                CloseClassicModeBoostTimer();
                StartGame();
            }
        }

        if (gameState == GameState.InGame)
        {
            // The human is stepped separately and only while InGame; the loop below skips it
            // through IsPlayer().
            myPlayer.MyUpdate();

        }
        CollisionSystem.instance.UpdateBullet(allPlayers);

        for (int i = 0; i < allPlayers.Count; i++)
        {
            Player player = allPlayers[i];
            if (!player.IsPlayer())
            {
                player.MyUpdate();
            }
        }


        // The mission check runs after movement so it sees this frame's mass, counts and rank.
        if (gameState == GameState.InGame && dailyMission != null)
        {
            dailyMission();
        }

        // Transforms are synced before dead players are removed, so a player who died this frame
        // still gets its final position.
        SetPlayers();



        // Removing at i and then decrementing i keeps the next player from being skipped. Ejected
        // mass is added before removal, so it comes from the dead player's state.
        for (int i = 0; i < allPlayers.Count; i++)
        {
            Player player = allPlayers[i];

            if (player.isDead)
            {
                CollisionSystem.instance.AddEjectedMass(player);
                allPlayers.RemoveAt(i);
                i--;

                if (player.IsPlayer())
                {
                    PlayerDie();
                }
                else
                {
                    Destroy(player.go);
                    SpawnAI();
                }

            }

        }


        leaderboardManager.MyUpdate();

        // The clock keeps running while waiting for respawn. After a finish, gameState is
        // MainMenu, so the countdown stops.
        if ((gameState == GameState.InGame || gameState == GameState.WaitingForRespawn) && mode == GameMode.Time)
        {
            remainingTime -= Time.deltaTime;
            SetTimerText();

            if (remainingTime <= 0)
            {
                guiManager.uiInTimeMode.SetActive(false);
                // The end panel is filled while allPlayers is still intact; PlayerDie removes the
                // player right after.
                guiManager.rankTxtOnEndOfRushMode.text = leaderboardManager.playerRank.ToString();
                guiManager.SetRushModeEndPanel(allPlayers);
                PlayerDie();
            }
        }
    }

    /// <summary>
    /// Example: remainingTime 125.7 truncates to 125 and shows as 2:05; seconds under 10 get a
    /// leading zero.
    /// </summary>
    void SetTimerText()
    {
        int minutes = (int)remainingTime / 60;
        int seconds = (int)remainingTime % 60;
        guiManager.timeText.text = minutes.ToString() + ":" + (seconds > 9 ? seconds.ToString() : "0" + seconds.ToString());
    }

    /// <summary>
    /// There are three outcomes. Time mode with time left waits for a respawn through the more-mass
    /// pop-up. Time mode with no time left finishes the game and checks the finish-rank mission.
    /// Classic mode finishes with XP and score. The player's object is moved off-screen and
    /// destroyed in both finishing branches.
    /// </summary>
    void PlayerDie()
    {

        if (remainingTime > 0 && mode == GameMode.Time)
        {
            //respawn
            gameState = GameState.WaitingForRespawn;
            BoostControl.instance.OpenMoreMassInGamePopUp(true);
           
        }
        else if (remainingTime <= 0 && mode == GameMode.Time)
        {
            //finish
            gameState = GameState.MainMenu;
            BoostControl.instance.OpenMoreMassInGamePopUp(false);
            guiManager.SetMenuUI(true);
            guiManager.statisticsPopUp.SetActive(false);
            playerTransform.transform.position = new Vector3(500f, 500f, 0);
            // Remove does nothing if the player was already removed by Update after dying.
            allPlayers.Remove(myPlayer);
            Destroy(myPlayer.go);

            // A lower rank is better, so reaching rank 3 or better meets a target of 3.
            if (missionController.currentMissionType == MissionTypes.LeaderboardOnFinish && leaderboardManager.playerRank <= missionController.missionTargetValue)
            {
                dailyMission = null;
                missionController.MissionCompleted();
                missionCompletedOnThisGame = true;
                ShowRewardPanel();
            }
            OpenController.instance.GameOver();
            adController.instance.ShowAd();

        }
        else
        {
            //finish 
            gameState = GameState.MainMenu;
            guiManager.SetMenuUI(true);
            guiManager.uiInClassicMode.SetActive(false);
            // XP is calculated before the score text is set and before the player is removed,
            // because it reads myPlayer.isDoubleXP.
            xpManager.CalculateXPtoAdd(myPlayer.isDoubleXP);
            guiManager.yourScore.text = myPlayer.highestMass.ToString();
            AnalyticLogManager.ClassicScore(myPlayer.highestMass);
            playerTransform.transform.position = new Vector3(500f, 500f, 0);
            allPlayers.Remove(myPlayer);
            Destroy(myPlayer.go);

            // In classic mode the reward panel replaces the GameOver call when a mission was
            // completed during this game.
            if (missionCompletedOnThisGame)
            {
                ShowRewardPanel();
            }
            else
            {
                OpenController.instance.GameOver();
            }
            adController.instance.ShowAd();

        
            }
    }
    
    private void ShowRewardPanel()
    {

        guiManager.SetMissionRewardPanel();
    }

    /// <summary>
    /// Reinitializes the existing PlayerController instead of creating a new one. It reapplies the
    /// time-mode extra mass and puts the player back into allPlayers so Update steps it again.
    /// </summary>
    public void RespawnOnTimeMode()
    {
        myPlayer.MyStart();
        myPlayer.ResetForTimeMode();
        CheckForBoosts(false);
        allPlayers.Add(myPlayer);
        gameState = GameState.InGame;
    }

    /// <summary>
    /// The simulated Player state drives the scene: position and ForwardAngle are copied onto each
    /// GameObject, and the camera follows the human at z = -10. During InGame the human's transform
    /// is written twice, once here and once in the loop, with the same values.
    /// </summary>
    void SetPlayers()
    {
        if (gameState == GameState.InGame)
        {
            playerTransform.transform.position = myPlayer.position;
            playerTransform.transform.localEulerAngles = new Vector3(0, 0, myPlayer.ForwardAngle);
            myCamera.transform.position = new Vector3(myPlayer.position.x, myPlayer.position.y, -10f);
        }
        for (int j = 0; j < allPlayers.Count; j++)
        {
            Player player = allPlayers[j];
            player.go.transform.position = player.position;
            player.go.transform.localEulerAngles = new Vector3(0, 0, player.ForwardAngle);
        }
    }
    private bool missionCompletedOnThisGame;
    private int _missionEatableCount;
    /// <summary>
    /// Each mission check clears dailyMission when its target is reached, so it completes only once
    /// per game. It also sets missionCompletedOnThisGame, which PlayerDie reads to show the reward
    /// panel.
    /// </summary>
    private void MissionEatableCount()
    {
        if (xpManager.EatableCount >= _missionEatableCount)
        {
            Debug.Log("MissionEatableCount gorev tamam");
            dailyMission = null;
            missionCompletedOnThisGame = true;
            missionController.MissionCompleted();
        }
    }
    private int _missionKilledEnemyCount;
    private void MissionKilledEnemyCount()
    {
        if (xpManager.KillCount >= _missionKilledEnemyCount)
        {
            Debug.Log("MissionKilledEnemyCount gorev tamam");
            dailyMission = null;
            missionCompletedOnThisGame = true;
            missionController.MissionCompleted();
        }
    }
    private float _missionLifeTime;
    private void MissionLifeTime()
    {
        if (myPlayer.lifeTime >= _missionLifeTime)
        {
            Debug.Log("MissionLifeTime gorev tamam");
            dailyMission = null;
            missionCompletedOnThisGame = true;
            missionController.MissionCompleted();
        }
    }
    private int _missionScore;
    private void MissionScore()
    {
        if (myPlayer.bodyMass >= _missionScore)
        {
            Debug.Log("MissionScore gorev tamam");
            dailyMission = null;
            missionCompletedOnThisGame = true;
            missionController.MissionCompleted();
        }
    }
    private int _missionLeaderboard;
    /// <summary>
    /// Rank is met when it is at or below the target, since a smaller rank number is a better
    /// place.
    /// </summary>
    private void MissionLeaderboard()
    {
        if (leaderboardManager.playerRank <= _missionLeaderboard)
        {
            Debug.Log("MissionLeaderboard gorev tamam");
            dailyMission = null;
            missionCompletedOnThisGame = true;
            missionController.MissionCompleted();
        }
    }
    /// <summary>
    /// Maps a mission type to its per-frame check and stores the target in that check's field.
    /// Types not listed here, including LeaderboardOnFinish and Null, leave dailyMission null.
    /// LeaderboardOnFinish is checked in PlayerDie instead.
    /// </summary>
    private void SetupMission(MissionTypes type, int targetValue)
    {
        if (type == MissionTypes.EatableCount)
        {
            _missionEatableCount = targetValue;
            dailyMission = MissionEatableCount;
        }
        else if (type == MissionTypes.Score)
        {
            _missionScore = targetValue;
            dailyMission = MissionScore;

        }
        else if (type == MissionTypes.KillEnemy)
        {
            _missionKilledEnemyCount = targetValue;
            dailyMission = MissionKilledEnemyCount;
        }
        else if (type == MissionTypes.Lifetime)
        {
            // The int target is stored as float seconds, to be compared with myPlayer.lifeTime.
            _missionLifeTime = targetValue;
            dailyMission = MissionLifeTime;


        }
        else if (type == MissionTypes.LeaderboardInGame)
        {
            _missionLeaderboard = targetValue;
            dailyMission = MissionLeaderboard;
        }

        else
        {
            dailyMission = null;
        }
    }
}
