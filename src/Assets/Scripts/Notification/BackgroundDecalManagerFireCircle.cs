/*
 * Spawns one fire circle decal at a recognised shape's center after spawnDelay, scaled by the
 * shape's range and given a random rotation. It also draws a horizontal line across the circle on
 * the background after-effects texture when one was found. applyDecals arms the spawn, and Update
 * fires it once.
 */
using UnityEngine;

public class BackgroundDecalManagerFireCircle : BackgroundDecalManager
{
    public GameObject fireCircleDecal;
    public float decalLifeSpan;
    public float spawnDelay;

    float nextSpawn;
    TextureFillerFire backgroundAfterEffects;
    Shape shape;

    void Start()
    {
        GameObject go = GameObject.FindGameObjectWithTag("BackgroundAfterEffects");
        if(go != null)
            backgroundAfterEffects = go.GetComponent<TextureFillerFire>();
    }

    public override void applyDecals(ShapeRecognition shapeRecognition)
    {
        nextSpawn = Time.time + spawnDelay;
        shape = shapeRecognition.Shape;
    }

    void Update()
    {
        if(shape != null && nextSpawn < Time.time)
        {
            BackgroundDecal decal = Instantiate(fireCircleDecal, shape.center, Quaternion.identity).GetComponent<BackgroundDecal>();
            decal.transform.Rotate(new Vector3(0,0,Random.Range(0, 360)));
            decal.transform.localScale = decal.transform.localScale * shape.range;
            decal.transform.parent = transform;
            decal.init(decalLifeSpan);

            if(backgroundAfterEffects != null)
                backgroundAfterEffects.addLine(shape.center + Vector3.left * shape.range/2, shape.center + Vector3.right * shape.range/2, decalLifeSpan);
            // Clearing the shape stops Update from spawning again until the next applyDecals.
            shape = null;
        }
    }
}
