/*
 * Runs the store screen as a menu state. OnEnter draws the level pips and next prices for the
 * shield, magnet and multiplier upgrades, plus the head-start and mega-start counts, the
 * resurrection status, purchase flags and localized IAP prices. Upgrade and consumable buttons
 * check the profile coin total, deduct the price, update achievement tallies and save. IAP buttons
 * pass an index to MyIap. The ad methods move the coin-revive object and show or hide the video
 * button depending on ad availability, connection and whether a video was already watched. A
 * not-enough-coins popup and a no-internet popup are closed by OnBack before it leaves the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeState : MenuState 
{
	/// <summary>
	/// OnEnter and localizeIapPriceText write indices 0 to 5, so at least six labels are required.
	/// </summary>
	public Text[] priceList;
	public RectTransform rectStore;
	public ScrollRect scrollStore;
	
	public GameObject Upgrade;
	
	/// <summary>
	/// Pip i is lit when level i is owned; the profile counters index into these arrays.
	/// </summary>
	public GameObject[] shieldLevel;
	public GameObject[] magnetLevel;
	public GameObject[] doubleLevel;
	public static UpgradeState instance;
	public Text totalCoins;

	public GameObject headStartButton;
	public Text headStartCoins;
	public Text headStartCounter;

	public GameObject megaStartButton;
	public Text megaStartCoins;
	public Text megaStartCounter;

	public GameObject resurrectionButton;
	public Text resurrectionCoins;	
	public GameObject resurrectionActiveText;

	public GameObject shieldButton;
	public Text shieldCoins;
	public GameObject shieldMaxed;

	public GameObject magnetButton;
	public Text magnetCoins;
	public GameObject magnetMaxed;

	public GameObject doubleButton;
	public Text doubleCoins;
	public GameObject doubleMaxed;

	public GameObject notEnoughCoinsPopUp;
	
	public GameObject noAdsBoughtText;
	public GameObject doubleCoinsBoughtText;
	public GameObject noAdsButton;
	public GameObject doubleCoinsButton;
	
	public GameObject noInternet;
	public GameObject disableWatchVideo;
	
	public GameObject coinRevive;
	public GameObject videoWatchBtnRevive; 
	/// <summary>
	/// The coin-revive object's position from the scene; it is used when no video ad is offered.
	/// </summary>
	private Vector3 coinReviveOrigpos;
	/// <summary>
	/// Same x and z as the original, with a fixed y; it is used while a video ad is ready.
	/// </summary>
	private Vector3 coinReviveChangedpos;
	
	public AudioSource sound;
	
	public static bool playerHasDied = false;
	
	void Start()
	{
		stateID = StateID.Upgrade;
		enabled = false;
		// Loads saved upgrade levels and consumable counts so the displays in OnEnter have values.
		Global.playerProfile.LoadPowerUpLevels();
		Global.playerProfile.LoadExtraPowers();
		
		if(UpgradeState.instance == null)
		{
			instance = this;
		}
		
		coinReviveOrigpos = coinRevive.transform.localPosition;
		coinReviveChangedpos = new Vector3(coinReviveOrigpos.x, -171f, coinReviveOrigpos.z);
	}

	public void AdsBtnFunctionality()
	{
		// If an ad is ready, the video option is offered. Otherwise the option is hidden and a
		// fetch is requested, so a later call may find one.
		if(HZIncentivizedAd.isAvailable("default")) //check for default zone
		{
			doFunctionalityForAds(true);
		}
		else
		{
			doFunctionalityForAds(false);
			coinRevive.transform.localPosition = coinReviveOrigpos;
			HZIncentivizedAd.fetch("default");
		}
	}
	
	public void doFunctionalityForAds(bool status)
	{
		// Once Global.videoWatched is set, the video button stays hidden and the coin revive stays
		// at its original position, whatever the status.
		if(!Global.videoWatched)
		{
			if(status)
			{
				coinRevive.transform.localPosition = coinReviveChangedpos;
			}
			else
			{
				coinRevive.transform.localPosition = coinReviveOrigpos;
			}
			
			// Even with an ad ready, the button is hidden when there is no connection.
			if(Global.playerProfile.checkInternetConnection())
			{
				videoWatchBtnRevive.SetActive(status);
			}
			else
			{
				videoWatchBtnRevive.SetActive(false);
			}			
		}
		else
		{
			coinRevive.transform.localPosition = coinReviveOrigpos;
			videoWatchBtnRevive.SetActive(false);
		}
		
		
		// This follows only ad availability, not videoWatched.
		disableWatchVideo.SetActive(!status);
	}
	
	void LateUpdate()
	{
		// The label is compared as a number, so it is rewritten only when the coin total differs.
		if(int.Parse(totalCoins.text) != Global.playerProfile.totalCoins)
		{
			totalCoins.text = Global.playerProfile.totalCoins.ToString();
		}
	}
	
	public override void OnEnter() 
	{
		enabled = true;
		
		ResetScroll();
		
		Upgrade.SetActive(true);
		ShieldLevelDisplay();
		DoubleLevelDisplay();
		MagnetLevelDisplay();
		
		// A count of zero or less hides the label; HeadStart and MegaStart show it again after a
		// purchase.
		if(Global.playerProfile.headStartCounter <= 0)
		{
			headStartCounter.text = "0";
			headStartCounter.gameObject.SetActive(false);
		} else {
			headStartCounter.gameObject.SetActive(true);
			headStartCounter.text = Global.playerProfile.headStartCounter.ToString();
		}
		
		if(Global.playerProfile.megaStartCounter <= 0)
		{
			megaStartCounter.text = "0";
			megaStartCounter.gameObject.SetActive(false);
		} else {
			megaStartCounter.gameObject.SetActive(true);
			megaStartCounter.text = Global.playerProfile.megaStartCounter.ToString();		
		}

		// These branches only hide buy buttons; nothing here shows them again when a flag is
		// false.
		if(Global.playerProfile.isDoubleCoinsPurchased)
		{
			doubleCoinsBoughtText.SetActive(true);
			doubleCoinsButton.SetActive(false);
		}
		
		if(Global.playerProfile.isNoAdsPurchased)
		{
			noAdsBoughtText.SetActive(true);
			noAdsButton.SetActive(false);
		}
		
		resurrectionButton.SetActive(!Global.playerProfile.isResurrectionActivated);
		resurrectionActiveText.SetActive(Global.playerProfile.isResurrectionActivated);
		
		// Entries whose text is "null" are skipped, so those labels keep their current text.
		for(int localized=0;localized<6;localized++)
		{
     	if(MyIap.instance.localizedPriceValue[localized]!="null")
		priceList[localized].text = MyIap.instance.localizedPriceValue[localized];
		}
	}
	
	/// <summary>
	/// Performs the same price copy as the end of OnEnter, as a separate entry point.
	/// </summary>
	public void localizeIapPriceText()
	{
		for(int localized=0;localized<6;localized++)
		{
     	if(MyIap.instance.localizedPriceValue[localized]!="null")
		priceList[localized].text = MyIap.instance.localizedPriceValue[localized];
		}
	}
	
	public override void OnExit() 
	{
		enabled = false;
		Upgrade.SetActive(false);
	}

	public override void OnBack() 
	{
		// Each Back press closes one open popup, the not-enough-coins popup first. Only when
		// neither popup is open does the screen change to backID.
		if(notEnoughCoinsPopUp.activeSelf)
		{
			notEnoughCoinsPopUp.SetActive(false);
			return;
		}
		
		if(noInternet.activeSelf)
		{
			noInternet.SetActive(false);
			return;
		}
		
		enabled = false;
		ResetScroll();
		
		GetComponent<MenuSystem>().changeState(backID, true);
	}
	
	public void ResetScroll()
	{
		scrollStore.StopMovement();
		// StopMovement halts scroll inertia first, then the content is placed at a fixed y while x
		// and z are kept.
		rectStore.anchoredPosition3D = new Vector3(rectStore.anchoredPosition3D.x, -879.4864f, rectStore.anchoredPosition3D.z);
	}

	/// <summary>
	/// The counter is raised before the price check, so the price charged is that of the new level.
	/// For example, counter 1 becomes 2, prices[2] is charged, and the label shows prices[3], or
	/// maxed if 3 equals the array length. On a shortage, pip 2 is hidden and the counter returns
	/// to 1. Levels and profile are saved on every path.
	/// </summary>
	public void ShieldUpgrade()
	{
		if(Global.playerProfile.shieldCounter < (shieldLevel.Length-1))
		{
			Global.playerProfile.shieldCounter++;
		}		
		
		shieldLevel[Global.playerProfile.shieldCounter].SetActive(true);
		
		if(Global.playerProfile.shieldCounter < Global.playerProfile.shieldLevelPrices.Length)
		{
			if(Global.playerProfile.totalCoins >= Global.playerProfile.shieldLevelPrices[Global.playerProfile.shieldCounter])
			{
				if((Global.playerProfile.shieldCounter+1) < Global.playerProfile.shieldLevelPrices.Length)
				{
					shieldCoins.text = Global.playerProfile.shieldLevelPrices[Global.playerProfile.shieldCounter+1].ToString();
				}
				else
				{
					shieldButton.SetActive(false);
					shieldMaxed.SetActive(true);
				}
				
				Global.playerProfile.upgradableItem = "Shield";
				// The one-based number of the level just bought; index 2 gives 3.
				Global.playerProfile.upgradeNumber = Global.playerProfile.shieldCounter + 1;
				Global.playerProfile.totalCoins -= Global.playerProfile.shieldLevelPrices[Global.playerProfile.shieldCounter];
				
				// Holds the price just paid.
				Global.playerProfile.amountOfCoins = Global.playerProfile.shieldLevelPrices[Global.playerProfile.shieldCounter];
				
				Global.achievements.spentCoins+=Global.playerProfile.shieldLevelPrices[Global.playerProfile.shieldCounter];
				Global.achievements.upgradeCounter++;
				Global.achievements.SaveAchievements();
				
				Global.achievements.buyUpgradeAchievement();
				Global.achievements.spentCoinAchievement();
				
				FlurryClass.setFlurryEvent(11);					
			}
			else
			{
				notEnoughCoinsPopUp.SetActive(true);
				shieldLevel[Global.playerProfile.shieldCounter].SetActive(false);
				Global.playerProfile.shieldCounter--;
			}
		}
		else
		{
			shieldButton.SetActive(false);
			shieldMaxed.SetActive(true);
		}
		
		Global.playerProfile.SavePowerUpLevels();	
		Global.playerProfile.SaveProfile();
	}
	
	/// <summary>
	/// The same flow as ShieldUpgrade, except every step sits inside the length guard. When the
	/// last pip is already lit, only the saves run.
	/// </summary>
	public void MagnetUpgrade()
	{
		if(Global.playerProfile.magnetCounter < (magnetLevel.Length-1))
		{
			Global.playerProfile.magnetCounter++;				
			magnetLevel[Global.playerProfile.magnetCounter].SetActive(true);
			
			if(Global.playerProfile.magnetCounter < Global.playerProfile.magnetLevelPrices.Length)
			{
				if(Global.playerProfile.totalCoins >= Global.playerProfile.magnetLevelPrices[Global.playerProfile.magnetCounter])
				{
						if((Global.playerProfile.magnetCounter+1) < Global.playerProfile.magnetLevelPrices.Length)
						{
							magnetCoins.text = Global.playerProfile.magnetLevelPrices[Global.playerProfile.magnetCounter+1].ToString();
						}
						else
						{
							magnetButton.SetActive(false);
							magnetMaxed.SetActive(true);
						}
					
					Global.playerProfile.upgradableItem = "Magnet";
					Global.playerProfile.upgradeNumber = Global.playerProfile.magnetCounter + 1;
					Global.playerProfile.totalCoins -= Global.playerProfile.magnetLevelPrices[Global.playerProfile.magnetCounter];	
					
					Global.playerProfile.amountOfCoins = Global.playerProfile.magnetLevelPrices[Global.playerProfile.magnetCounter];
										
					Global.achievements.upgradeCounter++;
					Global.achievements.spentCoins+=Global.playerProfile.magnetLevelPrices[Global.playerProfile.magnetCounter];
					Global.achievements.SaveAchievements();
		
					Global.achievements.buyUpgradeAchievement();
					Global.achievements.spentCoinAchievement();
					
					FlurryClass.setFlurryEvent(11);	
				}
				else
				{
						notEnoughCoinsPopUp.SetActive(true);
						magnetLevel[Global.playerProfile.magnetCounter].SetActive(false);
						Global.playerProfile.magnetCounter--;	
				}
			}
			else
			{
				magnetButton.SetActive(false);
				magnetMaxed.SetActive(true);
			}
		}
				
		Global.playerProfile.SavePowerUpLevels();
		Global.playerProfile.SaveProfile();
	}
	
	/// <summary>
	/// The same flow as ShieldUpgrade, using the multiplier arrays and counter.
	/// </summary>
	public void DoubleUpgrade()
	{
		if(Global.playerProfile.doubleCounter < (doubleLevel.Length - 1))
		{
		    Global.playerProfile.doubleCounter++;					
		}
		
		doubleLevel[Global.playerProfile.doubleCounter].SetActive(true);
		
		if(Global.playerProfile.doubleCounter < Global.playerProfile.doubleLevelPrices.Length)
		{
			if(Global.playerProfile.totalCoins >= Global.playerProfile.doubleLevelPrices[Global.playerProfile.doubleCounter])
			{
				if((Global.playerProfile.doubleCounter+1) < Global.playerProfile.doubleLevelPrices.Length)
				{
					doubleCoins.text = Global.playerProfile.doubleLevelPrices[Global.playerProfile.doubleCounter+1].ToString();
				}
				else
				{
					doubleButton.SetActive(false);
					doubleMaxed.SetActive(true);
				}
				
				Global.playerProfile.upgradableItem = "Multiplier";
				Global.playerProfile.upgradeNumber = Global.playerProfile.doubleCounter + 1;
				Global.playerProfile.totalCoins -= Global.playerProfile.doubleLevelPrices[Global.playerProfile.doubleCounter];
				
				Global.playerProfile.amountOfCoins = Global.playerProfile.doubleLevelPrices[Global.playerProfile.doubleCounter];	
					
				Global.achievements.spentCoins+=Global.playerProfile.doubleLevelPrices[Global.playerProfile.doubleCounter];
				Global.achievements.upgradeCounter++;
				Global.achievements.SaveAchievements();
								
				Global.achievements.buyUpgradeAchievement();
				Global.achievements.spentCoinAchievement();
					
				FlurryClass.setFlurryEvent(11);
			}
			else
			{
				notEnoughCoinsPopUp.SetActive(true);
				doubleLevel[Global.playerProfile.doubleCounter].SetActive(false);
				Global.playerProfile.doubleCounter--;	
			}		
		}
		else
		{
			doubleButton.SetActive(false);
			doubleMaxed.SetActive(true);
		}
		
		Global.playerProfile.SavePowerUpLevels();
		Global.playerProfile.SaveProfile();
	}	
	
	/// <summary>
	/// Lights pips 0 through the counter, then shows the next price or the maxed state. With five
	/// prices, counter 3 shows prices[4] and counter 4 is maxed because 5 &gt;= 5. A counter below
	/// zero lights no pips and shows prices[0].
	/// </summary>
	public void ShieldLevelDisplay()
	{
		for(int i = 0; i <= Global.playerProfile.shieldCounter; i++)
		{
			shieldLevel[i].SetActive(true);
		}
		
		if((Global.playerProfile.shieldCounter+1) >= Global.playerProfile.shieldLevelPrices.Length)
		{
			shieldButton.SetActive(false);
			shieldMaxed.SetActive(true);
		}
		else
		{
			if(Global.playerProfile.shieldCounter < 0)
			{
				shieldCoins.text = Global.playerProfile.shieldLevelPrices[0].ToString();
			}
			else
			{
				shieldCoins.text = Global.playerProfile.shieldLevelPrices[Global.playerProfile.shieldCounter + 1].ToString();
			}
		}
	}
	
	/// <summary>
	/// The same rules as ShieldLevelDisplay, for the magnet arrays.
	/// </summary>
	public void MagnetLevelDisplay()
	{
		for(int i = 0; i <= Global.playerProfile.magnetCounter; i++)
		{
			magnetLevel[i].SetActive(true);
		}
		
		if((Global.playerProfile.magnetCounter+1) >= Global.playerProfile.magnetLevelPrices.Length)
		{
			magnetButton.SetActive(false);
			magnetMaxed.SetActive(true);
		}
		else
		{
			if(Global.playerProfile.magnetCounter < 0)
			{
				magnetCoins.text = Global.playerProfile.magnetLevelPrices[0].ToString();
			}
			else
			{
				magnetCoins.text = Global.playerProfile.magnetLevelPrices[Global.playerProfile.magnetCounter + 1].ToString();
			}
		}
	}
	
	/// <summary>
	/// The same rules as ShieldLevelDisplay, for the multiplier arrays.
	/// </summary>
	public void DoubleLevelDisplay()
	{
		for(int i = 0; i <= Global.playerProfile.doubleCounter; i++)
		{
			doubleLevel[i].SetActive(true);
		}
		
		if((Global.playerProfile.doubleCounter+1) >= Global.playerProfile.doubleLevelPrices.Length)
		{
			doubleButton.SetActive(false);
			doubleMaxed.SetActive(true);
		}
		else
		{
			if(Global.playerProfile.doubleCounter < 0)
			{
				doubleCoins.text = Global.playerProfile.doubleLevelPrices[0].ToString();
			}
			else
			{
				doubleCoins.text = Global.playerProfile.doubleLevelPrices[Global.playerProfile.doubleCounter + 1].ToString();
			}
		}
	}

	/// <summary>
	/// The count is raised and saved with SaveExtraPowers. The coins are then deducted and saved
	/// with SaveProfile, and the spend is added to achievements.
	/// </summary>
	public void HeadStart()
	{
		if(Global.playerProfile.totalCoins >= Global.playerProfile.headStartPrice)
		{
			Global.playerProfile.singleUseItem = "HeadStart";
			Global.playerProfile.amountOfCoins = Global.playerProfile.headStartPrice;
			
			Global.playerProfile.headStartCounter++;
			Global.playerProfile.SaveExtraPowers();
			
			Global.playerProfile.totalCoins -= Global.playerProfile.headStartPrice;
			
			Global.playerProfile.SaveProfile();
			
			headStartCounter.text = Global.playerProfile.headStartCounter.ToString();
			// Both labels are refreshed, keeping the pair in step.
			megaStartCounter.text = Global.playerProfile.megaStartCounter.ToString();
			
			Global.achievements.spentCoins+=Global.playerProfile.headStartPrice;
			Global.achievements.SaveAchievements();
			
			Global.achievements.spentCoinAchievement();
			
			FlurryClass.setFlurryEvent(12);
			
			// Shows the label again, since OnEnter hides it at a count of zero.
			headStartCounter.gameObject.SetActive(true);
		} 
		else 
		{
			notEnoughCoinsPopUp.SetActive(true);
		}
	}
	
	public void MegaStart()
	{
		if(Global.playerProfile.totalCoins >= Global.playerProfile.megaStartPrice)
		{
			Global.playerProfile.singleUseItem = "MegaStart";
			Global.playerProfile.amountOfCoins = Global.playerProfile.megaStartPrice;
			
			Global.playerProfile.megaStartCounter++;
			Global.playerProfile.SaveExtraPowers();
			
			Global.playerProfile.totalCoins -= Global.playerProfile.megaStartPrice;
			
			Global.playerProfile.SaveProfile();
			
			headStartCounter.text = Global.playerProfile.headStartCounter.ToString();
			megaStartCounter.text = Global.playerProfile.megaStartCounter.ToString();
			
			Global.achievements.spentCoins+=Global.playerProfile.megaStartPrice;
			Global.achievements.SaveAchievements();
			
			Global.achievements.spentCoinAchievement();
			
			FlurryClass.setFlurryEvent(12);
			
			megaStartCounter.gameObject.SetActive(true);
		}
		else 
		{
			notEnoughCoinsPopUp.SetActive(true);
		}
	}
	
	/// <summary>
	/// Activates resurrection once. The buy button is swapped for the active text, and OnEnter
	/// keeps it hidden while the flag is set.
	/// </summary>
	public void Resurrection()
	{
		if(Global.playerProfile.totalCoins >= Global.playerProfile.resurrectionPrice)
		{
			resurrectionButton.SetActive(false);
			resurrectionActiveText.SetActive(true);
			
			Global.playerProfile.isResurrectionActivated = true;
			Global.playerProfile.SaveExtraPowers();
			Global.playerProfile.totalCoins -= Global.playerProfile.resurrectionPrice;
			
			Global.playerProfile.SaveProfile();
			
			Global.achievements.spentCoins+=Global.playerProfile.resurrectionPrice;
			Global.achievements.SaveAchievements();
			
			Global.achievements.spentCoinAchievement();
		}
		else 
		{
			notEnoughCoinsPopUp.SetActive(true);
		}
	}

	public void IAPDoubleCoins()
	{
		FlurryClass.setFlurryEvent(1);		
		// Each IAP button passes a fixed index (0 to 5) to MyIap.proceedToPurchase.
		MyIap.instance.proceedToPurchase(0);	
	}
	
	public void IAPStackOfCoins()
	{		
		FlurryClass.setFlurryEvent(5);
		MyIap.instance.proceedToPurchase(1);
	}
	
	public void IAPPileOfCoins()
	{
		FlurryClass.setFlurryEvent(5);
		MyIap.instance.proceedToPurchase(2);
	}
	
	public void IAPBagOfCoins()
	{
		FlurryClass.setFlurryEvent(5);
		MyIap.instance.proceedToPurchase(3);
	}
	
	public void IAPChestOfCoins()
	{
		FlurryClass.setFlurryEvent(5);
		MyIap.instance.proceedToPurchase(4);
	}
	
	public void IAPRemoveAds()
	{
		FlurryClass.setFlurryEvent(3);	
		MyIap.instance.proceedToPurchase(5);
	}
	
	public void ClosePopUp()
	{
		notEnoughCoinsPopUp.SetActive(false);
	}
	
	/// <summary>
	/// Without a connection, only the no-internet popup opens; OnBack closes it. If no ad is ready,
	/// a fetch is requested and show is called straight after.
	/// </summary>
	public void displayVideoAd()
	{
		if(!Global.playerProfile.checkInternetConnection())
		{
			noInternet.SetActive(true);
		} else {
			if (HZIncentivizedAd.isAvailable("default")) //check for default zone
			{
				HZIncentivizedAd.show("default");
				
			}
			else
			{
				HZIncentivizedAd.fetch("default");
				HZIncentivizedAd.show("default");
			}
		}
	}
}
