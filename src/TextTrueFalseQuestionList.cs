/*
 * Serializable wrapper holding an array of TextTrueFalseQuestion records as one object.
 */
using UnityEngine;

[System.Serializable]
public class TextTrueFalseQuestionList
{
    public TextTrueFalseQuestion[] questions;
}
