/*
 * Shop popup with three tab pages for hooks, lines and coins. The static Show and ShowWithCoinPage
 * methods open the window through uiRoot, set its panel depth to 7, choose the first page and keep
 * the window in the static Instance that Close reads. Each public buy method forwards the tap to a
 * Java method on the current Android activity. Each private _CallBack method applies one purchase
 * to UserData and refreshes MainMenuWindow, but only when its string argument is "0". Close fades
 * the window out and closes it once the fade ends.
 */
using UnityEngine;
using DG.Tweening;

public class ShopWindow : UIWindow 
{
	/// <summary>
	/// Set by Show and ShowWithCoinPage and cleared when the close fade finishes; Close does
	/// nothing while it is null.
	/// </summary>
	static ShopWindow Instance = null;
	public GameObject hookBtnNormal;
	public GameObject hookBtnGray;
	public GameObject lineBtnNormal;
	public GameObject lineBtnGray;
	public GameObject coinBtnNormal;
	public GameObject coinBtnGray;
	public GameObject hookRoot;
	public GameObject lineRoot;
	public GameObject coinRoot;
	
	public GameObject[] lineBuyNormal;
	public GameObject[] lineBuyGray;
	
	public GameObject[] selected;
	
	/// <summary>
	/// Stops a second fade from starting while one is running; it is reset just before the window
	/// is closed.
	/// </summary>
	bool isClosing = false;

	void Start () 
	{
		
	}
	
	void Update () 
	{
	}
	
	public static ShopWindow Show()
	{
		// Instance is overwritten with whatever showChildWindow returns, so the latest shown
		// window is the one Close acts on.
		Instance = uiRoot.root.showChildWindow<ShopWindow>("ShopWindow");
		Instance.gameObject.GetComponent<UIPanel>().depth = 7;
		Instance.ShowHookPage();
		return Instance;
	}
	
	public static ShopWindow ShowWithCoinPage()
	{
		Instance = uiRoot.root.showChildWindow<ShopWindow>("ShopWindow");
		Instance.gameObject.GetComponent<UIPanel>().depth = 7;
		Instance.ShowCoinPage();
		return Instance;
	}
	
	public static void Close()
	{
		// Calls made during the 0.3 second fade are ignored because isClosing is already true.
		if(Instance != null && !Instance.isClosing)
		{
			Instance.isClosing = true;
			// Fades to alpha 0 over 0.3 seconds; the window is closed only in Then, after the
			// tween ends.
			TweenA.Add(Instance.gameObject, 0.3f, 0.0f).Then(()=>{
				Instance.isClosing = false;
				// Instance is read here when the tween completes, so it must still refer to this
				// window; it is then nulled so a later Close does nothing.
				uiRoot.root.closeWindow<ShopWindow>(Instance);
				Instance = null;
			});
		}
	}
	
	public override void OnShow()
	{
		// Routes the back key to Close while the window is shown; OnClose unregisters it, so the
		// two calls must stay paired.
		BackKeyManager.registerBackEvent(()=>{
			Close();
		});
		
		// The highlight follows the stored hook type each time the window opens.
		UpdateSelected();
		
		EnterAnim(null, 0.3f);
		
	}
	
	public override void OnClose()
	{
		BackKeyManager.unregisterBackEvent();
	}
	
	public void OnCloseBtnDown()
	{
		Close();
	}
	
	//判断第几个lineBuyNormal，lineBuyGray 显示
	public void CheckLineBuyBtn(int idx){
		if(UserData.IsLineLocked(idx+1) == true){
			lineBuyNormal[idx].SetActive(true);
			lineBuyGray[idx].SetActive(false);
		}
		else{
			lineBuyNormal[idx].SetActive(false);
			lineBuyGray[idx].SetActive(true);
		}
	}
	
	public void ShowHookPage()
	{
		// Each page method sets the same nine objects: the chosen tab's button is normal and its
		// root is active, while the other two are gray and hidden.
		hookBtnNormal.SetActive(true);
		hookBtnGray.SetActive(false);
		lineBtnNormal.SetActive(false);
		lineBtnGray.SetActive(true);
		coinBtnNormal.SetActive(false);
		coinBtnGray.SetActive(true);
		hookRoot.SetActive(true);
		lineRoot.SetActive(false);
		coinRoot.SetActive(false);
		
	}
	
	public void ShowLinePage()
	{
		hookBtnNormal.SetActive(false);
		hookBtnGray.SetActive(true);
		lineBtnNormal.SetActive(true);
		lineBtnGray.SetActive(false);
		coinBtnNormal.SetActive(false);
		coinBtnGray.SetActive(true);
		hookRoot.SetActive(false);
		lineRoot.SetActive(true);
		coinRoot.SetActive(false);
		
		// The buy buttons are rechecked each time the page opens, so they follow the latest lock
		// flags.
		CheckLineBuyBtn(0);
		CheckLineBuyBtn(1);
		CheckLineBuyBtn(2);
	}
	
	public void ShowCoinPage()
	{
		hookBtnNormal.SetActive(false);
		hookBtnGray.SetActive(true);
		lineBtnNormal.SetActive(false);
		lineBtnGray.SetActive(true);
		coinBtnNormal.SetActive(true);
		coinBtnGray.SetActive(false);
		hookRoot.SetActive(false);
		lineRoot.SetActive(false);
		coinRoot.SetActive(true);
	}
	
	public void OnCloseBtnClick()
	{
		Close();
	}
	
	public void OnBuyHookItem1()
	{
		// Calls OnBuyHookItem1_OnClick on the current Unity Android activity; the using blocks
		// dispose the Java references, and this path needs the Android player.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OnBuyHookItem1_OnClick");
			}
		}
	}
	
	//购买的方向钩给玩家加朴素的钩子
	private void OnBuyHookItem1_CallBack(string num){
		// Only the string "0" applies the purchase; any other value leaves all state unchanged.
		// The money ratio is raised before UpdateMoneyRatio so the display reads the new value,
		// and UpdateSelected runs after OnSelectHook.
		if(num == "0"){
			print("11111");
			UserData.AddMoneyRatio(0.5f);
			MainMenuWindow.Instance.UpdateMoneyRatio();
			UserData.SetHookLockState(1, false);
			MainMenuWindow.Instance.OnSelectHook(1);
			UpdateSelected();
		}
	}
	
	public void OnBuyHookItem2()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OnBuyHookItem2_OnClick");
			}
		}
	}
	//购买的方向钩给玩家加青铜之钩
	private void OnBuyHookItem2_CallBack(string num){
		// Same steps as hook 1, with a ratio increase of 1 and hook 2.
		if(num == "0"){
			print("222222");
			UserData.AddMoneyRatio(1f);
			MainMenuWindow.Instance.UpdateMoneyRatio();
			UserData.SetHookLockState(2, false);
			MainMenuWindow.Instance.OnSelectHook(2);
			UpdateSelected();
		}
	}
	
	public void OnBuyHookItem3()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OnBuyHookItem3_OnClick");
			}
		}
	}
	//购买的方向钩给玩家加漂亮金钩
	private void OnBuyHookItem3_CallBack(string num){
		if(num == "0"){
			// Hook 3 adds 1.5 to the money ratio and also raises the gold ratio by 0.05, so 0.10
			// becomes 0.15.
			UserData.AddMoneyRatio(1.5f);
			MainMenuWindow.Instance.UpdateMoneyRatio();
			UserData.SetHookLockState(3, false);
			MainMenuWindow.Instance.OnSelectHook(3);
			UpdateSelected();
			UserData.SetGoldRatio(UserData.GetGoldRatio()+ 0.05f);
		}
	}
	
	public void OnBuyLineItem1()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				jo.Call("OnBuyLineItem1_OnClick");
			}
		}
	}
	//方向长线，上帝专线
	private void OnBuyLineItem1_CallBack(string num){
		if(num == "0"){
			print("OnBuyLineItem1");
			int lineLength = UserData.GetLengthLevel();
			lineLength = lineLength + 3;
			UserData.SetLengthLevel(lineLength);
			
			UserData.SetLineLockState(1, false);
			// The line type is set before UpdateLineColor and UpdateBehaviour are called.
			UserData.SetLineType(1);
			GamePlay.Instance.GetPlayer().UpdateLineColor();
			MainMenuWindow.Instance.UpdateBehaviour();
			// Only this line's button is refreshed; its index is one less than the line number.
			CheckLineBuyBtn(0);
		}
	}
	
	public void OnBuyLineItem2()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OnBuyLineItem2_OnClick");
			}
		}
	}
	//方向长线，冥界专线
	private void OnBuyLineItem2_CallBack(string num){
		if(num == "0"){
			
			int lineLength = UserData.GetLengthLevel();
			lineLength = lineLength+4;
			UserData.SetLengthLevel(lineLength);
			
			UserData.SetLineLockState(2, false);
			UserData.SetLineType(2);
			GamePlay.Instance.GetPlayer().UpdateLineColor();
			MainMenuWindow.Instance.UpdateBehaviour();
			CheckLineBuyBtn(1);
		}
	}
	
	public void OnBuyLineItem3()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OnBuyLineItem3_OnClick");
			}
		}
	}
	//方向长线，金刚专线
	private void OnBuyLineItem3_CallBack(string num){
		if(num == "0"){
			int lineLength = UserData.GetLengthLevel();
			lineLength = lineLength+5;
			UserData.SetLengthLevel(lineLength);
			UserData.SetLineLockState(3, false);
			UserData.SetLineType(3);
			GamePlay.Instance.GetPlayer().UpdateLineColor();
			MainMenuWindow.Instance.UpdateBehaviour();
			CheckLineBuyBtn(2);
		}
	}
	
	
	public void OnBuyCoinItem1()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OnBuyCoinItem1_OnClick");
			}
		}
	}
	//购买的获得用户2000游戏币
	private void OnBuyCoinItem1_CallBack(string num){
		if(num == "0"){
			print("OnBuyCoinItem1");
			// Coin packs change only the balance and the main menu's display; no lock, selection
			// or button in this window is touched.
			UserData.AddMoney(2000);
			MainMenuWindow.Instance.UpdateMoney(false);
			MainMenuWindow.Instance.UpdateBehaviour();
		}
	}
	
	public void OnBuyCoinItem2()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OnBuyCoinItem2_OnClick");
			}
		}
	}
	//购买的获得用户5000游戏币
	private void OnBuyCoinItem2_CallBack(string num){
		if(num == "0"){
			UserData.AddMoney(5000);
			MainMenuWindow.Instance.UpdateMoney(false);
			MainMenuWindow.Instance.UpdateBehaviour();
		}
	}
	
	
	public void OnBuyCoinItem3()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OnBuyCoinItem3_OnClick");
			}
		}
	}
	//购买的获得用户11000游戏币
	private void OnBuyCoinItem3_CallBack(string num){
		if(num == "0"){
			UserData.AddMoney(11000);
			MainMenuWindow.Instance.UpdateMoney(false);
			MainMenuWindow.Instance.UpdateBehaviour();
		}
	}
	
	public void UpdateSelected()
	{
		// Hook types 1 to 3 light selected[0] to selected[2]; any other value, such as 0, clears
		// all three highlights.
		if(UserData.GetHookType() == 1){
			selected[0].SetActive(true);
			selected[1].SetActive(false);
			selected[2].SetActive(false);
		}
		else if(UserData.GetHookType() == 2){
			selected[0].SetActive(false);
			selected[1].SetActive(true);
			selected[2].SetActive(false);
		}
		else if(UserData.GetHookType() == 3){
			selected[0].SetActive(false);
			selected[1].SetActive(false);
			selected[2].SetActive(true);
		}
		else{
			selected[0].SetActive(false);
			selected[1].SetActive(false);
			selected[2].SetActive(false);
		}
	}
	
}
