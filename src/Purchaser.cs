using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{

    public static Purchaser Instance { get; set; }
   
    public static string PRODUCT_100COINS = "coins100";
    public static string PRODUCT_250COINS = "coins250";
    public static string PRODUCT_500COINS = "coins500";
    public static string PRODUCT_1000COINS = "coins1000";
    public static string PRODUCT_5000COINS = "5000coins";
    public static string PRODUCT_NO_ADS = "ads9";

    
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    
    private void Awake()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if(disableAds == 1)
        {
            AdmobAd.Instance().DisableAd();
        }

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


        builder.AddProduct(PRODUCT_100COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_250COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_500COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_1000COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_5000COINS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);


        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }



    public void Buy100COINS()
    {
        BuyProductID(PRODUCT_100COINS);
    }

    public void Buy250COINS()
    {
        BuyProductID(PRODUCT_250COINS);
    }

    public void Buy500COINS()
    {
        BuyProductID(PRODUCT_500COINS);
    }

    public void Buy1000COINS()
    {
        BuyProductID(PRODUCT_1000COINS);
    }

    public void Buy5000COINS()
    {
        BuyProductID(PRODUCT_5000COINS);
    }

    public void BuyNoAds()
    {
        BuyProductID(PRODUCT_NO_ADS);
    }


    void BuyProductID(string productId)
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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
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


    // Called when Unity IAP is ready to make purchases.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {



        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_100COINS, StringComparison.Ordinal))
        {
            int noOfCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            noOfCoins = noOfCoins + 100;
            PlayerPrefs.SetInt("NoOfCoinsCollected", noOfCoins);

            Debug.Log("You have just bought 100 coins");
        }


        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_250COINS, StringComparison.Ordinal))
        {
            int noOfCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            noOfCoins = noOfCoins + 250;
            PlayerPrefs.SetInt("NoOfCoinsCollected", noOfCoins);


            Debug.Log("You have just bought 250 coins");
        }


        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_500COINS, StringComparison.Ordinal))
        {
            int noOfCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            noOfCoins = noOfCoins + 500;
            PlayerPrefs.SetInt("NoOfCoinsCollected", noOfCoins);


            Debug.Log("You have just bought 500 coins");
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1000COINS, StringComparison.Ordinal))
        {
            int noOfCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            noOfCoins = noOfCoins + 1000;
            PlayerPrefs.SetInt("NoOfCoinsCollected", noOfCoins);

            Debug.Log("You have just bought 1000 coins");
        }


        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_5000COINS, StringComparison.Ordinal))
        {
            int noOfCoins = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
            noOfCoins = noOfCoins + 5000;
            PlayerPrefs.SetInt("NoOfCoinsCollected", noOfCoins);

            Debug.Log("You have just bought 5000 coins");
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            int disableAds = PlayerPrefs.GetInt("NoAds", 0);

            disableAds = 1;

            PlayerPrefs.SetInt("NoAds", disableAds);

            AdmobAd.Instance().DisableAd();


            Debug.Log("No Ads");
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
    
        
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));

    }

}
