using UnityEngine;

[System.Serializable]
public class ArrangeEventsQuestion
{
    public string type;
    public string category;
    public string answerType;
    public string uuid;
    /// <summary>
    /// The events to arrange are the whole question; there is no question text.
    /// </summary>
    public ArrangeEventsAnswer answer;
}
