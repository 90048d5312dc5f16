/*
 * Writes a localized string for key into a Text component on the same object each time it is
 * enabled. bLocalString picks DataStr.getLocalString; otherwise getString is used, but only once
 * DataStr is initialized. SetReplacement supplies arguments for either lookup. The result is
 * wrapped in prefix and postfix, then upper-cased if ToUpper is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DUILocalize : MonoBehaviour 
{
    public bool bLocalString = true;
	public string key;
	public bool ToUpper;

	public string prefix = string.Empty;
	public string postfix = string.Empty;

	private string[] replacement;
	
	void OnLocalize(bool force = false)
	{
		// An empty key leaves the text as it is.
		if (string.IsNullOrEmpty(key))
			return;
        string field;
        if (bLocalString) 
        {
            if (replacement != null) 
            {
                field = DataStr.getLocalString(key, replacement);
            }
            else
            {
                field = DataStr.getLocalString(key);
            }
        }
        else
        {
            // If DataStr is not initialized, the method returns and the old text stays.
            if (DataStr.IsInitialized()) 
            {
                if (replacement != null) 
                {
                    field = DataStr.getString(key, replacement);
                }
                else
                {
                    field = DataStr.getString(key);
                }
            }
            else
                return;
        }

        // For example, prefix "[" with the value "Play" and postfix "]" gives "[Play]".
        field = prefix + field + postfix;
		Text text = this.GetComponent<Text>();
        if (text != null)
        {
            if (ToUpper) 
            {
                text.text = field.ToUpper();
            }
            else
            {
                text.text = field;
            }
        }
    }

	
	public void SetReplacement(string[] value)
	{
		// Nothing is refreshed here; the values apply at the next enable.
		replacement = value;
	}
	
	void OnEnable() { OnLocalize(true); }
}
