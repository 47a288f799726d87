/*
 * Serializable wrapper holding an array of ImageGuessQuestion records as one object.
 */
using UnityEngine;

[System.Serializable]
public class ImageGuessQuestionList
{
    public ImageGuessQuestion[] questions;
}
