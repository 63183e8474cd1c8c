// Stand-in for Stan's Assets Android Native billing (AndroidInAppPurchaseManager and its result/template types): answers unpaid; only a SKU a test marks with SetPaidForTest is bought, once.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum GooglePurchaseState
{
    PURCHASED,
    CANCELED,
}

public class GoogleProductTemplate
{
    public string SKU;
    public string LocalizedPrice;
    public bool IsOpen;
}

public class GooglePurchaseTemplate
{
    public string OrderId;
    public string SKU;
    public long Time;
    public GooglePurchaseState State;
    public string OriginalJson;
    public string Signature;
}

public class AndroidInventory
{
    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
}

public class BillingResult
{
    internal const int OK = 0;
    internal const int USER_CANCELED = 1;
    internal const int ITEM_ALREADY_OWNED = 7;

    public BillingResult(int response, string message, GooglePurchaseTemplate purchase)
    {
        Response = response;
        Message = message;
        Purchase = purchase;
    }

    public int Response { get; private set; }
    public string Message { get; private set; }
    public GooglePurchaseTemplate Purchase { get; private set; }

    public bool IsSuccess
    {
        get { return Response == OK; }
    }
}

public class AndroidInAppPurchaseManager : SA.Common.Pattern.Singleton<AndroidInAppPurchaseManager>
{
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    public event Action<BillingResult> ActionBillingSetupFinished;
    public event Action<BillingResult> ActionProductPurchased;

    static HashSet<string> s_paidForTest = new HashSet<string>();
    static int s_orderCount;

    AndroidInventory m_inventory = new AndroidInventory();
    bool m_isConnected;

    public static AndroidInAppPurchaseManager Client
    {
        get { return Instance; }
    }

    public AndroidInventory Inventory
    {
        get { return m_inventory; }
    }

    public bool IsConnected
    {
        get { return m_isConnected; }
    }

    // A test's own call: the next Purchase of this SKU is paid.
    public static void SetPaidForTest(string sku)
    {
        s_paidForTest.Add(sku);
    }

    public void Connect()
    {
        // Connection always succeeds here, one frame later. The real client reports the outcome of
        // binding to the Google Play billing service, and that can fail.
        StartCoroutine(CoLater(() =>
        {
            m_isConnected = true;
            if (ActionBillingSetupFinished != null)
                ActionBillingSetupFinished(new BillingResult(BillingResult.OK, "Setup successful.", null));
        }));
    }

    public void RetrieveProducDetails()
    {
        // Reports success without adding anything to Inventory.Products. The real client fills the
        // inventory with product details from Google Play, such as localized prices.
        StartCoroutine(CoLater(() =>
        {
            if (ActionRetrieveProducsFinished != null)
                ActionRetrieveProducsFinished(new BillingResult(BillingResult.OK, "Inventory refresh done.", null));
        }));
    }

    public void Purchase(string sku, string developerPayload)
    {
        StartCoroutine(CoLater(() =>
        {
            BillingResult result;
            if (m_inventory.Purchases.Exists(p => p.SKU == sku))
            {
                result = new BillingResult(BillingResult.ITEM_ALREADY_OWNED, "Item already owned.", Unpaid(sku));
            }
            else if (s_paidForTest.Remove(sku))
            {
                GooglePurchaseTemplate purchase = Paid(sku, developerPayload);
                m_inventory.Purchases.Add(purchase);
                result = new BillingResult(BillingResult.OK, "Success", purchase);
            }
            else
            {
                result = new BillingResult(BillingResult.USER_CANCELED, "User canceled.", Unpaid(sku));
            }
            if (ActionProductPurchased != null)
                ActionProductPurchased(result);
        }));
    }

    public void Consume(string sku)
    {
        // Removes the purchase at once and raises no event. Real consumption is an asynchronous
        // Google Play request whose result arrives later.
        m_inventory.Purchases.RemoveAll(p => p.SKU == sku);
    }

    static GooglePurchaseTemplate Unpaid(string sku)
    {
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
        purchase.SKU = sku;
        purchase.State = GooglePurchaseState.CANCELED;
        return purchase;
    }

    static GooglePurchaseTemplate Paid(string sku, string developerPayload)
    {
        ++s_orderCount;
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
        purchase.SKU = sku;
        purchase.OrderId = "GPA.LOCAL-" + s_orderCount.ToString("D4");
        purchase.Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        purchase.State = GooglePurchaseState.PURCHASED;
        purchase.OriginalJson = "{\"orderId\":\"" + purchase.OrderId + "\",\"productId\":\"" + sku
            + "\",\"purchaseTime\":" + purchase.Time + ",\"purchaseState\":0,\"developerPayload\":\""
            + developerPayload + "\",\"purchaseToken\":\"token-" + purchase.OrderId + "\"}";
        // Left empty in this stub. Google Play returns a signature over the purchase JSON.
        purchase.Signature = "";
        return purchase;
    }

    static IEnumerator CoLater(Action action)
    {
        yield return null;
        action();
    }
}
