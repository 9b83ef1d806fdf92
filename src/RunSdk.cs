/*
 * Calls methods on the Android activity taken from UnityPlayer.currentActivity, for payment, a
 * floating view and exit. The object survives scene loads, and pressing Escape on Android asks the
 * activity to exit. paySingle maps a gold amount to a pay code and price, stores the callback and
 * starts billing. Handle_PayResult takes a result code string, closes the progress dialog, runs
 * the callback on success and shows a result message.
 */
using System;
using UnityEngine;


public class RunSdk:MonoBehaviour{

	public delegate void PayCallback();
	private PayCallback m_payCallback;
	/// <summary>
	/// The three arrays run in parallel, so index i pairs a pay code, a price and a gold amount.
	/// For example, "2150" gold maps to TOOL6 at "2.00".
	/// </summary>
	private String[] payCodeStrArray = new String[]{"TOOL1","TOOL6","TOOL7","TOOL8","TOOL9"};
	private String[] priceStrArray = new String[]{"1.00","2.00","3.00","4.00","5.00"};
	private String[] goldStrArray = new String[]{"1000","2150","3200","4300","5500"};

	// Use this for initialization
	void Start () {
	
	}

	
	void Awake(){
		UnityEngine.Object.DontDestroyOnLoad(gameObject);

	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Escape)){
				doExit();			
			}
		}
	}
	
	
	public void paySingle(String goldStr,PayCallback payCallback){
		m_payCallback = payCallback;
		// A gold string not found in the table starts no billing, but the callback is still
		// stored.
		for(int i=0;i<goldStrArray.Length;i++){
			if(goldStrArray[i] == goldStr){
				String payCodeStr = payCodeStrArray[i];
				String priceStr = priceStrArray[i];
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("showProgressDialog");//请稍后
				jo.Call("doBilling", payCodeStr,priceStr,goldStr);//设置计费点
			}
		}
	}

	public void showFloatView(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("showFloatView");
	}
	
	public void doExit(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("doExit");
	}
	
	private void Handle_PayResult(String payResultCodeStr){
		Debug.Log(payResultCodeStr);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("dismissProgressDialog");
		String desStr = string.Empty;
		// Only "1" runs the stored callback. "3" and "4" pick other messages, and any other code
		// shows empty text.
		if(payResultCodeStr == "1"){
			m_payCallback();
			desStr = "充值成功";
		}else if(payResultCodeStr == "3"){
			desStr = "取消充值";
		}else if(payResultCodeStr == "4"){
			desStr = "充值失败";
		}
		jo.Call("showPayResult",desStr);
	}
}
