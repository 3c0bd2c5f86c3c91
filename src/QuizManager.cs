/*
 * Deals out quizzes per difficulty so that none repeats until its whole level is used. The
 * constructor loads all quizzes and groups them into one list per difficulty, counting up from 1
 * and stopping at the first level with none, so levels after a gap are left out; each list gets an
 * empty used list beside it. GetRandomQuiz moves the pick into the used list, and
 * CheckAvailibility swaps the pair once a level runs out. LoadData and SaveData keep used ids in
 * EncryptedPlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class QuizManager
{

    DeserializedQuizLoader quizLoader;
    ArrayList quizListByDifficult;
    ArrayList quizTrash;
    int prevId = -1;
    public QuizManager()
    {
        quizLoader = new DeserializedQuizLoader();
        quizLoader.LoadAllQuizzes();

        quizListByDifficult = new ArrayList();
        quizTrash = new ArrayList();
        int level = 1;
        bool hasQuizzes = false;
        do
        {
            List<QuizData> list = quizLoader.GetQuizzesByDifficult(level);
            hasQuizzes = list.Count > 0;
            if (hasQuizzes)
            {
                quizListByDifficult.Add(list);
            }
            level++;
        } while (hasQuizzes);

        foreach (List<QuizData> item in quizListByDifficult)
        {
            quizTrash.Add(new List<QuizData>());
        }
    }
    void CompareTrashAndList()
    {
    }
    public QuizData GetRandomQuiz(int difficult)
    {
        // Difficulty is one-based: 1 reads index 0.
        List<QuizData> quizList = (List<QuizData>)quizListByDifficult[difficult - 1];
        int randomInt = 0;
        if (prevId != -1)
        {
            do
            {
                randomInt = quizList[Random.Range(0, quizList.Count)].quizID;
            } while (randomInt == prevId);
        }
        else
        {
            randomInt = quizList[Random.Range(0, quizList.Count)].quizID;
        }
        // Besides returning the data, this spawns the quiz prefab.
        QuizData quiz = quizLoader.GenerateQuiz(randomInt);

        List<QuizData> trash = ((List<QuizData>)quizTrash[difficult - 1]);
        trash.Add(quiz);
        // Remove matches by reference, which works because the loader hands back the same QuizData
        // object the level list holds.
        quizList.Remove(quiz);

        CheckAvailibility();
        return quiz;
    }

    void CheckAvailibility()
    {
        int level = quizListByDifficult.Count;
        for (int i = 0; i < level; i++)
        {
            List<QuizData> quizList = (List<QuizData>)(quizListByDifficult[i]);
            List<QuizData> trash = (List<QuizData>)(quizTrash[i]);
            if (quizList.Count == 0)
            {
                // Swapping the two references turns the used quizzes back into the pool: a level
                // of 3 ends at 0 available and 3 used, then becomes 3 and 0.
                quizTrash[i] = quizList;
                quizListByDifficult[i] = trash;
            }
            Debug.Log("quiz list[" + i + "] length:" + quizList.Count + " , trash length:" + trash.Count);
        }
    }

    public void LoadData()
    {
        ArrayList ids = new ArrayList();
        string savedData = EncryptedPlayerPrefs.GetString(SaveDataKeys.USED_QUIZ_DATA, string.Empty);
        // An empty saved string splits into one empty entry, which is skipped; any other
        // non-numeric entry makes int.Parse throw.
        string[] idsString = savedData.Split(new char[] { ';' });
        foreach (string item in idsString)
        {
            if (!item.Equals(string.Empty)) ids.Add(int.Parse(item));
        }
        for (int i = 0; i < quizListByDifficult.Count; i++)
        {
            List<QuizData> quizList = (List<QuizData>)(quizListByDifficult[i]);
            List<QuizData> trash = (List<QuizData>)(quizTrash[i]);
            foreach (QuizData quiz in quizList)
            {
                foreach (int id in ids)
                {
                    if (quiz.quizID == id)
                    {
                        trash.Add(quiz);
                    }
                }
            }
        }

        // Removal runs in a second pass because removing from quizList while the first pass
        // enumerates it would throw.
        for (int i = 0; i < quizTrash.Count; i++)
        {
            List<QuizData> quizList = (List<QuizData>)(quizListByDifficult[i]);
            List<QuizData> trash = (List<QuizData>)(quizTrash[i]);
            foreach (QuizData quiz in trash)
            {
                quizList.Remove(quiz);
            }
            Debug.Log("quiz list[" + i + "] length:" + quizList.Count + " , trash length:" + trash.Count);
        }
        // A level whose quizzes were all used gets refilled straight away.
        CheckAvailibility();
    }

    public void SaveData()
    {
        string result = string.Empty;
        foreach (List<QuizData> trash in quizTrash)
        {
            foreach (QuizData quiz in trash)
            {
                result += quiz.quizID + ";";
            }
        }
        // Drops the last separator, giving for example "3;7;12".
        result = result.TrimEnd(new char[] { ';' });
        EncryptedPlayerPrefs.SetString(SaveDataKeys.USED_QUIZ_DATA, result);
    }
}
