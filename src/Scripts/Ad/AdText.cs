/*
 * Holds two public string fields, keyword and destUrl, marked serializable.
 */
using System;

[Serializable]
public class AdText
{
    public string keyword;
    public string destUrl;
}
