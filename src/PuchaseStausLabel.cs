/*
 * Shows the store's shared purchase status in this object's UILabel each frame; after a success or
 * failure has shown for six seconds, it resets that status to Nil and the colour to white.
 */
using UnityEngine;

/////////////////////////////////////////////////////////
//
//this scripts for Shop Scene
//
/////////////////////////////////////////////////////////
public class PuchaseStausLabel : MonoBehaviour {

    //show time cost
    float fTime = 0f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

        if (UIStoreDirector.mInstance.purchaseStaus == UIStoreDirector.PurchaseStaus.Failed ||
            UIStoreDirector.mInstance.purchaseStaus == UIStoreDirector.PurchaseStaus.Successful)
        {
            // The timer runs only during Successful or Failed, so Processing can last any length
            // of time.
            fTime += Time.deltaTime;
            
            if (fTime > 6f)
            {
                // Clearing the shared status here ends the message, and UIStoreDirector reads Nil
                // afterwards.
                UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Nil;
                fTime = 0;
                gameObject.GetComponent<UILabel>().color = Color.white;
            }
        }

        switch (UIStoreDirector.mInstance.purchaseStaus)
        {
            case UIStoreDirector.PurchaseStaus.Processing:
            gameObject.GetComponent<UILabel>().text = "Purchase processing...";
                break;
            case UIStoreDirector.PurchaseStaus.Successful:
                gameObject.GetComponent<UILabel>().text = "Purchase successful!";
                break;
            case UIStoreDirector.PurchaseStaus.Failed:
                gameObject.GetComponent<UILabel>().text = "Purchase failed : " + UIStoreDirector.mInstance.purchaseError;
                // The text stays red until the six-second reset restores white.
                gameObject.GetComponent<UILabel>().color = Color.red;
                break;
            case UIStoreDirector.PurchaseStaus.Nil:
                gameObject.GetComponent<UILabel>().text = string.Empty;
                break;
            default:
                break;
        }
	}
}
