/*
 * Runs as a persistent singleton that boots the game's services in Awake, keeps shared state
 * (current player, stage flags, server-time offset), spawns pooled board pieces, opens UI dialogs
 * found under the UIRoot, and spends the player's currency. Instance finds or creates the
 * component on first access, and Awake keeps the first instance while destroying later duplicates.
 * InitChessPool must run before the Get*Instance methods, because they read the static prefab
 * dictionaries it fills. Buy checks a balance, can deduct it and fire UserConsumeGoodChanged, or
 * opens the store when it falls short, and then reports the outcome through its callback.
 */
using System;
using System.Collections.Generic;
using Umeng;
using UnityEngine;
using zoo;
using System.Collections;

public class zooGame : MonoBehaviour {

    /// <summary>
    /// Name given to the GameObject created when no zooGame exists in the scene yet.
    /// </summary>
    private const string GO_NAME = "SingletonGameObject";
    public static int CurrentStage = 1;
    public static bool Reverse = false;
    private static zooGame sInstance;
    /// <summary>
    /// Set by both Initialize and Awake, so whichever runs first marks the singleton as ready.
    /// </summary>
    private static bool sInitialized;

    private static readonly zooEventManager sEventManager = new zooEventManager();

    /// <summary>
    /// Prefab caches keyed by piece type; being static, they are filled once and reused by later
    /// InitChessPool calls.
    /// </summary>
    private static readonly Dictionary<MovingChessType, GameObject> sChessPrefabs = new Dictionary<MovingChessType, GameObject>();
    private static readonly Dictionary<MovingChessAttr, GameObject> sSpecialChessPrefabs = new Dictionary<MovingChessAttr, GameObject>();
    private static readonly Dictionary<StaticChessType, GameObject> sStaticChessPrefabs = new Dictionary<StaticChessType, GameObject>();
    private static readonly Dictionary<MovingChessType, GameObject> sCollectPrefabs = new Dictionary<MovingChessType, GameObject>();


    public Camera MainCamera { get; set; }
    public UserGuideController UserGuideController { get; private set; }

    /// <summary>
    /// Outside play mode Initialize returns without setting sInitialized, so this returns whatever
    /// sInstance holds (null until some Awake ran) and tries again on the next access.
    /// </summary>
    public static zooGame Instance {
        get {
            if (!sInitialized) {
                Initialize();
            }

            return sInstance;
        }
    }

    private static void Initialize() {
        if (!sInitialized) {

            if (!Application.isPlaying)
                return;

            sInitialized = true;
            // An existing zooGame in the scene is reused before a new GameObject is made.
            sInstance = FindObjectOfType(typeof(zooGame)) as zooGame;
            if (sInstance == null) {
                var go = new GameObject(GO_NAME);
                // AddComponent runs Awake before it returns, while sInstance is still null, so the
                // new component goes through the full setup in Awake; this assignment then stores
                // the same object again.
                sInstance = go.AddComponent<zooGame>();
            }
        }
    }

    /// <summary>
    /// The first instance wins and later duplicates remove themselves. The order of setup matters:
    /// Loom is added before StartSyncServerTime schedules through it, and the Android interface is
    /// set up before InitUmeng reads its channel name.
    /// </summary>
    void Awake() {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        if (sInstance != null) {
            // Destroys the whole duplicate GameObject, not just this component.
            Destroy(gameObject);
        } else {
            sInstance = this;
            sInitialized = true;
            // Keeps this object across scene loads, so the player, pools and managers created here
            // survive scene changes.
            DontDestroyOnLoad(gameObject);
            // zooTween derives its step counts from this value; at 30 fps, a 0.1 s move takes 3
            // frames.
            Application.targetFrameRate = 30;
            mCurrentPlayer = Player.Init();//user用到了 所以要在这儿初始化
            gameObject.AddComponent<Loom>();
            gameObject.AddComponent<HeartCountDown>();
            InitAndoridInterface();
            UserGuideController = gameObject.AddComponent<UserGuideController>();
            FruitConfigDataLoader.GetInstance().Init();
            StageBossDataLoader.GetInstance().Init();
            PetLevelConfigLoader.GetInstance().Init();
            ToolsConfigData.GetInstance().Init();
            gameObject.AddComponent<SoundSourceController>();
            // Kept here so Update can drive the audio manager every frame.
            mAudioManager = zooAudioManager.Instance;
            zooAudioManager.SfxVolume = 0.8f;

            #region ObjectPool

            // Loads the effect prefabs and creates their pools; PoolManager returns this object.
            mPoolManager = new zooPoolManager();
            mPoolManager.Init();

            #endregion

            GameConfig.Instance.Init();

            GameNetHandler.Instance.Init();

            InitUmeng();
            // Schedules a local notification for 20 seconds after startup.
            zooLocalNotification.NotificationMessage("Play with me", DateTime.Now.AddSeconds(20), false);
            // Starts the repeating server-time request chain.
            StartSyncServerTime();

        }
    }

    private void InitAndoridInterface() {
        gameObject.AddComponent<AndroidInterfaceController>();
        AndroidInterfaceController.Current.OnInit();
    }

    public void IAPPuchaseCallback(IAPMsgType type) {
        if (type == IAPMsgType.kIAPPricingDone) {
        }
    }

    private void InitUmeng() {
        // The channel name from the Android interface is passed to Umeng as the channel id.
        string channelName = AndroidInterfaceController.Current.GetChanelName();
        Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", channelName);
        Analytics.SetLogEnabled(false);
    }

    /// <summary>
    /// Exposes the static event manager through the instance, so every caller shares the same one.
    /// </summary>
    public zooEventManager EventManager { get { return sEventManager; } }

    #region CurrentPlayer

    private Player mCurrentPlayer;

    public Player CurrentPlayer { get { return mCurrentPlayer; } }

    #endregion

    #region AudioManager

    private zooAudioManager mAudioManager;

    public zooAudioManager ZooAudioManager { get { return mAudioManager; } }

    #endregion

    #region PoolManager

    private zooPoolManager mPoolManager;

    public zooPoolManager PoolManager { get { return mPoolManager; } }

    #endregion

    #region BeforeGameToolType

    /// <summary>
    /// Starts empty; the setter replaces the whole list rather than copying into it.
    /// </summary>
    private List<ToolUseData> mBeforeGameToolTypeList = new List<ToolUseData>();

    public List<ToolUseData> BeforeGameToolTypeList {
        get { return mBeforeGameToolTypeList; }
        set { mBeforeGameToolTypeList = value; }
    }

    #endregion

    public GameScene CurrentGameScene { get; set; }

    /// <summary>
    /// This flag and the stage flags below are plain storage, and nothing in this class reads them.
    /// </summary>
    private bool mJustPassedCurrentStage;

    public bool JustPassedCurrentStage {
        get { return mJustPassedCurrentStage; }
        set { mJustPassedCurrentStage = value; }
    }


    public bool JustPassedCurrentStageButLocked { get; set; }

    private bool mNextStage;

    public bool NextStage {
        get { return mNextStage; }
        set { mNextStage = value; }
    }

    private bool mRetryStage;

    public bool RetryStage {
        get { return mRetryStage; }
        set { mRetryStage = value; }
    }

    #region ServerTime

    private long mServerTime;

    /// <summary>
    /// Write-only: stores the server's seconds and derives the offset from the local clock, then
    /// persists it. Example: a server time of 1000 with a local time of 990 gives a stored diff of
    /// 10.
    /// </summary>
    public long ServerTime {
        set {
            mServerTime = value;
            mServerDiff = (int)(mServerTime - ZooUtils.GetCurrentTimeSecondsIgnoreTimeZone());
            PlayerPrefs.SetInt(zooConst.PlayerKey.ServerTimeDiff, mServerDiff);
        }
    }

    private int mServerDiff;
    /// <summary>
    /// Returns local seconds plus the server offset. A zero offset is treated as unsynced and
    /// reloaded from PlayerPrefs, so a cold start uses the last saved offset. Example: local 5000
    /// with a saved diff of -30 gives 4970.
    /// </summary>
    public long GetCurrentTime() {
        if (mServerDiff == 0) {
            mServerDiff = PlayerPrefs.GetInt(zooConst.PlayerKey.ServerTimeDiff, 0);
        }
        return ZooUtils.GetCurrentTimeSecondsIgnoreTimeZone() + mServerDiff;
    }

    /// <summary>
    /// Sends one time request, then requeues itself through Loom with a delay argument of 300. The
    /// chain ends the first time no network is found, and only another call to this method starts
    /// it again.
    /// </summary>
    public void StartSyncServerTime() {
        if (ZooUtils.HasNetwork()) {
            GameNetHandler.Instance.ReqServerTime();
            Loom.QueueOnMainThread(StartSyncServerTime, 300);
        }
    }

    #endregion

    #region ObjectPool

    /// <summary>
    /// Each cache is filled only while empty, because adding a key twice to a Dictionary would
    /// throw; the pools are created on every call. The pool sizes are 20 per regular piece, 5 for
    /// collectibles, 2 per special piece and 5 per static piece.
    /// </summary>
    public void InitChessPool() {
        if (sChessPrefabs.Count == 0) {
            sChessPrefabs.Add(MovingChessType.MCT_0, Resources.Load<GameObject>("Game/chess0"));
            sChessPrefabs.Add(MovingChessType.MCT_1, Resources.Load<GameObject>("Game/chess1"));
            sChessPrefabs.Add(MovingChessType.MCT_2, Resources.Load<GameObject>("Game/chess2"));
            sChessPrefabs.Add(MovingChessType.MCT_3, Resources.Load<GameObject>("Game/chess3"));
            sChessPrefabs.Add(MovingChessType.MCT_4, Resources.Load<GameObject>("Game/chess4"));
            sChessPrefabs.Add(MovingChessType.MCT_5, Resources.Load<GameObject>("Game/chess5"));
        }
        foreach (var prefab in sChessPrefabs.Values) {
            ObjectPool.CreatePool(prefab, 20);
        }

        if (sCollectPrefabs.Count == 0) {
            // Only MCT_COLLECT1 has a collectible prefab.
            sCollectPrefabs.Add(MovingChessType.MCT_COLLECT1, Resources.Load<GameObject>("Game/ballon"));
        }
        foreach (var prefab in sCollectPrefabs.Values) {
            ObjectPool.CreatePool(prefab, 5);
        }

        if (sSpecialChessPrefabs.Count == 0) {
            sSpecialChessPrefabs.Add(MovingChessAttr.CT_SpecialHurricane, Resources.Load<GameObject>("Chess/Hurricane"));
            sSpecialChessPrefabs.Add(MovingChessAttr.CT_SpecialHorizontalShockWave, Resources.Load<GameObject>("Chess/ShockwaveHorizontal"));
            sSpecialChessPrefabs.Add(MovingChessAttr.CT_SpecialVerticalShockWave, Resources.Load<GameObject>("Chess/ShockwaveVertical"));
            // Gas is stored here under CT_SpecialGas, and GetChessPrefab maps MCT_SpecialGas to
            // this entry.
            sSpecialChessPrefabs.Add(MovingChessAttr.CT_SpecialGas, Resources.Load<GameObject>("Game/gas"));
        }
        foreach (var prefab in sSpecialChessPrefabs.Values) {
            ObjectPool.CreatePool(prefab, 2);
        }

        if (sStaticChessPrefabs.Count == 0) {
            sStaticChessPrefabs.Add(StaticChessType.SCT_ICE, Resources.Load<GameObject>("Game/ice"));
            sStaticChessPrefabs.Add(StaticChessType.SCT_DEEPICE, Resources.Load<GameObject>("Game/bigice"));
            sStaticChessPrefabs.Add(StaticChessType.SCT_BOX, Resources.Load<GameObject>("Game/box"));
            sStaticChessPrefabs.Add(StaticChessType.SCT_SECOND_BLOOD_BOX, Resources.Load<GameObject>("Game/bigbox"));
            sStaticChessPrefabs.Add(StaticChessType.SCT_CAGE, Resources.Load<GameObject>("Game/cage"));
            sStaticChessPrefabs.Add(StaticChessType.SCT_COLLECT_POINT, Resources.Load<GameObject>("Game/collectpoint"));
            sStaticChessPrefabs.Add(StaticChessType.SCT_WormHoleIn, Resources.Load<GameObject>("Game/wormholeIn"));
            sStaticChessPrefabs.Add(StaticChessType.SCT_WormHoleOut, Resources.Load<GameObject>("Game/wormholeOut"));
        }

        foreach (var prefab in sStaticChessPrefabs.Values) {
            ObjectPool.CreatePool(prefab, 5);
        }
    }

    /// <summary>
    /// MCT_SpecialGas is redirected to the special dictionary; any other type must be among the six
    /// regular pieces, or the indexer throws KeyNotFoundException (for example MCT_COLLECT1, or any
    /// type before InitChessPool has run).
    /// </summary>
    private GameObject GetChessPrefab(MovingChessType type) {
        if (type == MovingChessType.MCT_SpecialGas) {
            return sSpecialChessPrefabs[MovingChessAttr.CT_SpecialGas];
        }
        return sChessPrefabs[type];
    }

    public GameObject GetChessInstance(MovingChessType type) {
        var prefab = GetChessPrefab(type);
        var go = ObjectPool.Spawn(prefab);
        return go;
    }

    /// <summary>
    /// Only MCT_COLLECT1 uses the balloon prefab; any other type falls back to the regular chess
    /// prefab table.
    /// </summary>
    private GameObject GetCollectPrefab(MovingChessType type) {
        if (type == MovingChessType.MCT_COLLECT1) {
            return sCollectPrefabs[MovingChessType.MCT_COLLECT1];
        }
        return sChessPrefabs[type];
    }

    public GameObject GetCollectInstance(MovingChessType type) {
        var prefab = GetCollectPrefab(type);
        var go = ObjectPool.Spawn(prefab);
        return go;
    }




    /// <summary>
    /// Throws KeyNotFoundException for any attribute other than the four loaded in InitChessPool.
    /// </summary>
    public GameObject GetSpecialPrefab(MovingChessAttr chessAttr) {
        return sSpecialChessPrefabs[chessAttr];
    }


    /// <summary>
    /// Unlike the other lookups, this returns null for a type that was not loaded, and
    /// GetStaticInstance passes that null on instead of spawning.
    /// </summary>
    private GameObject GetStaticPrefab(StaticChessType type) {
        if (sStaticChessPrefabs.ContainsKey(type))
            return sStaticChessPrefabs[type];
        else
            return null;
    }

    public GameObject GetStaticInstance(StaticChessType type) {
        var prefab = GetStaticPrefab(type);
        if (prefab != null)
            return ObjectPool.Spawn(prefab);
        return null;
    }

    #endregion

    /// <summary>
    /// Drives the audio manager and the network handler every frame; Escape, which Unity also
    /// reports for the Android back button, exits through the Android interface.
    /// </summary>
    void Update() {
        if (mAudioManager != null) mAudioManager.Update();
        if (Input.GetKeyUp(KeyCode.Escape)) {
            AndroidInterfaceController.Current.Exit();
        }
        GameNetHandler.Instance.Update();
    }

    /// <summary>
    /// Keeps the dialog's previous text when loadingText is null or empty.
    /// </summary>
    public void ShowLoadingDialog(string loadingText = null) {
        var transform = FindTransformByName("LoadingDialog");
        if (transform == null) {
            Debug.Log("Loading Dialog is Empty");
            return;
        }
        var controller = transform.GetComponent<LoadingDialogController>();
        if (!string.IsNullOrEmpty(loadingText)) {
            controller.LoadingText = loadingText;
        }
        NGUITools.SetActive(controller.gameObject, true);
    }

    public void CloseLoadingDialog() {
        var transform = FindTransformByName("LoadingDialog");
        if (transform == null) {
            Debug.Log("Loading Dialog is Empty");
            return;
        }

        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns quietly when the object exists but has no CommonTipsDialog component.
    /// </summary>
    public void ShowCommonDialog(CommonTipsData commonTipsData) {
        Transform commonTipsTransform = FindTransformByName("CommonDialog");
        if (commonTipsTransform == null) {
            Debug.LogWarning("can not find commondialog");
            return;
        }
        var commonTipsDialog = commonTipsTransform.GetComponent<CommonTipsDialog>();
        if (commonTipsDialog == null) {
            return;
        }

        commonTipsDialog.CommonTipsData = commonTipsData;
        NGUITools.SetActive(commonTipsDialog.gameObject, true);
    }

    /// <summary>
    /// Buy calls this with the currency that fell short, so the store opens on that currency's
    /// page.
    /// </summary>
    public void ShowStore(ConsumeType consumeType = ConsumeType.DIAMOND) {
        var revivalTransform = FindTransformByName("Store");

        if (revivalTransform == null) {
            Debug.LogWarning("can not find store");
            return;
        }
        var storeUIController = revivalTransform.GetComponent<StoreUIController>();
        if (storeUIController == null) {
            return;
        }

        StartCoroutine(LateShowStore(storeUIController, consumeType));
    }

    /// <summary>
    /// Same as ShowStore, but it installs a close callback on the controller before opening it.
    /// </summary>
    public void ShowSotre(ConsumeType consumeType, StoreUIController.OnStoreClosed onStoreClosed) {
        var revivalTransform = FindTransformByName("Store");

        if (revivalTransform == null) {
            Debug.LogWarning("can not find store");
            return;
        }
        var storeUIController = revivalTransform.GetComponent<StoreUIController>();
        if (storeUIController == null) {
            return;
        }
        storeUIController.StoreClosed = onStoreClosed;

        StartCoroutine(LateShowStore(storeUIController, consumeType));
    }

    public void ShowExitDialog() {
        var exitDialogTransform = FindTransformByName("ExitDialog");

        if (exitDialogTransform == null) {
            Debug.LogWarning("can not find ExitDialog");
            return;
        }

        NGUITools.SetActive(exitDialogTransform.gameObject, true);
    }

    /// <summary>
    /// StartCoroutine runs this body up to the first yield at once, so the store is configured and
    /// shown in the same frame; the yield only ends the coroutine one frame later.
    /// </summary>
    IEnumerator LateShowStore(StoreUIController storeUIController, ConsumeType consumeType) {
        storeUIController.ConsumeType = consumeType;
        NGUITools.SetActive(storeUIController.gameObject, true);
        yield return null;
    }

    /// <summary>
    /// Searches only the direct children of the first UIRoot found, so a dialog nested deeper is
    /// never matched and null is returned.
    /// </summary>
    private Transform FindTransformByName(string name) {
        Transform root = FindObjectOfType<UIRoot>().transform;
        Transform result = null;
        foreach (Transform t in root) {
            if (t.gameObject.name.Equals(name)) {
                result = t;
                break;
            }
        }

        return result;
    }

    public delegate void BuyCallback(bool result);

    /// <summary>
    /// Deducts the price on success; CheckBuy only verifies that the balance is enough.
    /// </summary>
    public void Buy(ConsumeType consumeType, int price, BuyCallback buyCallback) {
        Buy(consumeType, price, buyCallback, true);
    }

    /// <summary>
    /// 如果足够的话 不会减去物品
    /// </summary>
    /// <param name="consumeType"></param>
    /// <param name="price"></param>
    /// <param name="buyCallback"></param>
    public void CheckBuy(ConsumeType consumeType, int price, BuyCallback buyCallback) {
        Buy(consumeType, price, buyCallback, false);
    }


    /// <summary>
    /// For DIAMOND, HEART and COIN, compares the balance with the price. Example: with 50 diamonds
    /// and a price of 30, a deducting call leaves 20, fires the event with 20 and calls back true;
    /// with a price of 60, the store opens, the balance is unchanged and the callback gets false.
    /// Any other ConsumeType never calls the callback.
    /// </summary>
    private void Buy(ConsumeType consumeType, int price, BuyCallback buyCallback, bool localConsume) {

        if (consumeType == ConsumeType.DIAMOND) {
            if (zooGame.Instance.CurrentPlayer.DiamondNumber >= price) {
                //扣除当前玩家的钻石
                if (localConsume) {
                    zooGame.Instance.CurrentPlayer.DiamondNumber -= price;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(consumeType, zooGame.Instance.CurrentPlayer.DiamondNumber);
                }
                buyCallback(true);
            } else {
                // The store is opened before the callback reports the failure.
                ShowStore(consumeType);
                buyCallback(false);
            }
        } else if (consumeType == ConsumeType.HEART) {
            if (zooGame.Instance.CurrentPlayer.HeartNumber >= price) {
                if (localConsume) {
                    zooGame.Instance.CurrentPlayer.HeartNumber -= price;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(consumeType, zooGame.Instance.CurrentPlayer.HeartNumber);
                }
                buyCallback(true);
            } else {
                ShowStore(consumeType);
                buyCallback(false);
            }
        } else if (consumeType == ConsumeType.COIN) {
            if (zooGame.Instance.CurrentPlayer.CoinNumber >= price) {
                if (localConsume) {
                    zooGame.Instance.CurrentPlayer.CoinNumber -= price;
                    zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(consumeType, zooGame.Instance.CurrentPlayer.CoinNumber);
                }
                buyCallback(true);
            } else {
                ShowStore(consumeType);
                buyCallback(false);
            }
        }
    }

}
