/*
 * Handles in-app purchases through OpenIAB on the Google store. When init is set, OnEnable hooks
 * the billing events and OnDisable unhooks them, and Start maps the Android SKUs and starts the
 * store. A purchase request is then answered through the event handlers, which pass the result to
 * the stored callback and consume each successful purchase.
 */
using System;
using System.Collections.Generic;
using OnePF;
using UnityEngine;

namespace Rooster
{
	/// <summary>
	/// Result handed to purchase callbacks: success is true from purchaseSucceededEvent and false
	/// from purchaseFailedEvent.
	/// </summary>
	public class PurchaseCallBack
	{
		public bool success;
	}

	public class InAppManager : Singleton<InAppManager>
	{
		private bool    _isInitialized;

		/// <summary>
		/// One shared callback for all purchases. Each PurchaseProduct call with a non-null
		/// callback replaces it, and a null one keeps the old value, so a purchase started with
		/// null still reports to the previous caller.
		/// </summary>
		private Action<PurchaseCallBack> inAppCallback;

		public string lincenseKey;

		public List<string> skuListAndroid;

		public List<string> skuListIOS;

		public List<string> skuListWP;

		public string packageName;

		public bool init;

		/// <summary>
		/// These subscriptions and the removals in OnDisable are both gated by init and must stay
		/// paired, or handlers stay attached to the event manager after this object is disabled.
		/// </summary>
		private void OnEnable()
		{
			if (init)
			{
				OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
				OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
				OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
				OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
				OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
				OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
				OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
				OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
			}
		}

		void OnDisable()
		{
			if (init)
			{
				OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
				OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
				OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
				OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
				OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
				OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
				OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
				OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
			}
		}

		void Start()
		{
			if (init)
			{
				// Mapping runs before OpenIAB.init below; each SKU keeps the same name on the
				// Google store.
				foreach (string sku in skuListAndroid)
				{
					OpenIAB.mapSku(sku, OpenIAB_Android.STORE_GOOGLE, sku);
				}

				var options = new Options();
				options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;

				// Google is the only store listed as preferred, available and keyed, with
				// lincenseKey as its key.
				options.prefferedStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE };

				options.availableStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE };
				options.storeKeys = new Dictionary<string, string> {{ OpenIAB_Android.STORE_GOOGLE, lincenseKey }};

				options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

				OpenIAB.init(options);
			}
		}
			
		public void QueryInventory(string[] skus)
		{
			OpenIAB.queryInventory(skus);
		}

		public void PurchaseProduct(string sku,Action<PurchaseCallBack> callback)
		{
			if (callback != null)
			{
				inAppCallback = callback;
			}
			OpenIAB.purchaseProduct(sku,string.Empty);
		}

		public void ConsumeProduct(Purchase purchase)
		{
			OpenIAB.consumeProduct(purchase);
		}

		public void ConsumeProduct(string sku)
		{
			OpenIAB.consumeProduct(Purchase.CreateFromSku(sku));
		}

		#region event callbacks

		void billingSupportedEvent()
		{
			_isInitialized = true;
			Debug.Log("billingSupportedEvent");
		}

		void billingNotSupportedEvent(string error)
		{
			Debug.Log("billingNotSupportedEvent: " + error);
		}

		void queryInventorySucceededEvent(Inventory inventory)
		{
			Debug.Log("queryInventorySucceededEvent: " + inventory);
		}

		void queryInventoryFailedEvent(string error)
		{
			Debug.Log("queryInventoryFailedEvent: " + error);
		}

		void purchaseSucceededEvent(Purchase purchase)
		{
			Debug.Log("purchaseSucceededEvent: " + purchase);

			if (inAppCallback != null)
			{
				PurchaseCallBack back = 	new PurchaseCallBack();

				back.success =  true;

				inAppCallback(back);
			}

			// Every successful purchase is consumed right after the callback runs, so the same SKU
			// can be bought again.
			ConsumeProduct(purchase);
		}

		void purchaseFailedEvent(int errorCode, string errorMessage)
		{
			Debug.Log("purchaseFailedEvent: " + errorMessage);

			if (inAppCallback != null)
			{
				PurchaseCallBack back =   new PurchaseCallBack();

				back.success = false;

				inAppCallback(back);
			}
		}

		void consumePurchaseSucceededEvent(Purchase purchase)
		{
			Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		}

		void consumePurchaseFailedEvent(string error)
		{
			Debug.Log("consumePurchaseFailedEvent: " + error);
		}

		#endregion
	}
}
