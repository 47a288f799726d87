/*
 * Answer subtype storing the correct answer as a single string.
 */
using System;

[System.Serializable]
public class GuessAnswer : Answer
{
    public string correctAnswer;
}
