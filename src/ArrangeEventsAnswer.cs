using System;

[System.Serializable]
public class ArrangeEventsAnswer : Answer
{
    /// <summary>
    /// The four events in the right order, earliest first.
    /// </summary>
    public string event1;
    public string event2;
    public string event3;
    public string event4;
}
