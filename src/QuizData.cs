/*
 * Defines the XML shape of the quiz list for XmlSerializer: a Quizzes root holding Quiz elements
 * whose attributes fill each QuizData. ToString puts all five fields on one line.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("Quizzes")]
public class DeserializedQuizzes
{
    [XmlElement("Quiz")]
    public QuizData[] quizzes;
}

public class QuizData
{
    [XmlAttribute("name")]
    public string name;
    [XmlAttribute("prefab")]
    public string prefab;
    [XmlAttribute("id")]
    public int quizID;
    [XmlAttribute("difficult")]
    public int difficulty;
    [XmlAttribute("reward")]
    public int reward;
    public override string ToString()
    {
        return "name:" + name + ", prefab:" + prefab + ", id:" + quizID + ", difficulty:" + difficulty + ", reward:" + reward;
    }
}
