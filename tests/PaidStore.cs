/*
 * Answers Unity IAP in tests. Open builds a non-consumable product for each of five Purchaser
 * items and gives the same object to Purchaser.OnInitialized as both controller and extension
 * provider. A purchase goes straight into ProcessPurchase, and each restore is counted and
 * reported as successful.
 */
using System;
using System.Linq;
using UnityEngine.Purchasing;

/// <summary>A store that answers paid, for the tests alone: each purchase is processed at once.</summary>
public class PaidStore : IStoreController, IExtensionProvider, IAppleExtensions
{
    public int Restores;
    public ProductCollection products { get; private set; }

    public static PaidStore Open()
    {
        PaidStore store = new PaidStore();
        store.products = new ProductCollection(new[] { Purchaser.UnlockBonusPack1, Purchaser.UnlockBonusPack2, Purchaser.UnlockBonusPack3, Purchaser.VIPPack, Purchaser.DisableAds }
            .Select(i => new Product(new ProductDefinition(i.ProductId, ProductType.NonConsumable))));
        Purchaser.Instance.OnInitialized(store, store);
        return store;
    }

    public void InitiatePurchase(Product product)
    {
        Purchaser.Instance.ProcessPurchase(new PurchaseEventArgs(product));
    }

    /// <summary>
    /// Returns this same object for every requested extension, which is how IAppleExtensions
    /// restore calls land in RestoreTransactions below.
    /// </summary>
    public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

    public void RestoreTransactions(Action<bool> callback)
    {
        Restores++;
        callback(true);
    }
}
