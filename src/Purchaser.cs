/*
 * Sets up in-app purchasing and grants in-game rewards when a purchase is confirmed. Awake
 * registers the static instance, builds a catalog of nine products, each under the same identifier
 * on the Apple, Google Play and Amazon stores, and starts Unity Purchasing with this object as
 * listener. Once OnInitialized stores the controller and Apple extensions, BuyItem marks the store
 * UI as processing and starts a purchase. The store then calls ProcessPurchase or
 * OnPurchaseFailed, which set UIStoreDirector's status to Successful or Failed. RestoredEvent asks
 * the Apple extensions to restore earlier transactions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour , IStoreListener
    {
        /// <summary>
        /// Static handle set in Awake, used by buttons such as PurchaserButtonEvent to reach the
        /// active purchaser.
        /// </summary>
        public static Purchaser mInstance;

        /// <summary>
        /// Null until OnInitialized runs, so OnPurchaseClicked and BuyItem need initialization to
        /// have completed.
        /// </summary>
        private IStoreController m_Controller;
        /// <summary>
        /// Taken from the extension provider in OnInitialized; RestoredEvent depends on it being
        /// set.
        /// </summary>
        private IAppleExtensions m_AppleExtensions;

        void OnDestroy()
        {
            // Clears the handle only if it still points at this object, so destroying an older
            // instance does not wipe a newer one registered by a later Awake.
            if (mInstance == this)
            {
                mInstance = null;
            }
        }

        void Awake()
        {
            //默认单例
            mInstance = this;

            // The builder uses the standard purchasing module; each AddProduct below pairs a
            // product id and type with its store-specific ids, which here equal the product id on
            // all three stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // 添加物品
            builder.AddProduct("com.survivalgames.coins1000", ProductType.Consumable, new IDs()
                           {
                                { "com.survivalgames.coins1000", AppleAppStore.Name},
                                { "com.survivalgames.coins1000", GooglePlay.Name },
                               {"com.survivalgames.coins1000", AmazonApps.Name }
                           });
            builder.AddProduct("com.survivalgames.coins2100", ProductType.Consumable, new IDs()
                           {
                                { "com.survivalgames.coins2100", AppleAppStore.Name},
                                { "com.survivalgames.coins2100", GooglePlay.Name },
                               {"com.survivalgames.coins2100", AmazonApps.Name }
                           });

            builder.AddProduct("com.survivalgames.coins3150", ProductType.Consumable, new IDs()
                           {
                                { "com.survivalgames.coins3150", AppleAppStore.Name},
                                { "com.survivalgames.coins3150", GooglePlay.Name },
                               {"com.survivalgames.coins3150", AmazonApps.Name }
                           });

            builder.AddProduct("com.survivalgames.coins5300", ProductType.Consumable, new IDs()
                           {
                                { "com.survivalgames.coins5300", AppleAppStore.Name},
                                { "com.survivalgames.coins5300", GooglePlay.Name },
                               {"com.survivalgames.coins5300", AmazonApps.Name }
                           });

            builder.AddProduct("com.survivalgames.coins11000", ProductType.Consumable, new IDs()
                           {
                                { "com.survivalgames.coins11000", AppleAppStore.Name},
                                { "com.survivalgames.coins11000", GooglePlay.Name },
                               {"com.survivalgames.coins11000", AmazonApps.Name }
                           });

            builder.AddProduct("com.survivalgames.coins22400", ProductType.Consumable, new IDs()
                           {
                                { "com.survivalgames.coins22400", AppleAppStore.Name},
                                { "com.survivalgames.coins22400", GooglePlay.Name },
                               {"com.survivalgames.coins22400", AmazonApps.Name }
                           });

            builder.AddProduct("com.survivalgames.potionpacksmall", ProductType.Consumable, new IDs()
                           {
                                { "com.survivalgames.potionpacksmall", AppleAppStore.Name},
                                { "com.survivalgames.potionpacksmall", GooglePlay.Name },
                               {"com.survivalgames.potionpacksmall", AmazonApps.Name }
                           });
            builder.AddProduct("com.survivalgames.potionpackbig", ProductType.Consumable, new IDs()
                           {
                                { "com.survivalgames.potionpackbig", AppleAppStore.Name},
                                { "com.survivalgames.potionpackbig", GooglePlay.Name },
                               {"com.survivalgames.potionpackbig", AmazonApps.Name }
                           });

            
            // The skin pack is the single non-consumable; the eight products above it are
            // consumables, so they can be bought repeatedly.
            builder.AddProduct("com.survivalgames.skinpack", ProductType.NonConsumable, new IDs()
                           {
                                { "com.survivalgames.skinpack", AppleAppStore.Name},
                                { "com.survivalgames.skinpack", GooglePlay.Name },
                               {"com.survivalgames.skinpack", AmazonApps.Name }
                           });
            // Initialization is asynchronous: the result arrives later through OnInitialized or
            // OnInitializeFailed on this listener.
            UnityPurchasing.Initialize(this, builder);
        }


        //
        // --- IStoreListener
        //
        public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
        {

            // Flags the failure to the store screen; the product id and failure reason are only
            // logged.
            UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Failed;

            Debug.Log("Purchase failed: " + item.definition.id);
            Debug.Log(r);
        }


        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
            Debug.Log("Receipt: " + e.purchasedProduct.receipt);

            // The definition id selects the reward; an id with no matching case grants nothing but
            // still runs the steps after the switch.
            var product = e.purchasedProduct.definition.id;

            switch (product)
            {       
                case "com.survivalgames.coins1000":
                    // Each coin case adds the amount named in its product id, e.g. coins5300 adds
                    // 5300.
                    UserDataKit.AddCoins(1000);
                    break;
                case "com.survivalgames.coins2100":
                    UserDataKit.AddCoins(2100);
                    break;
                case "com.survivalgames.coins3150":
                    UserDataKit.AddCoins(3150);
                    break;
                case "com.survivalgames.coins5300":
                    UserDataKit.AddCoins(5300);
                    break;
                case "com.survivalgames.coins11000":
                    UserDataKit.AddCoins(11000);
                    break;
                case "com.survivalgames.coins22400":
                    UserDataKit.AddCoins(22400);
                    break;
                case "com.survivalgames.skinpack":
                    // Unlocks skins one to twenty by writing 1 to Skin_1 through Skin_20 (i = 0
                    // gives Skin_1, i = 19 gives Skin_20) before the store screen reacts.
                    for (int i = 0; i < 20; i++)
                    {
                        PlayerPrefs.SetInt("Skin_" + (i + 1), 1);
                    }
                    UIStoreDirector.mInstance.DoAfterBuySkinPackSuccess();
                    break;
                case "com.survivalgames.potionpackbig":
                    // The big pack adds 18 sprint potions and the small pack 5; the store label
                    // then shows " x " followed by the count read back from GrowthManagerKit.
                    GrowthManagerKit.AddCurSprintPotionNum(18);
                    UIStoreDirector.mInstance.themeNumLabel.text = " x " + GrowthManagerKit.GetCurSprintPotionNum();
                    break;
                case "com.survivalgames.potionpacksmall":
                    GrowthManagerKit.AddCurSprintPotionNum(5);
                    UIStoreDirector.mInstance.themeNumLabel.text = " x " + GrowthManagerKit.GetCurSprintPotionNum();
                    break;                  
                case "com.survivalgames.removeadmobads":
                    UserDataController.SetAdMob(false);
                    break;
                
            }
            // Runs for every product after its reward, so any completed purchase also hides the
            // remove-ads tip, turns AdMob off and hides the banner.
            UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Successful;


            UIStoreDirector.mInstance.removeAdsTip.SetActive(false);
            UserDataController.SetAdMob(false);
            HeyzapManager.mInstance.HideBannerAd();
            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }

        public void OnInitialized(IStoreController controller , IExtensionProvider extensions)
        {
            // Overall Purchasing system, configured with products for this application.
            m_Controller = controller;

            // Store specific subsystem, for accessing device-specific store features.
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        }

        public void OnPurchaseClicked(string productId)
        {
            // Hands the id to the store controller; the outcome comes back asynchronously through
            // ProcessPurchase or OnPurchaseFailed.
            m_Controller.InitiatePurchase(productId);          
        }
        

        
        /// <summary>
        /// Callback passed to RestoreTransactions; it only logs the success flag.
        /// </summary>
        void OnTransactionsRestored(bool success)
        {
            Debug.Log("Transactions restored.");           
            Debug.Log("success = " + success);
        }

        public void RestoredEvent()
        {
            // Works only after OnInitialized has set m_AppleExtensions.
            m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
        }

        void OnDeferred(Product item)
        {
            Debug.Log("Purchase deferred: " + item.definition.id);
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Billing failed to initialize!");
            // Each known reason gets an extra log line; AppNotKnown is logged as an error.
            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    Debug.Log("Billing disabled!");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    Debug.Log("No products available for purchase!");
                    break;
            }
        }

        public void BuyItem(string e)
        {

            // Sets the status before starting the purchase so the store screen shows processing
            // until ProcessPurchase or OnPurchaseFailed replaces it.
            UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Processing;
            OnPurchaseClicked(e);
        }

        void OnClick()
        {
            // Starts a purchase with a fixed id and, unlike BuyItem, leaves the store status
            // unchanged.
            OnPurchaseClicked("com.melmetro.coins1000");
        }
       
        void Start()
        {
            // Hides the banner ad when HeyzapManager has an instance at start; otherwise nothing
            // happens.
            if (HeyzapManager.mInstance != null)
            {
                HeyzapManager.mInstance.HideBannerAd();
            }
        }
       
    }
