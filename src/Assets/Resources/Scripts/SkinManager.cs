using UnityEngine;

public class SkinManager : MonoBehaviour {

    /*
	 * Manages child skins. Skin objects should be tagged 'Skin'.
	 * HideAll - hides all child objects.
     * PickByName - will activate skin by name.
     * PickByIndex - will activate skin by order in hierarchy.
     * PickRandom - will pick a random skin.
	*/

    public void HideAll() {
        // Deactivates every child, tagged or not.
        for(int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    // Picks a sub skin by name. If skin has a skin manager, the remaining names are passed on to it, or it picks a random sub skin when no more names are available.
    public void PickSkinByName(params string[] names) {
        // names needs at least one entry. Only Skin-tagged children are touched; every other skin
        // is hidden, and same-named skins all activate.
        for(int i = 0; i < transform.childCount; i++) {
            GameObject child = transform.GetChild(i).gameObject;
            if(child.CompareTag("Skin")) {
                if(child.name == names[0]) {
                    child.SetActive(true);
                    SkinManager subSkinManager = child.GetComponent<SkinManager>();
                    if(subSkinManager != null) {
                        if(names.Length > 1) {
                            // E.g. ("Body", "Red") activates Body and passes ("Red") on to Body's
                            // SkinManager.
                            string[] subNames = new string[names.Length - 1];
                            for(int j = 1; j < names.Length; j++) {
                                subNames[j-1] = names[j];
                            }
                            subSkinManager.PickSkinByName(subNames);
                        }
                        else {
                            subSkinManager.PickRandomSkin();
                        }
                    }
                } else {
                    child.SetActive(false);
                }
            }
        }
    }

    // Picks a skin by name. If skin has a skin manager, it will be called to pick a random sub skin.
    public void PickSkinByName(string name) {
        // A call with a single string resolves here rather than to the params overload.
        for(int i = 0; i < transform.childCount; i++) {
            GameObject child = transform.GetChild(i).gameObject;
            if(child.CompareTag("Skin")) {
                if(child.name == name) {
                    child.SetActive(true);
                    SkinManager subSkinManager = child.GetComponent<SkinManager>();
                    if(subSkinManager != null) {
                        subSkinManager.PickRandomSkin();
                    }
                } else {
                    child.SetActive(false);
                }
            }
        }
    }

    public void PickSkinByIndex(int index) {
        for(int i = 0; i < transform.childCount; i++) {
            Transform child = transform.GetChild(i);
            if(child.CompareTag("Skin")) {
                // index counts all children, including untagged ones, and untagged children are
                // left as they are.
                if(i == index) {
                    child.gameObject.SetActive(true);
                } else {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    // Picks a random skin by index.
    public void PickRandomSkin() {
        // Reseeds from the current random stream first. The index spans all children, so landing
        // on an untagged child hides every skin.
        Random.seed = Random.Range(0, 8000);
        int index = Random.Range(0, transform.childCount);
        PickSkinByIndex(index);
    }

}
