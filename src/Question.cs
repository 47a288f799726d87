// Question class with a dictionary for additional properties
using System.Collections.Generic;
using System;

[System.Serializable]
public class Question
{
    public string type;
    public string category;
    public string answerType;
    public string uuid;
    /// <summary>
    /// Extra question data without typed fields; values need casting when read.
    /// </summary>
    public Dictionary<string, object> properties;
    public Answer answer;
}
