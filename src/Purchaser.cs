using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    public static Purchaser instance;
    [SerializeField]
    private string[] allProductID;
    public static readonly string idNoAds = "crazyknight.noads";
    public delegate void EventDelegate(string productID);
    private EventDelegate purchaseSuccess;
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }
    public void InitializePurchasing ()
    {
        if (IsInitialized())
        {
            return;
        }
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(idNoAds, ProductType.NonConsumable);
        for (int i = 0; i < allProductID.Length; i++)
        {
            builder.AddProduct(allProductID[i], ProductType.Consumable);
        }
      
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductID(string productId, EventDelegate purchaseSuccess)
    {
        this.purchaseSuccess = purchaseSuccess;
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                this.purchaseSuccess(null);
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases(EventDelegate purchaseSuccess)
    {
        this.purchaseSuccess = purchaseSuccess;
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    #region Nhan Callback tu IAPManager
    /// <summary>
    /// Nhan ve object controller goi lan dau khi Initialize Purchaser thanh cong.
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="extensions"></param>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Assign Controller 
        m_StoreController = controller;
        // Extensions
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// Initalized that bai.
    /// </summary>
    /// <param name="error"></param>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Xu ly khi thanh toan thanh cong.
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool f = false;
        for (int i = 0; i < allProductID.Length; i++)
        {
            if (String.Equals(args.purchasedProduct.definition.id, allProductID[i], StringComparison.Ordinal))
            {
                Debug.Log("Thanh Toan Thanh Cong ID: " + allProductID[i]);

            f = true;
                if (purchaseSuccess != null)
                    purchaseSuccess(allProductID[i]);
            }
        }
        if (String.Equals(args.purchasedProduct.definition.id, idNoAds, StringComparison.Ordinal))
        {
            Debug.Log("Thanh Toan Thanh Cong ID: "+idNoAds);
            f = true;
            if (purchaseSuccess != null)
                purchaseSuccess(idNoAds);
        }
        if (!f)
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            if (purchaseSuccess != null)
                purchaseSuccess(null);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    #endregion
}
