/*
 * Serializable question record: metadata, question text, image string and a TrueFalseAnswer.
 */
using UnityEngine;

[System.Serializable]
public class ImageTrueFalseQuestion
{
    public string type;
    public string category;
    public string answerType;
    public string uuid;
    public string question;
    public string image;
    public TrueFalseAnswer answer;
}
