/*
 * Serializable text-only question record: metadata, question text and a TrueFalseAnswer.
 */
using UnityEngine;

[System.Serializable]
public class TextTrueFalseQuestion
{
    public string type;
    public string category;
    public string answerType;
    public string uuid;
    public string question;
    public TrueFalseAnswer answer;
}
