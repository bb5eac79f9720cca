/*
 * Tracks the player's lives and shows them in a text label, and pushes the shield's material
 * parameters every frame. When health reaches zero it pauses time and shows the defeat screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shield : MonoBehaviour
{
    public int maxHealth;
    int health;

    public Text livesText;
    public GameObject defeatScreen;

    public AnimationCurve cracksOverLife;

    public float waveOffset;
    public float shieldAlpha;
    float crackAmount ;

    Animator animator;
    Material material;

    void Start()
    {
        health = maxHealth;

        // Full health reads the curve at 1; takeDamage reads it at the health fraction, e.g. 3 of
        // 5 lives reads 0.6.
        crackAmount = cracksOverLife.Evaluate(1);

        animator = GetComponent<Animator>();
        material = GetComponent<SpriteRenderer>().material;

        livesText.text = "Lives: " + health;

        // Restores normal time, undoing the pause that defeat sets.
        Time.timeScale = 1;
    }

    void Update()
    {
        // Pushed every frame, so whatever changes these fields reaches the material.
        material.SetFloat("_MainAlpha", shieldAlpha);
        material.SetFloat("_WaveOffset", waveOffset);
        material.SetFloat("_CrackAmount", crackAmount);
    }

    public void takeDamage(int damage)
    {
        health -= damage;
        if(health <= 0)
        {
            // Clamping keeps the label and the curve input from going negative.
            health = 0;
            Time.timeScale = 0;
            defeatScreen.SetActive(true);
        }

        livesText.text = "Lives: " + health;

        float normalisedHealth = (float)health/maxHealth;
        crackAmount = cracksOverLife.Evaluate(normalisedHealth);

        animator.SetTrigger("Damage");
    }
}
