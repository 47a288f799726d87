/*
 * Puts an array of pick-earliest questions inside one serializable object.
 */
using UnityEngine;

[System.Serializable]
public class PickEarliestQuestionList
{
    public PickEarliestQuestion[] questions;
}
