/*
 * Lays fire line decals along a line-based shape's vertices, one segment per spawn: the first
 * after spawnDelay, then one every spawnInterval. applyDecals restarts the walk at segment 1.
 * Update centres each decal on its segment, rotates it to match and stretches it along x by the
 * segment length. It mirrors each segment onto the background texture when one was found.
 */
using UnityEngine;

public class BackgroundDecalManagerFireLine : BackgroundDecalManager
{
    public GameObject fireLineDecal;
    public float decalLifeSpan;
    public float spawnDelay;
    public float spawnInterval;

    TextureFillerFire backgroundAfterEffects;
    float nextSpawn;
    int nextIndex;
    Vector3[] vertices = new Vector3[0];

    void Start()
    {
        GameObject go = GameObject.FindGameObjectWithTag("BackgroundAfterEffects");

        if(go != null)
            backgroundAfterEffects = go.GetComponent<TextureFillerFire>();
    }

    public override void applyDecals(ShapeRecognition shapeRecognition)
    {
        // The cast fails unless the recognition is line-based; with fewer than two vertices,
        // Update draws nothing.
        vertices = ((ShapeRecognitionLineBased)shapeRecognition).getVertices();

        nextSpawn = Time.time + spawnDelay;
        nextIndex = 1;
    }

    void Update()
    {
        if(nextIndex >= vertices.Length)
            return;

        if(nextSpawn < Time.time)
        {
            Vector3 midPoint = (vertices[nextIndex] + vertices[nextIndex-1])/2;
            Vector3 direction = vertices[nextIndex] - vertices[nextIndex-1];

            // Vector3.Angle is unsigned, so the sign of y picks the side; a segment pointing
            // down-right at 45 degrees gives -45.
            float angle = Vector3.Angle(direction, Vector3.right) * Mathf.Sign(direction.y);

            BackgroundDecal decal = Instantiate(fireLineDecal, midPoint, Quaternion.identity).GetComponent<BackgroundDecal>();
            decal.transform.Rotate(new Vector3(0,0, angle));
            decal.transform.localScale = new Vector3(decal.transform.localScale.x * direction.magnitude, decal.transform.localScale.y, decal.transform.localScale.z);
            decal.transform.parent = transform;
            decal.init(decalLifeSpan);

            if(backgroundAfterEffects != null)
                backgroundAfterEffects.addLine(vertices[nextIndex], vertices[nextIndex-1], decalLifeSpan);

            // Adding to nextSpawn keeps a steady cadence, but at most one segment spawns per
            // frame.
            nextSpawn += spawnInterval;
            nextIndex++;
        }
    }
}
