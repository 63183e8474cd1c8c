/*
 * Wraps the Android in-app billing client. Init connects, a successful setup triggers a
 * product-details fetch, and that fetch logs the catalog and queues any purchases the store
 * already holds. CheckPurchase later sends one queued purchase per call to the server, along with
 * its shop index, receipt JSON and signature. Purchase records the shop index for the product, and
 * the purchase callback reports a successful receipt with that index. Each store event handler
 * detaches itself on entry, so repeated calls do not stack handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KBillingSystem : KMonoSingletonGeneratable<KBillingSystem>
{
	/// <summary>
	/// Shop index of the product in flight; OnProductPurchased reads it, so a second Purchase call
	/// before the first one returns overwrites it.
	/// </summary>
	int m_currentIndex = 0;
	string m_currentProductID;

	string m_developerPayload;
	public string DeveloperPayload { set{ m_developerPayload = value; } }

	/// <summary>
	/// Purchases the store reported on connect, waiting for CheckPurchase to send them to the
	/// server.
	/// </summary>
	List<GooglePurchaseTemplate> m_purchases = new List<GooglePurchaseTemplate>();
	List<string> m_SKUs = new List<string>();


	public bool Init()
	{
		Connnect();

		return true;
	}

	public void Consume( string productID )
	{
		AndroidInAppPurchaseManager.Client.Consume( productID );
	}

	void Connnect()
	{
		// When the client is already connected nothing is subscribed, so this call neither
		// retrieves products nor queues purchases.
		if( AndroidInAppPurchaseManager.Client.IsConnected )
			return;

		// Subscribing before Connect lets the setup result reach the handler.
		AndroidInAppPurchaseManager.Client.ActionBillingSetupFinished += OnBillingConnectFinishedAction;
		AndroidInAppPurchaseManager.Client.Connect();
	}

	void OnBillingConnectFinishedAction( BillingResult result )
	{
		AndroidInAppPurchaseManager.Client.ActionBillingSetupFinished -= OnBillingConnectFinishedAction;
		if( result.IsSuccess ) 
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( "Billing Connect" );
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		}
		else
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( "Billing failed to connect" );
		}
	}

	void OnRetrieveProductsFinised( BillingResult result ) 
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		if( result.IsSuccess ) 
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( "Success retrieve" );
			
			foreach( var item in AndroidInAppPurchaseManager.Client.Inventory.Products )
			{
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( 
					KString.Format( "Product={0}, IsOpen={1}, LocalPrice={2}", 
						item.SKU, 
						item.IsOpen, 
						item.LocalizedPrice ) );
			}

			foreach( var item in AndroidInAppPurchaseManager.Client.Inventory.Purchases )
			{
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( 
					KString.Format( "OrderId={0}, Time={1}, State={2}", 
						item.OrderId, 
						item.Time, 
						item.State ) );
				m_purchases.Add( item );
			}
		} 
		else
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( result.Message );
		}
	}

	public void CheckPurchase()
	{
		// With nothing queued this does nothing; otherwise the oldest entry is sent and then
		// removed, one per call.
		if( m_purchases.Count < 1 )
			return;
		
		GooglePurchaseTemplate item = m_purchases[0];
		int index = KMonoSingletonGeneratable<KDataManager>.Instance.GetShopIndexByProductID( item.SKU );
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PURCHASE( index, item.OriginalJson, item.Signature );
		m_purchases.Remove( item );
	}

	/// <summary>
	/// Waits three frames, then consumes every SKU in m_SKUs and empties the list.
	/// </summary>
	IEnumerator CoTestConsume()
	{
		yield return null;
		yield return null;
		yield return null;

		for( int i=0; i<m_SKUs.Count; ++i )
		{
			Consume( m_SKUs[i] );
		}

		m_SKUs.Clear();
	}

	public void Purchase( string productID, string developerPayload )
	{
		m_currentProductID = productID;
		m_currentIndex = KMonoSingletonGeneratable<KDataManager>.Instance.GetShopIndexByProductID( productID );
		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( KString.Format( "Purchase product ID = {0}", productID ) );
		AndroidInAppPurchaseManager.Client.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.Client.Purchase( productID, developerPayload );
	}

	void OnProductPurchased( BillingResult result )
	{
		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( "OnProductPurchased!!" );
		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( KString.Format( "{0}", result.Message ) );
		AndroidInAppPurchaseManager.Client.ActionProductPurchased -= OnProductPurchased;
		if ( result.IsSuccess ) 
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( "Success to purchased" );
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PURCHASE( m_currentIndex, result.Purchase.OriginalJson, result.Purchase.Signature );
		} 
		else 
		{
			// Response 7 gets its own log line marked as already owned; both branches only log.
			if( result.Response == 7 )
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( KString.Format( "Already Own, Product={0}, error={1}, Message={2}", result.Purchase.SKU, result.Response, result.Message ) );
			else
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( KString.Format( "Product={0}, error={1}, Message={2}", result.Purchase.SKU, result.Response, result.Message ) );

			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("Failed to purchased");
		}
	}
}
