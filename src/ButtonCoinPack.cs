/*
 * Sells a coin pack through an in-app purchase and adds the coins when the store reports the
 * purchase as bought. Each enable rebinds the OnBought callbacks of purchase entries 0 to 3 to
 * this instance and shows the price of entry coinPackAppID. A release requests that entry, and its
 * callback adds a fixed amount and refreshes the coin label.
 */
using UnityEngine;

public class ButtonCoinPack : MonoBehaviour
{
	public ButtonHandler buttonHandler;
	public tk2dTextMesh coinPrice;
	public int coinPackAppID;
	public CurrencyManager currencyManager;
	public tk2dTextMesh coinLabel;
	
	void Start()
	{
		buttonHandler.buttonReleaseEvent += RequestCoins;	
	}
	
	void OnEnable(){
		AVAppConstants.InAppPurchases[0].OnBought = CoinPack1;
		AVAppConstants.InAppPurchases[1].OnBought = CoinPack2;
		AVAppConstants.InAppPurchases[2].OnBought = CoinPack3;
		AVAppConstants.InAppPurchases[3].OnBought = CoinPack4;
		string price = AVAppConstants.InAppPurchases[coinPackAppID].Price;
		// A null or empty price falls back to the "No Connection" text.
		if(!string.IsNullOrEmpty(price)){
			coinPrice.text = price;
		}
		else{
			coinPrice.text = "No Connection";
		}
	}
	
	void GiveCoins(int amount){
		GoogleAnalytics.m_Instance.LogEvent("IAPBuyCoinSuccess", "Pack" + coinPackAppID.ToString(), string.Empty, 0);
		currencyManager.AddCoins(amount);
		coinLabel.text = currencyManager.GetCoins().ToString("N0");
	}
	
	void CoinPack1(){
		GiveCoins(750);
	}
	
	void CoinPack2(){
		GiveCoins(3000);
	}
	
	void CoinPack3(){
		GiveCoins(6500);
	}
	
	void CoinPack4(){
		GiveCoins(12500);
	}
	
	void RequestCoins(object sender, System.EventArgs e)
	{
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);	
		AVInAppUnity.Instance.RequestPurchase(AVAppConstants.InAppPurchases[coinPackAppID]);
		GoogleAnalytics.m_Instance.LogEvent("IAPBuyCoinClick", "Pack" + coinPackAppID.ToString(), string.Empty, 0);
	}
	
	void Update()
	{
	}
}
