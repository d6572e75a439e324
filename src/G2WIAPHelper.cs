/*
 * Keeps one persistent billing object that starts Google Play billing and, once billing is
 * reported as supported, fetches prices for six store products into the static DynamicPrices
 * array. Start initializes billing, and the manager's supported event calls QueryProducts. The
 * asynchronous product callback then replaces DynamicPrices in a single assignment, so readers see
 * either the defaults or the whole new array.
 */
using UnityEngine;
using Prime31;
using System;

public class G2WIAPHelper : MonoBehaviour {

    static G2WIAPHelper instance;
	/// <summary>
	/// Six display prices read by index. Slots 0 to 2 hold the coin packs and 3 to 5 the move
	/// packs, matching the SKU order in QueryProducts. These defaults stay until a product query
	/// returns a list.
	/// </summary>
	public static string[] DynamicPrices = new string[] { "$0.99", "$1.99", "$2.99", "$0.99", "$1.99", "$2.99"}; 

	// Use this for initialization
	void Awake()
	{
		// The first instance claims the static slot and survives scene loads, and any later copy
		// destroys its own GameObject.
		if(instance != null)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	void OnEnable()
	{
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
    }

     // Use this for initialization
    void Start()
    {
        GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
        GoogleIAB.enableLogging(true);
    }

    void billingSupportedEvent()
    {
        QueryProducts();
    } 

    void QueryProducts()
    {
        string[] skus;
        skus = new string[] {    GameConstants.IAP_COINPACK_1, 
                                 GameConstants.IAP_COINPACK_2,
                                 GameConstants.IAP_COINPACK_3, 
                                 GameConstants.IAP_MOVEPACK_1,
                                 GameConstants.IAP_MOVEPACK_2,
                                 GameConstants.IAP_MOVEPACK_3};

        // The same SKU array is passed as both id lists, and the lambda runs when the store
        // replies. A null list leaves DynamicPrices unchanged.
        IAP.requestProductData(skus, skus, productList =>
        {
            Utils.logObject(productList);

            if (productList != null)
            {
                string[] productPrices = new string[6];
                string currency = string.Empty;

                for (int i = 0; i < productList.Count; i++)
                {
                    {
                        // The prefix always comes from the first product's currency code. INR
                        // gives no prefix, and any other code, USD included, goes before each
                        // price string: code USD and price p give USD followed by p.
                        currency = productList[0].currencyCode;
                        if (currency == "USD")
                        {

                        }
                        else if (currency == "INR")
                        {
                            currency = String.Empty;
                        }
    
                        // Each listed product id writes its fixed slot and other ids are ignored.
                        // A slot whose product is missing from the reply stays null in the new
                        // array.
                        switch (productList[i].productId)
                        {
                            case "com.ralnovan.decisions.coinpack_1":
                                productPrices[0] = currency + productList[i].price;
                                break;

                            case "com.ralnovan.decisions.coinpack_2":
                                productPrices[1] = currency + productList[i].price;
                                break;

                            case "com.ralnovan.decisions.coinpack_3":
                                productPrices[2] = currency + productList[i].price;
                                break;


                            case "com.ralnovan.decisions.movepack_1":
                                productPrices[3] = currency + productList[i].price;
                                break;

                            case "com.ralnovan.decisions.movepack_2":
                                productPrices[4] = currency + productList[i].price;
                                break;

                            case "com.ralnovan.decisions.movepack_3":
                                productPrices[5] = currency + productList[i].price;
                                break;

                        }
                    }
                    
                }
                DynamicPrices = productPrices;
            }
        });
    }

	void billingNotSupportedEvent(string error)
	{

	}

	// Update is called once per frame
	void Update () {
		
	}
}
