using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Static wrapper over native iOS store functions. The native symbols exist only in the iOS player,
/// so every public call checks the platform first. Elsewhere it does nothing or returns false.
/// </summary>
public class UnityIOSIAPKit : MonoBehaviour
{
    /// <summary>
    /// 购买结果回调
    /// </summary>
    /// <param name="iapType">购买结果</param>
    public delegate void PickedCallback(IAPMsgType iapType);

    private static UnityIOSIAPKit _current;
    static private bool initialized = false;

    public static UnityIOSIAPKit Current
    {
        get
        {
            Initialize();
            return _current;
        }
    }

    /// <summary>
    /// Outside play mode nothing is created and Current stays null. The flag is set only once a
    /// component is actually made.
    /// </summary>
    static private void Initialize()
    {
        if (!initialized)
        {
            if (!Application.isPlaying)
            {
                return;
            }

            initialized = true;

            GameObject g = new GameObject("_IAPComponent");
            _current = g.AddComponent<UnityIOSIAPKit>();
            // Kept across scene loads so the stored purchase callback survives level changes.
            GameObject.DontDestroyOnLoad(g);
        }
    }

    private PickedCallback mCallback;

	/// <summary>
	/// 启动Transaction 监听服务器返回信息
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _startup();


	/// <summary>
	/// ini store
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _iniStore();

	/// <summary>
	/// 查询玩家是否可以购买物品
	/// </summary>
	/// <returns><c>true</c>, if process payments was caned, <c>false</c> otherwise.</returns>
	[DllImport ("__Internal")]
	private static extern bool _canProcessPayments ();

	/// <summary>
	/// Determine whether this instance is process payments.
	/// </summary>
	/// <returns><c>true</c> if this instance is process payments; otherwise, <c>false</c>.</returns>
	[DllImport ("__Internal")]
	private static extern bool _isProcessPayments();


	/// <summary>
	/// Purchase the item.
	/// </summary>
	/// <param name="identifier">identifyID.</param>
	[DllImport("__Internal")]
	private static extern void _purchaseItem(string identifier);


	//-Note: 值传递是通过OC异步执行 IOSPaymentProtocol 
	/// <summary>
	/// 启动服务器
	/// </summary>
	public static void Init()
	{
		Start();
		IniIAPStore ();
	}
	/// <summary>
	/// 平台检测
	/// </summary>
	public static void Start()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_startup();
		}
	}

	/// <summary>
	/// ini store
	/// </summary>
	public static void IniIAPStore()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			_iniStore();
		}
	}
		
	/// <summary>
	/// 是否允许付费
	/// </summary>
	/// <returns><c>true</c>, can process payments, <c>false</c> if IAP is disabled.</returns>
	public static bool CanProcessPayments()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _canProcessPayments();
		}
		return false;
	}

	/// <summary>
	/// 标记是否付费 
	/// </summary>
	/// <returns><c>true</c>, a payment request has been processed, <c>false</c> is no request is being processed.</returns>
	public static bool IsProcessPayments()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _isProcessPayments();
		}
		return false;
	}
		
	/// <summary>
	/// 发起购买请求
	/// </summary>
	/// <param name="identifier">你所在itunerconnect添加的商品ID</param>
	/// <param name="callback">callback.</param>
	public static void PurchaseItem(string identifier, PickedCallback callback)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{            
			// Only one callback is held. Starting a second purchase replaces the callback of the
			// first.
			Current.mCallback = callback;
			_purchaseItem(identifier);
		}
	}
}
