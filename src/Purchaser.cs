/*
 * Handles in-app purchases through Unity IAP for five non-consumable products, acting as the store
 * listener. Init loads cached bought flags from PlayerPrefs, keyed by product id, and starts store
 * initialization once. OnInitialized keeps the controller and extension provider in static fields,
 * and IsInitialized requires both. PurchaseItem starts an asynchronous buy; the store later calls
 * ProcessPurchase, which routes by product id to a handler that stores the flag, unlocks level
 * entries, logs the purchase to Facebook and calls the success target. Restores run only on Apple
 * platforms.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : Singleton<Purchaser>, IStoreListener
{
    public delegate void Handler();

    /// <summary>
    /// Holds a store product id and whether it is owned; SetBoughtItem keeps bought in step with a
    /// PlayerPrefs value under the same id.
    /// </summary>
    public class Item
    {
        public string ProductId;
        public bool bought;

        public Item(string ProductId)
        {
            this.ProductId = ProductId;
            this.bought = false;
        }
    }

    public static Item UnlockBonusPack1 = new Item("com.goblin.highschoolescape2.bonuslevels1");
    public static Item UnlockBonusPack2 = new Item("com.goblin.highschoolescape2.bonuslevels2");
    public static Item UnlockBonusPack3 = new Item("com.goblin.highschoolescape2.bonuslevels3");
    public static Item VIPPack = new Item("com.goblin.highschoolescape2.allinpackage");
    public static Item DisableAds = new Item("com.goblin.highschoolescape2.removeads");
    /// <summary>
    /// Static, so every Purchaser shares them; they are set only in OnInitialized.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Replaced on each PurchaseItem call and invoked from SetBoughtItem every time an item is
    /// marked bought.
    /// </summary>
    public Handler PurchaseSuccesTarget;
    /// <summary>
    /// Set once a restore starts; nothing shown resets it, so later calls return straight away.
    /// </summary>
    private bool _restoreStarted;

    void CheckPurchase()
    {
        // GetInt gives 0 for a missing key, so a product never bought reads as false.
        UnlockBonusPack1.bought = (PlayerPrefs.GetInt(UnlockBonusPack1.ProductId) == 1);
        UnlockBonusPack2.bought = (PlayerPrefs.GetInt(UnlockBonusPack2.ProductId) == 1);
        UnlockBonusPack3.bought = (PlayerPrefs.GetInt(UnlockBonusPack3.ProductId) == 1);
        VIPPack.bought = (PlayerPrefs.GetInt(VIPPack.ProductId) == 1);
        DisableAds.bought = (PlayerPrefs.GetInt(DisableAds.ProductId) == 1);
    }

    public void Init()
    {
        CheckPurchase();
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(UnlockBonusPack1.ProductId, ProductType.NonConsumable);
        builder.AddProduct(UnlockBonusPack2.ProductId, ProductType.NonConsumable);
        builder.AddProduct(UnlockBonusPack3.ProductId, ProductType.NonConsumable);
        builder.AddProduct(VIPPack.ProductId, ProductType.NonConsumable);
        builder.AddProduct(DisableAds.ProductId, ProductType.NonConsumable);

        // The outcome arrives later through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    private void BuyItem(Item product)
    {
        BuyProductID(product.ProductId);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID gives null for an id the builder did not add; availableToPurchase must also
            // be true before a purchase starts.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            } else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        } else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (_restoreStarted)
            return;

        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        _restoreStarted = true;

        // The flag is already set, so on other platforms the failure is logged and no later
        // restore is tried.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((bool result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        } else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }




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

    /// <summary>
    /// Writes the flag to PlayerPrefs and memory before logging. Logging reads the product's
    /// localized price and currency from the store controller, so logPurchase needs the store
    /// initialized.
    /// </summary>
    void SetBoughtItem(Item item, bool logPurchase = true)
    {
        PlayerPrefs.SetInt(item.ProductId, 1);
        item.bought = true;
        print("Purchased Item");
        if (logPurchase)
        {
            Product product = m_StoreController.products.WithID(item.ProductId);
            ProductMetadata data = product.metadata;
            FB.LogPurchase((float)data.localizedPrice, data.isoCurrencyCode);
        }
        if (PurchaseSuccesTarget != null)
        {
            PurchaseSuccesTarget();
        }
    }

    private void OnBonusPack1Purchased()
    {
        SetBoughtItem(UnlockBonusPack1);
        // Pack 1 marks level entries at indices 9 to 11 by saving the entry plus "bought" as 1.
        for (int i = 9; i < 12; ++i)
        {
            PlayerPrefs.SetInt(Config.Instance.levels.Levels[i] + "bought", 1);
        }
    }

    private void OnBonusPack2Purchased()
    {
        SetBoughtItem(UnlockBonusPack2);
        // Pack 2 covers indices 12 to 15.
        for (int i = 12; i < 16; ++i)
        {
            PlayerPrefs.SetInt(Config.Instance.levels.Levels[i] + "bought", 1);
        }
    }

    private void OnBonusPack3Purchased()
    {
        SetBoughtItem(UnlockBonusPack3);
        // Pack 3 covers indices 15 to 17.
        for (int i = 15; i < 18; ++i)
        {
            PlayerPrefs.SetInt(Config.Instance.levels.Levels[i] + "bought", 1);
        }
    }

    private void OnDisableAdsPurchased()
    {
        SetBoughtItem(DisableAds);
        MelvedexAdsManager.Instance.SetBannerVisible(false);
    }

    private void OnVipPackPurchased()
    {
        SetBoughtItem(VIPPack);
        // Each SetBoughtItem call here logs with that product's own price and fires
        // PurchaseSuccesTarget, so one VIP purchase does both five times.
        SetBoughtItem(DisableAds);
        SetBoughtItem(UnlockBonusPack3);
        SetBoughtItem(UnlockBonusPack2);
        SetBoughtItem(UnlockBonusPack1);
        // Covers every bonus index from 9 to 17 in one loop.
        for (int i = 9; i < 18; ++i)
        {
            PlayerPrefs.SetInt(Config.Instance.levels.Levels[i] + "bought", 1);
        }
    }

    /// <summary>
    /// Matches the purchased id by ordinal comparison against each known product. Complete is
    /// returned for every id, unrecognized ones included, which tells Unity IAP the transaction is
    /// finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, UnlockBonusPack1.ProductId, StringComparison.Ordinal))
        {
            OnBonusPack1Purchased();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        } else if (String.Equals(args.purchasedProduct.definition.id, UnlockBonusPack2.ProductId, StringComparison.Ordinal))
        {
            OnBonusPack2Purchased();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        } else if (String.Equals(args.purchasedProduct.definition.id, UnlockBonusPack3.ProductId, StringComparison.Ordinal))
        {
            OnBonusPack3Purchased();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        } else if (String.Equals(args.purchasedProduct.definition.id, DisableAds.ProductId, StringComparison.Ordinal))
        {
            OnDisableAdsPurchased();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        } else if (String.Equals(args.purchasedProduct.definition.id, VIPPack.ProductId, StringComparison.Ordinal))
        {
            OnVipPackPurchased();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        } else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId,
            failureReason));
    }

    /// <summary>
    /// Returns true only when the item is already marked bought. A purchase started here finishes
    /// later through ProcessPurchase, which calls target.
    /// </summary>
    public bool PurchaseItem(Item product, Handler target = null)
    {
        PurchaseSuccesTarget = target;
        if (!product.bought)
        {
            Singleton<Purchaser>.Instance.BuyItem(product);
        }
        if (!product.bought)
        {
            return false;
        }

        return true;
    }
}
