using System.Collections.Generic;
using System;

// Answer class with a dictionary for unknown answer types and their properties
[System.Serializable]
public class Answer
{
    /// <summary>
    /// Keys are strings and values stay untyped, so readers must cast each one.
    /// </summary>
    public Dictionary<string, object> properties;
}
