using System;

[System.Serializable]
public class PickEarliestAnswer : Answer
{
    public string event1;
    public string event2;
    /// <summary>
    /// 0 if event1 happened first, 1 if event2 did.
    /// </summary>
    public int correctAnswer;
}
