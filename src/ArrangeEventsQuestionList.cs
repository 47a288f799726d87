/*
 * Declares the list shape that text_arrange_events.json is read into.
 */
using UnityEngine;

[System.Serializable]
public class ArrangeEventsQuestionList
{
    public ArrangeEventsQuestion[] questions;
}
