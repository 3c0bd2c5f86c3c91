/*
 * Builds each tangram round. NewQuiz asks QuizManager for a random quiz of a difficulty, which
 * also spawns its prefab, then moves that clone to quizPosition and copies each piece into the
 * button grid. Start must run first, since it creates QuizManager and restores the used quiz ids;
 * EndGame and TemporarySaveData both write them back. ClearQuiz removes the puzzle and buttons
 * before the next NewQuiz.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuizBuilder : MonoBehaviour
{

    public Transform quizPosition;
    public Transform buttons;
    public TangramManager tangramManager;
    public Transform tweenPos;

    QuizManager quizManager;
    // Use this for initialization
    void Start()
    {
        quizManager = new QuizManager();
        quizManager.LoadData();
    }

    public void EndGame()
    {
        quizManager.SaveData();
    }

    public void TemporarySaveData()
    {
        quizManager.SaveData();
    }

    public void ClearQuiz()
    {
        // Buttons are gathered first and destroyed afterwards; background tiles lack TileButton
        // and stay.
        Destroy(tangramManager.baseTangram.gameObject);
        List<GameObject> bufferObject = new List<GameObject>();
        foreach (Transform button in buttons)
        {
            if (button.GetComponent<TileButton>() != null)
            {
                bufferObject.Add(button.gameObject);
            }
        }
        bufferObject.ForEach(delegate(GameObject child)
        {
            Destroy(child);
        });
    }

    public void NewQuiz(int difficult)
    {
        GenerateQuiz(difficult);
        SetButtons();
        Reset();
    }

    void GenerateQuiz(int difficult)
    {
        QuizData quiz = quizManager.GetRandomQuiz(difficult);
        tangramManager.currentQuiz = quiz;
        // Instantiate names the copy after the prefab plus "(Clone)"; removing the suffix stops a
        // later search from matching this instance.
        GameObject instance = GameObject.Find(quiz.prefab + "(Clone)");
        instance.name = instance.name.Replace("(Clone)", string.Empty);
        tangramManager.baseTangram = instance.transform;
        tangramManager.baseTangram.position = quizPosition.position;
    }
    void SetButtons()
    {
        DynamicButtonTiles dyn = buttons.GetComponent<DynamicButtonTiles>();
        // One cell per piece: the count leaves out the child named "outline", which the loop
        // skips.
        dyn.GenerateTile(tangramManager.baseTangram.childCount - 1);
        foreach (Transform child in tangramManager.baseTangram)
        {
            if (child.name.Equals("outline")) continue;
            DynamicTile newTile = dyn.GetRandomEmptyTile();
            GameObject childObject = dyn.FillTile(newTile, child.gameObject);
            childObject.transform.position = newTile.tileReference.transform.position;
            childObject.gameObject.AddComponent<TileButton>();
            childObject.gameObject.GetComponent<TileButton>().tangramManager = tangramManager;
            childObject.gameObject.GetComponent<TileButton>().tileName = child.gameObject.name;
            // Pieces named "unused" are flagged on their buttons.
            if (child.name.Equals("unused")) {
                childObject.gameObject.GetComponent<TileButton>().isUnused = true;
            }
        }
        // Runs only after every piece is placed, because scaling depends on the widest copy.
        dyn.RescaleProportion();
    }

    public void Reset()
    {
        // Hides every piece of the puzzle, outline included, and shows every button.
        foreach (Transform child in tangramManager.baseTangram)
        {
            child.gameObject.SetActive(false);
        }
        foreach (Transform child in buttons)
        {
            if (child.GetComponent<TileButton>() != null)
            {
                child.gameObject.SetActive(true);
            }
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
