/*
 * Serializable wrapper holding an array of ImageTextABCDQuestion records as one object.
 */
using UnityEngine;

[System.Serializable]
public class ImageTextABCDQuestionList
{
    public ImageTextABCDQuestion[] questions;
}
