/*
 * Serializable question record: metadata, question text, image string and a GuessAnswer.
 */
using UnityEngine;

[System.Serializable]
public class ImageGuessQuestion
{
    public string type;
    public string category;
    public string answerType;
    public string uuid;
    public string question;
    public string image;
    public GuessAnswer answer;
}
