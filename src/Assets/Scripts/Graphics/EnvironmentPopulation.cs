/*
 * Tiles the rectangle from (minX, minY) to (maxX, maxY) with copies of environmentBlock parented
 * to this object. Each copy gets a random quarter-turn rotation and a random sprite from
 * spriteList.
 */
using UnityEngine;

public class EnvironmentPopulation : MonoBehaviour {

    public GameObject environmentBlock;
    public Sprite[] spriteList;
    public float minX, maxX, minY, maxY;

    // Use this for initialization
    void Start ()
    {
        float x, y;
        SpriteRenderer spriteRenderer;
        GameObject instance;

        // Tile centres begin half a block in from the minimum edge and step by the block's scale
        // while below the maximum. For example, scale 2 with minX 0 and maxX 5 gives centres 1 and
        // 3, leaving 4 to 5 uncovered.
        for (x = minX + environmentBlock.transform.localScale.x/2; x < maxX; x += environmentBlock.transform.localScale.x)
        {
            for (y = minY + environmentBlock.transform.localScale.y/2; y < maxY; y += environmentBlock.transform.localScale.y)
            {
                instance = Instantiate(environmentBlock, new Vector3(x, y, transform.position.z), Quaternion.identity);
                // The integer Random.Range excludes its maximum, so the angle is 0, 90, 180 or 270
                // degrees.
                instance.transform.Rotate(new Vector3(0, 0, Random.Range(0, 4) * 90));
                instance.transform.parent = transform; // set parent
                spriteRenderer = instance.GetComponent<SpriteRenderer>();
                spriteRenderer.sprite = spriteList[Random.Range(0, spriteList.Length)];
            }
        }

    }
}
