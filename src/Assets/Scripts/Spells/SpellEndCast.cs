/*
 * Hides its own GameObject by deactivating it when endCast is called.
 */
using UnityEngine;

public class SpellEndCast : MonoBehaviour {
    public void endCast() {
        gameObject.SetActive(false);
    }
}
