/*
 * Forwards 2D trigger enter and stay events from objects tagged Enemy to their Ghost component,
 * sending them to the first Spell found on this object or its ancestors, looked up once in Start.
 */
using UnityEngine;

public class SpellCollider : MonoBehaviour {
    private Spell spell;

    private void Start() {
        Transform transform = this.transform;
        while ((spell = transform.GetComponent<Spell>()) == null)
            transform = transform.parent;
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.tag == "Enemy")
            spell.onEnemyEnter(collision.GetComponent<Ghost>());
    }

    private void OnTriggerStay2D(Collider2D collision) {
        if (collision.gameObject.tag == "Enemy")
            spell.onEnemyStay(collision.GetComponent<Ghost>());
    }
}
