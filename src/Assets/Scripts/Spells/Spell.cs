/*
 * Base for spells that place a child object named Spell at a recognised shape and then react to
 * enemies touching it. Start caches the child decal managers and that object, so cast needs Start
 * to have run. cast starts the decals, then positions, rotates and scales the object and shows it
 * after half a second. Subclasses supply the enemy callbacks, which SpellCollider invokes.
 */
using System.Collections;
using UnityEngine;

public abstract class Spell : MonoBehaviour {
    private CastDecalManager[] castDecals;
    private BackgroundDecalManager[] backgroundDecals;
    private GameObject spellObject;

    public float zAxis;

    public SpellData spellData;
    public EffectData[] effectsData;
    protected Shape shape;

    private void Start() {
        castDecals = transform.GetComponentsInChildren<CastDecalManager>();
        backgroundDecals = transform.GetComponentsInChildren<BackgroundDecalManager>();
        spellObject = transform.Find("Spell").gameObject;
    }

    public virtual void cast(ShapeRecognition shapeRecognition) {
        shape = shapeRecognition.Shape;
        shape.center.z = zAxis;

        foreach (CastDecalManager castDecal in castDecals) {
            castDecal.startEmission(shapeRecognition);
        }

        foreach (BackgroundDecalManager backgroundDecal in backgroundDecals) {
            backgroundDecal.applyDecals(shapeRecognition);
        }

        spellObject.transform.position = shape.center;
        spellObject.transform.rotation = Quaternion.Euler(0, 0, shape.rotation);
        // A negative orientation mirrors the object along x, while range scales all three axes.
        spellObject.transform.localScale = new Vector3(spellData.range * shape.orientation, spellData.range, spellData.range);

        StartCoroutine(castDelayed(0.5f));
    }

    /// <summary>
    /// Looks the child up itself, so it works before Start has run. It sizes from the shape's own
    /// range rather than spellData and shows the object at once.
    /// </summary>
    public void instantCast(Shape shape) {
        spellObject = transform.Find("Spell").gameObject;
        spellObject.transform.position = shape.center;
        spellObject.transform.rotation = Quaternion.Euler(0, 0, shape.rotation);
        spellObject.transform.localScale = new Vector3(shape.range * shape.orientation, shape.range, shape.range);
        spellObject.SetActive(true);
    }

    IEnumerator castDelayed(float delay) {
        yield return new WaitForSeconds(delay);
        spellObject.SetActive(true);
    }


    public abstract void onEnemyEnter(Ghost ghost);
    public abstract void onEnemyStay(Ghost ghost);
}
