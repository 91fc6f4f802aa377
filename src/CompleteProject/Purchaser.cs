/*
 * Wraps Unity IAP for one non-consumable product, the Crossroads expansion. Start begins
 * initialization unless a store controller already exists, and Unity then calls OnInitialized or
 * OnInitializeFailed on this listener. A purchase goes through BuyProductID, which needs
 * initialization and an available product, and the store answers through ProcessPurchase or
 * OnPurchaseFailed. CheckPurchase reports ownership from the product's receipt and starts
 * initialization when the store is not ready yet.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Static, so the controller and extension provider set by whichever instance completed
        /// initialization are shared by every Purchaser.
        /// </summary>
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;

        public static string kProductIDConsumable = "consumable";
        public static string kCrossroadsExpansionNonConsumable = "com.jallaveldigital.tokaido.crossroads";
        public static string kProductIDSubscription = "subscription";

        void Start()
        {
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

            // Only the expansion is added to the catalogue. Initialize completes asynchronously,
            // through the callbacks on this object.
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(kCrossroadsExpansionNonConsumable, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Needs both references. Start and CheckPurchase test only the controller, so for them
            // a stored controller is enough to skip initializing again.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void BuyNonConsumable(string productID)
        {
            BuyProductID(productID);
        }

        private void BuyProductID(string productId)
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }

        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // Restoring goes through the Apple extension on iPhone and macOS players only; on any
            // other platform it just logs a failure.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                Debug.Log("RestorePurchases started ...");
                IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // The callback receives a bool result and only logs it; restored products come
                // back through ProcessPurchase.
                apple.RestoreTransactions((result) =>
                {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");
            m_StoreController = controller;
            Product product = m_StoreController.products.WithID(kCrossroadsExpansionNonConsumable);
            ConfirmPendingPurchase(product);
            m_StoreExtensionProvider = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Uses an ordinal, case-sensitive comparison. Both branches only log and return
            // Complete, which tells the store the transaction is finished.
            if (String.Equals(args.purchasedProduct.definition.id, kCrossroadsExpansionNonConsumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }

        public bool ConfirmPendingPurchase(Product p)
        {
            // Ownership here means having a receipt. p is dereferenced directly, so it must not be
            // null.
            if (p.hasReceipt)
            {
                return true;
            }
            return false;
        }

        public bool CheckPurchase(string productID)
        {
            // Without a controller, this starts initialization and returns false. Callers get
            // false until the asynchronous setup finishes and they ask again.
            if (m_StoreController != null)
            {
                Product product = m_StoreController.products.WithID(productID);
                return ConfirmPendingPurchase(product);
            }
            InitializePurchasing();
            return false;
        }
    }
}
