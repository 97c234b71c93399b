using UnityEngine;

/// <summary>
/// In-app purchases through the app store: 0 double coins, 1 to 4 coin packs, 5 no ads. A paid answer grants the product,
/// queues its analytics record and saves the profile.
/// </summary>
public class MyIap : MonoBehaviour
{
	public static MyIap instance;
	// Store prices per product; "null" marks a price not fetched, which UpgradeState leaves as it is.
	public string[] localizedPriceValue = { "null", "null", "null", "null", "null", "null" };
	string[] productIds = { "double_coins", "stack_of_coins", "pile_of_coins", "bag_of_coins", "chest_of_coins", "remove_ads" };
	int[] coinPacks = { 0, 1000, 3000, 8000, 20000, 0 };

	void Awake()
	{
		instance = this;
	}

	public void proceedToPurchase(int product)
	{
		AppStore.Purchase(productIds[product], OnPurchaseAnswered);
	}

	void OnPurchaseAnswered(string productId, bool paid)
	{
		if (!paid)
		{
			Debug.Log("Purchase not completed: " + productId);
			return;
		}
		int product = System.Array.IndexOf(productIds, productId);
		if (product == 0)
		{
			Global.playerProfile.isDoubleCoinsPurchased = true;
			FlurryClass.setFlurryEvent(2);
		}
		else if (product == 5)
		{
			Global.playerProfile.isNoAdsPurchased = true;
			FlurryClass.setFlurryEvent(4);
		}
		else
		{
			Global.playerProfile.coinType = productId;
			Global.playerProfile.amountOfCoins = coinPacks[product];
			Global.playerProfile.totalCoins += coinPacks[product];
			FlurryClass.setFlurryEvent(6);
		}
		Global.playerProfile.SaveProfile();
	}
}
