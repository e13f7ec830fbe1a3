using UnityEngine;

public class StoreUnavailable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Engage the warning if we don't have IAP available
		if (StoreManager.Instance.IsStoreAvailable()) {
			this.gameObject.SetActive(false);	
		}	
	}
}
