using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static, so the references outlive this component. An IAPManager in a later scene sees them
	/// already set and does not initialize again.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// These ids are matched against purchases with ordinal, case-sensitive equality. They are
	/// registered once at initialization, so changing them afterwards stops lookups and
	/// ProcessPurchase from matching.
	/// </summary>
	public static string PRODUCT_Remove_Ads = "nailhit_ads_remove";

	public static string PRODUCT_Pack1 = "nail_hit_pack1";
	public static string PRODUCT_Pack2 = "nail_hit_pack2";
	public static string PRODUCT_Pack3 = "nail_hit_pack3";
	public static string PRODUCT_Pack4 = "nail_hit_pack4";
	public static string PRODUCT_Pack5 = "nail_hit_pack5";
	public static string PRODUCT_Pack6 = "nail_hit_pack6";

	public static IAPManager Instance { get; set; }

	private static Action<bool> bt;


	void Awake()
	{
		// The last instance to wake replaces Instance. Earlier instances keep running and still
		// act as store listeners if they were the one passed to Initialize.
		Instance = this;
	}


	void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}


	/// <summary>
	/// Once both references are set, calling this again does nothing. After OnInitializeFailed they
	/// stay null, so a later call starts a fresh Initialize.
	/// </summary>
	public void InitializePurchasing()
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Add a product to sell / restore by way of its identifier, associating the general identifier
		// with its store-specific identifiers.
		builder.AddProduct(PRODUCT_Remove_Ads, ProductType.NonConsumable);

		// All packs are NonConsumable, so each one can be bought only once per account and is
		// eligible for restore.
		builder.AddProduct(PRODUCT_Pack1, ProductType.NonConsumable);
		builder.AddProduct(PRODUCT_Pack2, ProductType.NonConsumable);
		builder.AddProduct(PRODUCT_Pack3, ProductType.NonConsumable);
		builder.AddProduct(PRODUCT_Pack4, ProductType.NonConsumable);
		builder.AddProduct(PRODUCT_Pack5, ProductType.NonConsumable);
		builder.AddProduct(PRODUCT_Pack6, ProductType.NonConsumable);

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}


	/// <summary>
	/// Both references are set together in OnInitialized, so checking both guards against partial
	/// state.
	/// </summary>
	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	//  BUY FUNCTIONS
	public void BuyRemove_Ads()
	{
		BuyProductID(PRODUCT_Remove_Ads);
	}


	public void Buy_Pack1()
	{
		BuyProductID(PRODUCT_Pack1);
	}

	public void Buy_Pack2()
	{
		BuyProductID(PRODUCT_Pack2);
	}

	public void Buy_Pack3()
	{
		BuyProductID(PRODUCT_Pack3);
	}

	public void Buy_Pack4()
	{
		BuyProductID(PRODUCT_Pack4);
	}

	public void Buy_Pack5()
	{
		BuyProductID(PRODUCT_Pack5);
	}

	public void Buy_Pack6()
	{
		BuyProductID(PRODUCT_Pack6);
	}

	private void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ...
			if (product != null && product.availableToPurchase)
			{
				// No reward is given here. The outcome arrives later in ProcessPurchase or
				// OnPurchaseFailed.
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
				// ... report the product look-up failure situation  
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else
		{
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or
			// retrying initiailization.
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			// Restore is only attempted on iPhone and macOS players. Other platforms fall through
			// to the log below.
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) =>
			{
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}


	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}


	/// <summary>
	/// The references stay null after failure, so buying and restoring only log until
	/// initialization is retried.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	/// <summary>
	/// Called for new purchases and for transactions the store restores, so the same pack can
	/// arrive more than once. Every branch ends in Complete, including unrecognized ids, so the
	/// store finishes those transactions and does not deliver them again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Remove_Ads, StringComparison.Ordinal))
		{
			Debug.Log("You just bought RemoveAds");
			// The flag is written before any scene lookup, so it is stored even if a later lookup
			// throws.
			PlayerPrefs.SetInt("HideAds", 1);

			// The scene decides which object refreshes its no-ads state. MainMenu needs an object
			// tagged GameController with MainMenu, and every other scene needs one tagged
			// AllPopUps with PopUps_Script.
			if (Application.loadedLevelName == "MainMenu")
			{
				GameObject.FindGameObjectWithTag("GameController").gameObject.GetComponent<MainMenu>().CheckPurchased_NoAds();
			}
			else
			{
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().CheckPurchased_NoAds();
			}

			// An object tagged NailStore with a Store component is required in whichever scene is
			// loaded when the purchase lands.
			GameObject.FindGameObjectWithTag("NailStore").gameObject.GetComponent<Store>().CheckPurchased_NoAds();

			DMAD.Instance.HideAllBanner();

		}


		// MONEY

		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack1, StringComparison.Ordinal))
		{
			Debug.Log("You just bought Pack 1");

			// PackId is assigned first and the PlayerPrefs key is built from it, so pack 1 writes
			// "Pack1" = 1.
			GameManager.Instance.PackId = 1;
			PlayerPrefs.SetInt("Pack" + GameManager.Instance.PackId, 1);

			// The NailStore-tagged object must also carry IAPModel, which each pack branch reaches
			// the same way.
			GameObject.FindGameObjectWithTag("NailStore").gameObject.GetComponent<IAPModel>().GiveReward();

			// The dialogs are only swapped during gameplay. In other scenes the pack is recorded
			// and rewarded with no dialog.
			if (Application.loadedLevelName == "GP_Scene")
			{
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Hide_IAP_Dialogs();
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Show_Congrats_IAP_Dialog();
			}
		}


		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack2, StringComparison.Ordinal))
		{
			Debug.Log("You just bought Pack 2");

			GameManager.Instance.PackId = 2;
			PlayerPrefs.SetInt("Pack" + GameManager.Instance.PackId, 1);

			GameObject.FindGameObjectWithTag("NailStore").gameObject.GetComponent<IAPModel>().GiveReward();

			if (Application.loadedLevelName == "GP_Scene")
			{
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Hide_IAP_Dialogs();
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Show_Congrats_IAP_Dialog();
			}

		}


		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack3, StringComparison.Ordinal))
		{
			Debug.Log("You just bought Pack3");
			GameManager.Instance.PackId = 3;
			PlayerPrefs.SetInt("Pack" + GameManager.Instance.PackId, 1);

			GameObject.FindGameObjectWithTag("NailStore").gameObject.GetComponent<IAPModel>().GiveReward();

			if (Application.loadedLevelName == "GP_Scene")
			{
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Hide_IAP_Dialogs();
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Show_Congrats_IAP_Dialog();
			}

		}


		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack4, StringComparison.Ordinal))
		{
			Debug.Log("You just bought Pack4");
			GameManager.Instance.PackId = 4;
			PlayerPrefs.SetInt("Pack" + GameManager.Instance.PackId, 1);

			GameObject.FindGameObjectWithTag("NailStore").gameObject.GetComponent<IAPModel>().GiveReward();

			if (Application.loadedLevelName == "GP_Scene")
			{
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Hide_IAP_Dialogs();
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Show_Congrats_IAP_Dialog();
			}

		}


		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack5, StringComparison.Ordinal))
		{
			Debug.Log("You just bought Pack5");
			GameManager.Instance.PackId = 5;
			PlayerPrefs.SetInt("Pack" + GameManager.Instance.PackId, 1);

			GameObject.FindGameObjectWithTag("NailStore").gameObject.GetComponent<IAPModel>().GiveReward();

			if (Application.loadedLevelName == "GP_Scene")
			{
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Hide_IAP_Dialogs();
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Show_Congrats_IAP_Dialog();
			}

		}


		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack6, StringComparison.Ordinal))
		{
			Debug.Log("You just bought Pack6");
			GameManager.Instance.PackId = 6;
			PlayerPrefs.SetInt("Pack" + GameManager.Instance.PackId, 1);

			GameObject.FindGameObjectWithTag("NailStore").gameObject.GetComponent<IAPModel>().GiveReward();

			if (Application.loadedLevelName == "GP_Scene")
			{
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Hide_IAP_Dialogs();
				GameObject.FindGameObjectWithTag("AllPopUps").gameObject.GetComponent<PopUps_Script>().Show_Congrats_IAP_Dialog();
			}
		}

		else
		{
			// No reward or PlayerPrefs write happens for an id that matches none of the constants.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// This logs the store-specific id, which can differ from the id used in ProcessPurchase.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
