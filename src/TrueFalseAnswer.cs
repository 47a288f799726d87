/*
 * Answer subtype storing the correct answer as a boolean flag.
 */
using System;

[System.Serializable]
public class TrueFalseAnswer : Answer
{
    public bool correctAnswer;
}
