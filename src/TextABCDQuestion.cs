/*
 * Serializable text-only question record: metadata, question text and a TextABCDAnswer.
 */
using UnityEngine;

[System.Serializable]
public class TextABCDQuestion
{
    public string type;
    public string category;
    public string answerType;
    public string uuid;
    public string question;
    public TextABCDAnswer answer;
}
