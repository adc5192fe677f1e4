/*
 * Sets up Unity IAP for two non-consumable products, one that removes ads and one that unlocks all
 * levels, and records the results in PlayerPrefs. Start begins initialization. When the store
 * calls OnInitialized, the controller and extensions go into static fields shared by every
 * instance, and BuyProductID looks up both products and saves their localized prices. The two Buy
 * methods start a purchase of the products found there, and ProcessPurchase writes the granted
 * unlock to PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public static string RemoveAdnonConsumable = "com.removeadvertisement";
    public static string UnlockAllnonConsumable = "com.unlockall_levels";

    /// <summary>
    /// These are static so that a later instance of this component finds the store already set up
    /// and skips initialization in Start.
    /// </summary>
    static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;

    public Product removeAds;
    public Product unloackAll;

    public int[] P1Coins;

    // Start is called before the first frame update
    void Start()
    {
        // Initialization finishes asynchronously, so the BuyProductID call right after it finds no
        // controller yet and only logs. OnInitialized calls it again once the controller is in
        // place.
        if (m_StoreController == null)
        {
            InitializePurchasing();
            BuyProductID();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(RemoveAdnonConsumable, ProductType.NonConsumable);
        builder.AddProduct(UnlockAllnonConsumable, ProductType.NonConsumable);

        // Passing this object as the listener makes the store report back through OnInitialized,
        // OnInitializeFailed, ProcessPurchase and OnPurchaseFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Uses the Product stored by BuyProductID, so initialization must have completed first.
    /// </summary>
    public void BuyNonConsumable()
    {
        m_StoreController.InitiatePurchase(removeAds);
    }

    public void BuyNonConsumable2()
    {
        m_StoreController.InitiatePurchase(unloackAll);
    }

    private void BuyProductID()
    {
        print("dmfjvdmkkm------------" + IsInitialized());

        if (IsInitialized())
        {
            removeAds = m_StoreController.products.WithID(RemoveAdnonConsumable);
            unloackAll = m_StoreController.products.WithID(UnlockAllnonConsumable);

            // The localized price strings go under the keys price6 and price7. A product that is
            // missing or not for sale leaves the value saved earlier in place.
            if (removeAds != null && removeAds.availableToPurchase)
            {
                PlayerPrefs.SetString("price6", removeAds.metadata.localizedPriceString);
                print("removeAds.metadata.localizedPriceString--> "+ removeAds.metadata.localizedPriceString);
                
            }

            if (unloackAll != null && unloackAll.availableToPurchase)
            {
                PlayerPrefs.SetString("price7", unloackAll.metadata.localizedPriceString);
                print("unloackAll.metadata.localizedPriceString--> " + unloackAll.metadata.localizedPriceString);

            }
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");


            }
        }
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");

        }

    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        BuyProductID();
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // An ordinal comparison matches product ids character for character, with no culture
        // rules.
        if (string.Equals(args.purchasedProduct.definition.id, RemoveAdnonConsumable, StringComparison.Ordinal))
        {
            print("MSBVC");
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefs.SetInt("ads", 1);
        }
        else if(string.Equals(args.purchasedProduct.definition.id, UnlockAllnonConsumable, StringComparison.Ordinal))
        {
            print("basguhgah---->nsjkldgf");
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("unlock_all_level", 1);

            // Clears LockLevelID0 through LockLevelID9 and hides the ten matching entries of
            // HomeManager.instance.LockLevel in the same pass.
            for (int i = 0; i < 10; i++)
            {
                PlayerPrefs.SetInt("LockLevelID" + i, 0);
                print("purchase LockLevelID" + PlayerPrefs.GetInt("LockLevelID" + i));
                HomeManager.instance.LockLevel[i].SetActive(false);
            }

         
        }       
        // Complete tells the store the purchase has been granted, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
