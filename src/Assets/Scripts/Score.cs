using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
    private Text text;

    private int score;
    
    // Start is called before the first frame update
    void Start() {
        text = GetComponent<Text>();
        text.text = "Score: " + score;
    }

    public void addScore(int score) {
        this.score += score;
        text.text = "Score: " + this.score;
    }
}
