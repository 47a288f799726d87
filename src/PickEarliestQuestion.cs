using UnityEngine;

[System.Serializable]
public class PickEarliestQuestion
{
    public string type;
    public string category;
    public string answerType;
    public string uuid;
    /// <summary>
    /// The two events are the whole question; there is no question text.
    /// </summary>
    public PickEarliestAnswer answer;
}
