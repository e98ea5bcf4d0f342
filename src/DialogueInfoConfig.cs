/*
 * Holds one dialogue entry's text, speaker, four option labels, and per-option condition and
 * completion tables keyed by option id.
 */
using System.Collections.Generic;

public class DialogueInfoConfig
{
    public int id;
    public int type;
    public string content;
    public string name;
    public int roleid;
    public Dictionary<int, Dictionary<int, List<int>>> condition;
    public Dictionary<int, Dictionary<int, List<int>>> EventCompletion;

    public string optionTxt1;
    public string optionTxt2;
    public string optionTxt3;
    public string optionTxt4;
}
