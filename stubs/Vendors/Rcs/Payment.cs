// Stand-in for the service SDK's payment service (Rcs, Rcs.Payment): a store simulator that answers unpaid.
// Every purchase ends PurchaseFailed. Test hook: ServicePayment.TestMarkNextPurchasePaid() lets the next
// purchase succeed (and leave a voucher in the wallet); it is internal, open to the test assembly alone.
using System;
using System.Collections;
using System.Collections.Generic;
using Rcs.Payment;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace Rcs
{
    public class ServicePayment
    {
        const string Provider = "Simulator";
        static bool sm_nextPurchasePaid;
        readonly CatalogProducts m_catalog = new CatalogProducts();
        readonly List<Info> m_vouchers = new List<Info>();
        Action<Info> m_progress;
        bool m_initialized;

        internal static void TestMarkNextPurchasePaid()
        {
            sm_nextPurchasePaid = true;
        }

        public bool IsEnabled()
        {
            return true;
        }

        public bool IsInitialized()
        {
            return m_initialized;
        }

        public string GetProviderName()
        {
            return Provider;
        }

        public ErrorStatus Initialize(Action<string> onSuccess, Action<int, string> onError, Action<Info> onProgress)
        {
            m_progress = onProgress;
            Application.Post(() =>
            {
                m_initialized = true;
                onSuccess(Provider);
            });
            return ErrorStatus.Success;
        }

        public ErrorStatus FetchCatalog(Action<string> onSuccess, Action<int, string> onError)
        {
            Application.Post(() => onSuccess(Provider));
            return ErrorStatus.Success;
        }

        public ErrorStatus FetchWallet(Action<string> onSuccess, Action<int, string> onError)
        {
            Application.Post(() => onSuccess(Provider));
            return ErrorStatus.Success;
        }

        public CatalogProducts GetCatalog()
        {
            return m_catalog;
        }

        public List<Info> GetVouchers()
        {
            return m_vouchers;
        }

        public ErrorStatus PurchaseProduct(Product product, Action<Info> onSuccess, Action<int, Info> onError)
        {
            bool paid = sm_nextPurchasePaid;
            sm_nextPurchasePaid = false;
            var info = new Info(paid ? Info.PurchaseStatus.PurchaseSucceeded : Info.PurchaseStatus.PurchaseFailed);
            Application.Post(() =>
            {
                if (paid)
                {
                    m_vouchers.Add(info);
                }
                m_progress?.Invoke(info);
                if (paid)
                {
                    onSuccess?.Invoke(info);
                }
                else
                {
                    onError?.Invoke((int)ErrorStatus.PurchaseFailed, info);
                }
            });
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Nothing was bought through the store, so nothing is restored.
        /// </summary>
        public void RestorePurchases(Action<string> onSuccess, Action<int, string> onError, Action<Info> onProgress)
        {
            Application.Post(() => onSuccess(Provider));
        }
    }
}

namespace Rcs.Payment
{
    public enum ErrorStatus
    {
        Success,
        PurchaseFailed
    }

    public class Product
    {
        readonly string m_id;

        internal Product(string id)
        {
            m_id = id;
        }

        public string GetProductId()
        {
            return m_id;
        }

        /// <summary>
        /// The simulator has no store prices.
        /// </summary>
        public string GetPrice()
        {
            return "-";
        }
    }

    /// <summary>
    /// The simulator's catalog lists every product that is asked for by id.
    /// </summary>
    public class CatalogProducts : IEnumerable<Product>
    {
        readonly Dictionary<string, Product> m_products = new Dictionary<string, Product>();

        public Product GetProduct(string productId)
        {
            Product product;
            if (!m_products.TryGetValue(productId, out product))
            {
                m_products[productId] = product = new Product(productId);
            }
            return product;
        }

        public IEnumerator<Product> GetEnumerator()
        {
            return m_products.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Info
    {
        public enum PurchaseStatus
        {
            PurchaseUnspecified,
            PurchaseSucceeded,
            PurchaseFailed,
            PurchaseCanceled,
            PurchasePending,
            PurchaseRefunded,
            PurchaseRestored,
            PurchaseWaiting
        }

        readonly PurchaseStatus m_status;

        internal Info(PurchaseStatus status)
        {
            m_status = status;
        }

        public PurchaseStatus GetStatus()
        {
            return m_status;
        }
    }
}
