/*
 * Answer subtype holding a list of option texts plus an integer correctAnswer.
 */
using System.Collections.Generic;
using System;

[System.Serializable]
public class TextABCDAnswer : Answer
{
    public List<string> answers;
    public int correctAnswer;
}
