using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class DeserializedQuizLoader  {
    const string prefabsFolder = "Prefabs/";
    DeserializedQuizzes deserializedQuizzes;

    public DeserializedQuizLoader()
    {
    }

    public void LoadAllQuizzes()
    {
        // Reads the "Quizzes" XML asset. The other methods need this to have run first.
        deserializedQuizzes = XmlIO.LoadXml<DeserializedQuizzes>("Quizzes");
    }

    public List<QuizData> GetQuizzesByDifficult(int difficult)
    {
        List<QuizData> result = new List<QuizData>();
        foreach (QuizData item in deserializedQuizzes.quizzes)
        {
            if (item.difficulty == difficult)
            {
                result.Add(item);
            }
        }
        return result;
    }

    /// <summary>
    /// Finds the quiz by id, instantiates its prefab from Resources/Prefabs and returns its data.
    /// An id with no match returns null. QuizBuilder later finds the spawned clone by name.
    /// </summary>
    public QuizData GenerateQuiz(int quizID)
    {
        QuizData result = null;
        foreach (QuizData item in deserializedQuizzes.quizzes)
        {
            if (item.quizID == quizID)
            {
                result = item;
                break;
            }
        }
        
        if (result == null) return null;
        string prefabName = result.prefab;
        GameObject gameObject = Resources.Load(prefabsFolder + prefabName,typeof(GameObject)) as GameObject;

        if (gameObject != null)
        {
            Object.Instantiate(gameObject);
        }

        if(gameObject == null)
        {
            Debug.LogError("Prefab \"" + prefabName + "\" does not exists.");
        }
        return result;
    }
}
