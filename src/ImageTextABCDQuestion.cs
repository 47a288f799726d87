/*
 * Serializable question record: metadata, question text, image string and a TextABCDAnswer.
 */
using UnityEngine;

[System.Serializable]
public class ImageTextABCDQuestion
{
    public string type;
    public string category;
    public string answerType;
    public string uuid;
    public string question;
    public string image;
    public TextABCDAnswer answer;
}
