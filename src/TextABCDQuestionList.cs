/*
 * Serializable wrapper holding an array of TextABCDQuestion records as one object.
 */
using UnityEngine;

[System.Serializable]
public class TextABCDQuestionList
{
    public TextABCDQuestion[] questions;
}
