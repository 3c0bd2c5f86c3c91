using UnityEngine;
using UnityEngine.UI;

public class PuzzleNameText : MonoBehaviour
{
    public TangramManager gameManager;
    Text nameText;
    // Use this for initialization
    void Start()
    {
        nameText = GetComponent<Text>();

    }

    // Update is called once per frame
    void Update()
    {
        // The name shows only while the game is running. currentQuiz must be set by the time it
        // is.
        nameText.enabled = (gameManager.gameState == GameState.RUNNING);
        if (nameText.enabled)
        {
            nameText.text = gameManager.currentQuiz.name;
        }
    }
}
