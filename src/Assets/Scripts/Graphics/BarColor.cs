using UnityEngine;

public class BarColor : MonoBehaviour
{
	
    public Color color;
    private Material material;

	// Use this for initialization
	void Start ()
    {
        material = GetComponent<MeshRenderer>().material;
        material.SetFloat("_Offset", Random.Range(0f, 1f));
    }
	
	// Update is called once per frame
	void Update ()
    {
        material.SetColor("_Color", color);
    }
}
