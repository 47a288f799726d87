/*
 * Serializable wrapper holding an array of ImageTrueFalseQuestion records as one object.
 */
using UnityEngine;
[System.Serializable]
public class ImageTrueFalseQuestionList
{
    public ImageTrueFalseQuestion[] questions;
}
