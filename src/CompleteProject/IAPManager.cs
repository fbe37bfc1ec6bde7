using System;
using UnityEngine;
using UnityEngine.Purchasing;


namespace CompleteProject
{
    /// <summary>
    /// Handles Unity IAP for three consumable coin packs. The store references are static, so every
    /// instance shares one initialized controller.
    /// </summary>
    public class IAPManager : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Set only in OnInitialized. Both must be non-null before a purchase or restore is
        /// attempted.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        
/// <summary>
/// Store product IDs. They must match the IDs configured in the store, and ProcessPurchase compares
/// them with ordinal, case-sensitive equality.
/// </summary>
public static string small = "150coin";
public static string medium = "300coin";
public static string large = "500coin";

        private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
        private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";


        /// <summary>
        /// Skips setup when an earlier instance already received the shared static controller.
        /// </summary>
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
                return;
            }

            // Registers the three consumables, then starts asynchronous setup. The result arrives
            // later through OnInitialized or OnInitializeFailed.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            builder.AddProduct(small, ProductType.Consumable );
            builder.AddProduct(medium, ProductType.Consumable );
            builder.AddProduct(large, ProductType.Consumable);

           
            UnityPurchasing.Initialize(this, builder);

            


        }


        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// Buys the small pack, which ProcessPurchase rewards with 150 coins.
        /// </summary>
        public void Buy1000Coin()
        {
            BuyProductID(small);
        }

        public void Buy2000Coin()
        {
            BuyProductID(medium);
        }

        public void Buy3500Coin()
        {
            BuyProductID(large);
        }

        /// <summary>
        /// When setup is unfinished or the product is unknown or unavailable, the request is only
        /// logged and the player sees no message.
        /// </summary>
        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // WithID gives null for an ID that was not registered, which the check below
                // handles.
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


        public void ReStorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("ReStorePurchases FAIL. Not initialized.");
                return;
            }

            Debug.Log("ReStorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);

            
        }


        // --- IStoreListener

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
        /// After a failure the static references stay null, so every later buy or restore only logs
        /// "Not initialized".
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        /// <summary>
        /// Maps the product ID to a fixed coin amount: small 150, medium 300, large 500. Needs a
        /// GameObject named "Store" with a Store component in the loaded scene.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {

            //a reward code
            var store = GameObject.Find("Store");

            if (String.Equals(args.purchasedProduct.definition.id, small, StringComparison.Ordinal))
            {
                store.GetComponent<Store>().SuccessPurchasing(150);
            }

            else if (String.Equals(args.purchasedProduct.definition.id, medium, StringComparison.Ordinal))
            {
                store.GetComponent<Store>().SuccessPurchasing(300);
            }

            else if (String.Equals(args.purchasedProduct.definition.id, large, StringComparison.Ordinal))
            {
                store.GetComponent<Store>().SuccessPurchasing(500);
            }

            
            else
            {
                // An unrecognised ID adds no coins and shows the store's error message.
                store.GetComponent<Store>().SuccessPurchasing(0, false);
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }


        /// <summary>
        /// A failed or cancelled purchase shows the same error panel as an unknown product, and
        /// also needs the "Store" object in the scene.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {

            var store = GameObject.Find("Store");
            store.GetComponent<Store>().SuccessPurchasing(0,false);


            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }

    }
}
