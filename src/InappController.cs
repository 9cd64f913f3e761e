using UnityEngine;
using UnityEngine.Purchasing.Security;
using UnityEngine.Purchasing;

/// <summary>
/// Receives the Unity IAP callbacks. Store state is kept in static fields, so Buy, RestorePurchases
/// and IsInitialized work without a reference to the instance.
/// </summary>
public class InappController : MonoBehaviour, IStoreListener
{
	private static InappController singleton;
	private static bool created;
	public static IStoreController m_StoreController;
	public static IExtensionProvider m_StoreExtensionProvider;
	public static bool _isInit;
	public const string coin_6000="com.privirex.superhero.armor.6000coin";
	public const string coin_30000="com.privirex.superhero.armor.30000coin";
	public const string coin_20000="com.privirex.superhero.armor.20000coin";
	public const string gem_60="com.privirex.superhero.armor.60gem";
	public const string gem_200="com.privirex.superhero.armor.200gem";
	public const string mPackage="com.privirex.superhero.armor.mpackage";
	public const string gPackage="com.privirex.superhero.armor.gpackage";
	public const string raccoonPackage="com.privirex.superhero.armor.wildfire";
	public const string vulturePackage="com.privirex.superhero.armor.dazzler";
	public const string hornetPackage="com.privirex.superhero.armor.aqua";
	public const string leaderboardID = "YOUR_LEADERBOARD_ID";
	public delegate void BuyIAPSuccess (int type);
	public static event InappController.BuyIAPSuccess BuySuccessfully;

	private void Awake ()
	{

		// Only the first instance survives. A duplicate in a later scene destroys its own
		// GameObject, which keeps the callbacks bound to one listener.
		if (singleton != null) {
			Destroy (gameObject);
			return;
		}
		singleton = this;
		GameObject.DontDestroyOnLoad (gameObject);
	}

	void Start ()
	{
		// The store fields are static and outlive this object, so once a controller exists a new
		// instance does not initialise again.
		if (m_StoreController == null) {
			Init ();
		}

	}

	public void Init ()
	{
		
		if (IsInitialized ()) {
			return;
		}
		// Initialisation is asynchronous. Until OnInitialized stores both fields, Buy and
		// RestorePurchases only log and return.
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

		// Add Product
		builder.AddProduct (coin_6000, ProductType.Consumable);
		// Each consumable can be bought again once its previous purchase has completed.
		builder.AddProduct (coin_30000, ProductType.Consumable);
		builder.AddProduct (coin_20000, ProductType.Consumable);
		builder.AddProduct (gem_60, ProductType.Consumable);
		builder.AddProduct (gem_200, ProductType.Consumable);
		// Non-consumables stay owned, so an Apple restore hands them back through ProcessPurchase.
		// Consumables are not restored.
		builder.AddProduct (mPackage, ProductType.NonConsumable);
		builder.AddProduct (gPackage, ProductType.NonConsumable);
		builder.AddProduct (raccoonPackage, ProductType.NonConsumable);
		builder.AddProduct (vulturePackage, ProductType.NonConsumable);
		builder.AddProduct (hornetPackage, ProductType.NonConsumable);

//		 Login IAP
		UnityPurchasing.Initialize (this, builder);
	}


	public static bool IsInitialized ()
	{
		// OnInitialized sets both fields together, and nothing in this class clears them.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		// The failure is only logged. Purchases stay unavailable until Init is called again and
		// succeeds.
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public static void RestorePurchases ()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized ()) {
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ...
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.OSXPlayer) {
			// ... begin restoring purchases
			Debug.Log ("RestorePurchases started ...");



			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions ((result) => {
				// display popup.


				MNPopup m = new MNPopup ("Successful", "Your in-app purchases restore completed!");
				m.AddAction ("Ok", () => {
					return;
				});
				m.AddDismissListener(() => {					
					return;
				});				
				m.Show ();
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} else {
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}

	}










	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		bool validPurchase = true; // Presume valid for platforms with no R.V.

		// The validator checks each receipt against the tangle data and this app's identifier. A
		// receipt issued for another app fails with an IAPSecurityException.
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
			AppleTangle.Data(), Application.identifier);

		// Prepare the validator with the secrets we prepared in the Editor
		// obfuscation window.](
		try
		{
			// On Google Play, result has a single product ID; On Apple's stores it is a list.
			var result = validator.Validate(e.purchasedProduct.receipt);
			// For informational purposes, we list the receipt(s)
			Debug.Log("Receipt is valid. Contents:");
			foreach (IPurchaseReceipt productReceipt in result)
			{
				Debug.Log(productReceipt.productID);
				Debug.Log(productReceipt.purchaseDate);
				Debug.Log(productReceipt.transactionID);
			}
		}
		catch (IAPSecurityException)
		{
			// Only IAPSecurityException marks a receipt invalid. Any other exception thrown by
			// Validate leaves this method.
			Debug.Log("Invalid receipt, not unlocking content");
			validPurchase = false;
		}
		// inappid . xu ly cac inapp
		if (validPurchase) {
			
			// The reward is granted and saved before Complete is returned.
			BuySuccess (e.purchasedProduct.definition.id);
		} else {
			if (Application.systemLanguage == SystemLanguage.Vietnamese) {
				MNPopup m = new MNPopup ("Không thành công!", "Có vẻ bạn đang cố gắng thanh toán bằng một phương thức không hợp lệ!!!");
				m.AddAction ("Ok", () => {
					return;
				});
				m.AddDismissListener(() => {					
					return;
				});				
				m.Show ();
			} else {
				MNPopup m = new MNPopup ("Error!", "Payment failed!!!");
				m.AddAction ("Ok", () => {
					return;
				});
				m.AddDismissListener(() => {					
					return;
				});				
				m.Show ();

			}

		}
		// Complete is returned for valid and invalid receipts alike. The store therefore finishes
		// the transaction and does not deliver it again in either case.
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		
		// Nothing is granted, shown or saved here. This log is the only trace of the failure.
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

	public static void Buy (string productId)
	{

		// If Purchasing has been initialized ...
		if (IsInitialized ()) {
			// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
			Product product = m_StoreController.products.WithID (productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase) {
				// The reward arrives later through ProcessPurchase, never from this call.
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
				m_StoreController.InitiatePurchase (product);
			} else {
				// ... report the product look-up failure situation  
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		} else {
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
			Debug.Log ("BuyProductID FAIL. Not initialized.");
		}
	}

	// bat buoc phai consumable o day neu ko se bi payment nhieu lan o ham restore in apple. co the lay lai giao dien o apple

	public static void ConsumedProduct (string productId)
	{

		// If Purchasing has been initialized ...
		if (IsInitialized ()) {
			// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
			Product product = m_StoreController.products.WithID (productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase) {
				// This starts a purchase exactly as Buy does; it consumes nothing itself.
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
				m_StoreController.InitiatePurchase (product);
			} else {
				// ... report the product look-up failure situation  
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		} else {
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
			Debug.Log ("BuyProductID FAIL. Not initialized.");
		}
	}

	/// <summary>
	/// Runs for every valid receipt, whether new or restored. The case sets the amount, not the
	/// constant's name: coin_30000 adds 50000 coins, coin_20000 adds 30000, gem_60 adds 80 gems and
	/// gem_200 adds 300.
	/// </summary>
	public static void BuySuccess (string inAppID)
	{

		switch (inAppID) {
		case coin_6000:
			{
				GameManager.totalCoin += 6000;
				break;
			}
		case coin_30000:
			{
				GameManager.totalCoin += 50000;
				break;
			}
		case coin_20000:
			{
				GameManager.totalCoin += 30000;
				break;
			}
		case gem_60:
			{
				GameManager.totalGem += 80;
				break;
			}
		case gem_200:
			{
				GameManager.totalGem += 300;
				break;
			}
		case mPackage:
			{
				GameManager.totalCoin += 15000;
				GameManager.totalGem += 150;
				GameManager.totalPoint += 2000;
				GameManager.numberBookExp [2] += 2;
				break;
			}
		case gPackage:
			{
				GameManager.totalCoin += 30000;
				GameManager.totalGem += 300;
				GameManager.totalPoint += 3000;
				GameManager.numberBookExp [2] += 3;
				break;
			}
		case raccoonPackage:
			{
				// Hero packs write 1 to the hero's level instead of adding to it, so a repeat
				// delivery leaves the level at 1. The currencies and books are added again each
				// time.
				GameManager.levelPlayer [2] = 1;
				GameManager.totalCoin += 10000;
				GameManager.totalPoint += 1000;
				GameManager.totalGem += 100;
				GameManager.numberBookExp [2] += 1;
				break;
			}
		case vulturePackage:
			{
				GameManager.levelPlayer [3] = 1;
				GameManager.totalCoin += 28000;
				GameManager.totalPoint += 2800;
				GameManager.totalGem += 200;
				GameManager.numberBookExp [2] += 3;
				break;
			}
		case hornetPackage:
			{
				GameManager.levelPlayer [4] = 1;
				GameManager.totalCoin += 20000;
				GameManager.totalPoint += 2000;
				GameManager.totalGem += 150;
				GameManager.numberBookExp [2] += 2;
				break;
			}
		}
		// Saves even when the ID matched no case.
		SaveGameController.SaveAllGame ();

	}
}
