/*
 * Emits decals at a shape's effect positions, spreading them evenly over duration and destroying
 * each one decalLifeSpan after it appears.
 */
using System.Collections.Generic;
using UnityEngine;

public class CastDecalManager : MonoBehaviour
{
    public GameObject decal;

    public float duration;
    public float decalLifeSpan;

    float waitInterval;

    float nextSpawn;
    int nextIndex;
    List<Vector3> positionList = new List<Vector3>();

    public void startEmission(ShapeRecognition shapeGeometry)
    {
        positionList = shapeGeometry.getEffectPositionList();
        // With 10 positions and a duration of 2, one decal is due every 0.2 seconds.
        waitInterval = duration / positionList.Count;

        nextSpawn = Time.time;
        nextIndex = 0;
    }

    void Update()
    {
        if(nextIndex == positionList.Count)
            return;

        // The loop catches up, so a long frame spawns every decal whose time has passed.
        while(Time.time > nextSpawn && nextIndex != positionList.Count)
        {
            GameObject go = Instantiate(decal, positionList[nextIndex], Quaternion.identity);
            go.transform.parent = transform;
            Destroy(go, decalLifeSpan);

            nextIndex ++;
            nextSpawn += waitInterval;
        }
    }
}
