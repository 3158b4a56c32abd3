/*
 * Refills hearts over time: while the player is below full, one heart is added for every
 * COUNT_DOWN_TIME (480) units of GetCurrentTime. The start of the running interval is stored under
 * KEY_COUNT_DOWN in PlayerPrefs, so time spent away is credited on the next enable. Update drives
 * the countdown and reports the time left through CountDown. A heart spent at full starts a fresh
 * interval.
 */
using UnityEngine;

using zoo;

public class HeartCountDown : MonoBehaviour
{
    private const string KEY_COUNT_DOWN = "key_count_down";

    public delegate void CountDownCallback(int leftTime);
    public CountDownCallback CountDown = null;

    private int COUNT_DOWN_TIME = 480;
    private static HeartCountDown current;
    private static bool initialized = false;

    private int mLastCountDownTime;
    private bool mInCountDown;

    /// <summary>
    /// On first access in play mode this creates a persistent object carrying the component;
    /// outside play mode it returns current as it stands, which may be null.
    /// </summary>
    public static HeartCountDown Current
    {
        get
        {
            Initialize();
            return current;
        }
    }

    private static void Initialize()
    {
        if (!initialized)
        {
            if (!Application.isPlaying)
            {
                return;
            }

            initialized = true;
            GameObject go = new GameObject("HeartCountDown");
            current = go.AddComponent<HeartCountDown>();
            DontDestroyOnLoad(go);
        }
    }

    void Awake()
    {
        current = this;
        initialized = true;
    }

    // Use this for initialization
    void OnEnable()
    {
        // The event fired at the end of CalculateHeartNumber runs before this handler is added, so
        // it cannot reset the interval that was just stored.
        CalculateHeartNumber();
        zooGame.Instance.EventManager.UserConsumeGoodChanged += ConsumeGoodChanged;
    }

    /// <summary>
    /// Example: with a stored start of 1000 and now 2500, the elapsed 1500 gives 3 hearts and a
    /// remainder of 60. The start becomes 2440, so the next heart is 420 away. A missing key reads
    /// as 0, so the elapsed time is the whole current time.
    /// </summary>
    private void CalculateHeartNumber()
    {
        if (zooGame.Instance.CurrentPlayer.IsHeartFull())
        {
            return;
        }
        mLastCountDownTime = PlayerPrefs.GetInt(KEY_COUNT_DOWN, 0);
        long now = zooGame.Instance.GetCurrentTime();
        long time = now - mLastCountDownTime;
        int deltaHeart = (int)time / COUNT_DOWN_TIME;
        int hearNumber = zooGame.Instance.CurrentPlayer.HeartNumber;

        // Reaching the cap deletes the key, so timing resumes only when a heart is spent.
        if (hearNumber + deltaHeart >= Player.MAX_GIFT_HEART)
        {
            zooGame.Instance.CurrentPlayer.HeartNumber = Player.MAX_GIFT_HEART;
            PlayerPrefs.DeleteKey(KEY_COUNT_DOWN);
        }
        else
        {
            zooGame.Instance.CurrentPlayer.HeartNumber = Mathf.Clamp(hearNumber + deltaHeart, 0, Player.MAX_GIFT_HEART);

            //calculate next time
            int timeCount = (int)time % COUNT_DOWN_TIME;

            int currentTime = (int)zooGame.Instance.GetCurrentTime();

            mLastCountDownTime = currentTime - timeCount;
            PlayerPrefs.SetInt(KEY_COUNT_DOWN, mLastCountDownTime);
            mInCountDown = true;
        }

        zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.HEART, zooGame.Instance.CurrentPlayer.HeartNumber);
    }

    /// <summary>
    /// A heart count below the cap starts a fresh interval only when none is running, so spending a
    /// heart mid-countdown keeps the current timing.
    /// </summary>
    private void ConsumeGoodChanged(object arg1, object arg2)
    {
        if ((int)arg1 != (int)ConsumeType.HEART)
        {
            return;
        }

        if ((int)arg2 < Player.MAX_GIFT_HEART && !mInCountDown)
        {
            ResetCountDownTime();
        }
    }

    private void ResetCountDownTime()
    {
        int currentTime = (int)zooGame.Instance.GetCurrentTime();
        mLastCountDownTime = currentTime;
        PlayerPrefs.SetInt(KEY_COUNT_DOWN, currentTime);
    }

    void OnDisable()
    {
        zooGame.Instance.EventManager.UserConsumeGoodChanged -= ConsumeGoodChanged;
    }

    // Use this for initialization
    void Start()
    {

    }

    private void UpdateCountDown()
    {
        // leftTime can fall below 0 after a long gap; each such frame adds one heart and moves the
        // start on by one interval, so a backlog is paid out one heart per frame.
        int deltaTime = (int)(zooGame.Instance.GetCurrentTime() - mLastCountDownTime);

        int leftTime = COUNT_DOWN_TIME - deltaTime;
        if (CountDown != null)
        {
            CountDown(leftTime);
        }

        if (leftTime <= 0)
        {
            IncreaseHeart();
        }
    }

    private void IncreaseHeart()
    {
        if (zooGame.Instance.CurrentPlayer.IsHeartFull())
        {
            return;
        }

        zooGame.Instance.CurrentPlayer.HeartNumber++;
        zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.HEART, zooGame.Instance.CurrentPlayer.HeartNumber);

        if (zooGame.Instance.CurrentPlayer.IsHeartFull())
        {
            PlayerPrefs.DeleteKey(KEY_COUNT_DOWN);
        }
        else
        {
            // The next interval starts where this one ended, so the seconds past it and any
            // further hearts earned while the app was away are kept.
            mLastCountDownTime += COUNT_DOWN_TIME;
            PlayerPrefs.SetInt(KEY_COUNT_DOWN, mLastCountDownTime);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (zooGame.Instance.CurrentPlayer.IsHeartFull())
        {
            mInCountDown = false;
            return;
        }

        mInCountDown = true;

        UpdateCountDown();
    }
}
